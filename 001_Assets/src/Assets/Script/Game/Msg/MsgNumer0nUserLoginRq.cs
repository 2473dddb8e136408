/*
 * Defines the login-related messages: requests for account login, account creation and Facebook
 * login, plus the confirm that answers a login. Each constructor passes a message name, a
 * four-digit code and a kind (RQ or CF) to the base, fills one Body template with named items, and
 * hands it to CreateNm. The confirm reuses code 0101 from the account-login request, so the kind
 * is what tells the two apart.
 */
using Numer0n.Lib.Msg;

namespace Numer0n.Core.Msg
{
	public class MsgNumer0nUserLoginRq : MsgNumer0nBase
	{
		public MsgNumer0nUserLoginRq() : base("MsgNumer0nUserLoginRq", "0101", "RQ")
		{
			// Each item pairs a field name with a number, and the order in this array is the order
			// in which the Body lists them.
			NmMessageTemplate messageTemplate = new NmMessageTemplate("Body");
            messageTemplate.AddItem(new INmMessageTemplateItem[] {
				new NmMessageTemplateItem("UserAccount", 50),
				new NmMessageTemplateItem("Password", 32),
				new NmMessageTemplateItem("Language", 2),
				new NmMessageTemplateItem("Platform", 20)
            });
            // Called only once the Body is fully filled, so the template it receives already holds
            // every item.
            CreateNm(messageTemplate);
		}
	}

	public class MsgNumer0nUserCreateRq : MsgNumer0nBase
    {
		/// <summary>
		/// Code 0102; the body matches the login request, with InvitationID inserted between
		/// Password and Language.
		/// </summary>
		public MsgNumer0nUserCreateRq() : base("MsgNumer0nUserCreateRq", "0102", "RQ")
		{
			NmMessageTemplate messageTemplate = new NmMessageTemplate("Body");
            messageTemplate.AddItem(new INmMessageTemplateItem[] {
				new NmMessageTemplateItem("UserAccount", 50),
				new NmMessageTemplateItem("Password", 32),
				new NmMessageTemplateItem("InvitationID", 10),
				new NmMessageTemplateItem("Language", 2),
				new NmMessageTemplateItem("Platform", 20)
            });
            CreateNm(messageTemplate);
		}
	}

	public class MsgFacebookUserLoginRq : MsgNumer0nBase
	{
		/// <summary>
		/// Code 0103; FacebookID and FacebookName take the place of UserAccount and Password, while
		/// Language and Platform keep the same names and numbers as in the other requests.
		/// </summary>
		public MsgFacebookUserLoginRq() : base("MsgFacebookUserLoginRq", "0103", "RQ")
		{
			NmMessageTemplate messageTemplate = new NmMessageTemplate("Body");
            messageTemplate.AddItem(new INmMessageTemplateItem[] {
				new NmMessageTemplateItem("FacebookID", 20),
				new NmMessageTemplateItem("FacebookName", 32),
				new NmMessageTemplateItem("Language", 2),
				new NmMessageTemplateItem("Platform", 20)
            });
            CreateNm(messageTemplate);
		}
	}

	public class MsgNumer0nLoginCf : MsgNumer0nBase
	{
		public MsgNumer0nLoginCf() : base("MsgNumer0nLoginCf", "0101", "CF")
		{
			NmMessageTemplate messageTemplate = new NmMessageTemplate("Body");
            // The body opens with the flat items Result, UserID, ErrorCode and HostNum. HostList
            // is built with the extra string "HostNum", the name of the item just before it, so
            // the two are linked by name; renaming one without the other breaks that link. The
            // number 16 is given alongside. Each Ms group that follows repeats this shape: a count
            // item such as MsRoomNum, then a Det template that names that count item and carries
            // its own number (50, 20, 300, 200, 100, 50, 512). The last item, updateURL, sits
            // outside all the groups.
            messageTemplate.AddItem(new INmMessageTemplateItem[] {
				new NmMessageTemplateItem("Result", 2),
				new NmMessageTemplateItem("UserID", 10),
				new NmMessageTemplateItem("ErrorCode", 4),
				new NmMessageTemplateItem("HostNum", 2),
                new NmMessageTemplate("HostList", 16, "HostNum").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("ServerID", 3),
					new NmMessageTemplateItem("IpAddress", 40),
					new NmMessageTemplateItem("Port", 5),
                }),
                new NmMessageTemplate("MsInfo").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsInfoNum", 2),
                    new NmMessageTemplate("MsInfoDet", 50, "MsInfoNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("FileName", 32),
						new NmMessageTemplateItem("DetFileName", 32),
						new NmMessageTemplateItem("StartDate", 14),
						new NmMessageTemplateItem("EndDate", 14),
                    }),
                }),
                new NmMessageTemplate("MsGold").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsGoldNum", 2),
                    new NmMessageTemplate("MsGoldDet", 20, "MsGoldNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("ProductID", 40),
						new NmMessageTemplateItem("Price", 9),
						new NmMessageTemplateItem("Num", 9),
						new NmMessageTemplateItem("StartDate", 14),
						new NmMessageTemplateItem("EndDate", 14),
                    }),
                }),
                new NmMessageTemplate("MsPrice").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsPriceNum", 3),
                    new NmMessageTemplate("MsPriceDet", 300, "MsPriceNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("ItemID", 5),
						new NmMessageTemplateItem("SubID", 3),
						new NmMessageTemplateItem("ItemClass", 2),
						new NmMessageTemplateItem("Sort", 4),
						new NmMessageTemplateItem("Priority", 3),
						new NmMessageTemplateItem("MonetaryUnit", 2),
						new NmMessageTemplateItem("Price", 9),
						new NmMessageTemplateItem("Num", 9),
						new NmMessageTemplateItem("StartDate", 14),
						new NmMessageTemplateItem("EndDate", 14),
                    }),
                }),
                new NmMessageTemplate("MsLevel").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsLevelNum", 3),
                    new NmMessageTemplate("MsLevelDet", 200, "MsLevelNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("Level", 3),
						new NmMessageTemplateItem("Low", 9),
						new NmMessageTemplateItem("High", 9),
                    }),
                }),
                new NmMessageTemplate("MsGameSetting").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsGameSettingNum", 3),
                    new NmMessageTemplate("MsGameSettingDet", 100, "MsGameSettingNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("CategoryID", 4),
						new NmMessageTemplateItem("SettingID", 5),
						new NmMessageTemplateItem("Priority", 3),
						new NmMessageTemplateItem("Value", 50),
						new NmMessageTemplateItem("StartDate", 14),
						new NmMessageTemplateItem("EndDate", 14),
                    }),
                }),
                new NmMessageTemplate("MsRoom").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsRoomNum", 3),
                    new NmMessageTemplate("MsRoomDet", 50, "MsRoomNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("RoomID", 4),
						new NmMessageTemplateItem("Bet", 9),
						new NmMessageTemplateItem("StartDate", 14),
						new NmMessageTemplateItem("EndDate", 14),
                    }),
                }),
				new NmMessageTemplate("MsTitle").AddItem(new INmMessageTemplateItem[] {
					new NmMessageTemplateItem("MsTitleNum", 3),
					new NmMessageTemplate("MsTitleDet", 512, "MsTitleNum").AddItem(new INmMessageTemplateItem[] {
						new NmMessageTemplateItem("TitleID", 3),
						new NmMessageTemplateItem("Category", 3),
						new NmMessageTemplateItem("StartDate", 14),
						new NmMessageTemplateItem("EndDate", 14),
					}),
				}),
				new NmMessageTemplateItem("updateURL", 200),
            });
            // Receives the whole nested tree in one call, with every group and its count links
            // already attached.
            CreateNm(messageTemplate);
			// Among the shown messages, only this constructor calls ClearNm, and it does so right
			// after CreateNm; keep that order if the body changes.
			ClearNm();
		}
	}
}
