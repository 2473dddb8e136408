/*
 * Declares the message types the game app exchanges, each as a subclass of MsgNumer0nBase that
 * passes a name, a numeric kind string and a two-letter class string to the base constructor. Each
 * constructor then describes its body by building a tree of NmMessageTemplate groups and
 * NmMessageTemplateItem fields with chained AddItem calls, and hands the root to CreateNm.
 * CreateNm gets null where a message has no body. A request and its confirmation usually share one
 * kind string and differ only in class, as with 1075 RQ and 1075 CF. MsgAppGameResult holds one
 * large body layout that five subclasses reuse unchanged.
 */
namespace Numer0n
{
	using Numer0n.Core.Msg;
	using Numer0n.Lib.Msg;

	namespace Core.Msg
	{
		/// <summary>
		/// Shared base for the win, loss, give-up and practice-sync results, so that every one of
		/// them carries the same body. Subclasses add nothing but their constructor arguments, so
		/// any change to this layout changes all five messages at once.
		/// </summary>
		public abstract class MsgAppGameResult : MsgNumer0nBase
		{
			/// <summary>
			/// Passes the subclass's identity strings through unchanged, then builds the shared
			/// body. The base constructor runs before the body is built, so CreateNm is only called
			/// on an instance that already has its name, kind and class.
			/// </summary>
			public MsgAppGameResult(string strName, string strMsgKind, string strMsgClass) :
				base(strName, strMsgKind, strMsgClass)
			{
				// The parentheses set the nesting. The three closing parentheses after Num8 close
				// BonusItem, BonusDet and BonusInfo in turn, so UserInfo attaches to Body and not
				// to the bonus group. Every group built with three arguments follows a count item
				// whose name matches its third argument: BonusDet follows BonusNum, with 99 as its
				// second argument. Inside BonusItem, the ItemID and Num fields are written out as
				// eight fixed numbered pairs rather than as a repeating group.
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("GetTitle", 512)).

						AddItem(new NmMessageTemplate("BonusInfo").
							AddItem(new NmMessageTemplateItem("BonusNum", 2)).
							AddItem(new NmMessageTemplate("BonusDet", 99, "BonusNum").
								AddItem(new NmMessageTemplateItem("BonusClass", 2)).
								AddItem(new NmMessageTemplateItem("BonusID", 6)).
								AddItem(new NmMessageTemplateItem("ItemNum", 2)).
								AddItem(new NmMessageTemplate("BonusItem").
									AddItem(new NmMessageTemplateItem("ItemID1", 5)).
									AddItem(new NmMessageTemplateItem("Num1", 9)).
									AddItem(new NmMessageTemplateItem("ItemID2", 5)).
									AddItem(new NmMessageTemplateItem("Num2", 9)).
									AddItem(new NmMessageTemplateItem("ItemID3", 5)).
									AddItem(new NmMessageTemplateItem("Num3", 9)).
									AddItem(new NmMessageTemplateItem("ItemID4", 5)).
									AddItem(new NmMessageTemplateItem("Num4", 9)).
									AddItem(new NmMessageTemplateItem("ItemID5", 5)).
									AddItem(new NmMessageTemplateItem("Num5", 9)).
									AddItem(new NmMessageTemplateItem("ItemID6", 5)).
									AddItem(new NmMessageTemplateItem("Num6", 9)).
									AddItem(new NmMessageTemplateItem("ItemID7", 5)).
									AddItem(new NmMessageTemplateItem("Num7", 9)).
									AddItem(new NmMessageTemplateItem("ItemID8", 5)).
									AddItem(new NmMessageTemplateItem("Num8", 9))
						))).

						AddItem(new NmMessageTemplate("UserInfo").
							AddItem(new NmMessageTemplateItem("UserName", 10)).
							AddItem(new NmMessageTemplateItem("FacebookID", 20)).
							AddItem(new NmMessageTemplateItem("Title", 512)).
							AddItem(new NmMessageTemplateItem("ConfrontCount", 9)).
							AddItem(new NmMessageTemplateItem("WinCount", 9)).
							AddItem(new NmMessageTemplateItem("LostCount", 9)).
							AddItem(new NmMessageTemplateItem("Exp", 9)).
							AddItem(new NmMessageTemplateItem("AuthorityID", 1)).
							AddItem(new NmMessageTemplateItem("InviteNum", 9)).
							AddItem(new NmMessageTemplateItem("TotalChip", 9)).
							AddItem(new NmMessageTemplateItem("Ticket", 9)).
							AddItem(new NmMessageTemplateItem("Chip", 9)).
							AddItem(new NmMessageTemplateItem("Gold", 9)).
							AddItem(new NmMessageTemplateItem("Level", 3)).
							AddItem(new NmMessageTemplateItem("IconImage", 3)).
							AddItem(new NmMessageTemplateItem("LastTitle", 3)).
							AddItem(new NmMessageTemplateItem("FirstLoginFlag", 1)).
							AddItem(new NmMessageTemplateItem("Ranking", 9)).
							AddItem(new NmMessageTemplateItem("PlayerQuestLevel", 2)).
							AddItem(new NmMessageTemplateItem("PlayerQuestPoint", 9))).

						AddItem(new NmMessageTemplate("ItemInfo").
							AddItem(new NmMessageTemplateItem("ItemNum", 5)).
							AddItem(new NmMessageTemplate("ItemInfoDet", 300, "ItemNum").
								AddItem(new NmMessageTemplateItem("ItemID", 5)).
								AddItem(new NmMessageTemplateItem("ItemClass", 2)).
								AddItem(new NmMessageTemplateItem("Num", 9)))).

						AddItem(new NmMessageTemplate("VsResultInfo").
							AddItem(new NmMessageTemplateItem("GetExp", 9)).
							AddItem(new NmMessageTemplateItem("GetChip", 9)).
							AddItem(new NmMessageTemplateItem("LostChip", 9))).

						AddItem(new NmMessageTemplate("LevelUpInfo").
							AddItem(new NmMessageTemplateItem("AfterLevel", 3))).

						AddItem(new NmMessageTemplate("MsRoom").
							AddItem(new NmMessageTemplateItem("MsRoomNum", 3)).
							AddItem(new NmMessageTemplate("MsRoomDet", 50, "MsRoomNum").
								AddItem(new NmMessageTemplateItem("RoomID", 4)).
								AddItem(new NmMessageTemplateItem("Bet", 9)).
								AddItem(new NmMessageTemplateItem("StartDate", 14)).
								AddItem(new NmMessageTemplateItem("EndDate", 14)))
					);

				// Registers the finished body tree. It has to run before ClearNm below.
				CreateNm(NmBody);

				// Only this constructor calls ClearNm after CreateNm. The other message types call
				// CreateNm alone, so code that relies on the state ClearNm leaves cannot assume
				// that state for them.
				ClearNm();
			}
		}

		/// <summary>
		/// Result message in CF form under kind 1071. It reuses the MsgAppGameResult body as it
		/// stands.
		/// </summary>
		public class MsgAppWinCf : MsgAppGameResult
		{
			public MsgAppWinCf() :
				base("MsgAppWinCf", "1071", "CF")
			{

			}
		}

		/// <summary>
		/// Result message in NT form under kind 1072, with the same shared body as MsgAppWinCf.
		/// </summary>
		public class MsgAppLostNt : MsgAppGameResult
		{
			public MsgAppLostNt() :
				base("MsgAppLostNt", "1072", "NT")
			{

			}
		}

		/// <summary>
		/// Has no body, so CreateNm gets null. Its kind 1073 matches MsgAppGiveUpCf, which answers
		/// with the full result body.
		/// </summary>
		public class MsgAppGiveUpRq : MsgNumer0nBase
		{
			public MsgAppGiveUpRq() :
				base("MsgAppGiveUpRq", "1073", "RQ")
			{
				// Null means the message carries only the identity given to the base constructor.
				CreateNm(null);
			}
		}

		/// <summary>
		/// Confirmation paired with MsgAppGiveUpRq through the shared kind 1073. It inherits the
		/// full result layout.
		/// </summary>
		public class MsgAppGiveUpCf : MsgAppGameResult
		{
			public MsgAppGiveUpCf() :
				base("MsgAppGiveUpCf", "1073", "CF")
			{

			}
		}

		/// <summary>
		/// Uses kind 1074, not 1073, so it is told apart from the give-up confirmation by kind as
		/// well as by class.
		/// </summary>
		public class MsgAppGiveUpNt : MsgAppGameResult
		{
			public MsgAppGiveUpNt() :
				base("MsgAppGiveUpNt", "1074", "NT")
			{

			}
		}

		/// <summary>
		/// Request paired with MsgAppContinueCf under kind 1075. Its body has a single field,
		/// Intention.
		/// </summary>
		public class MsgAppContinueRq : MsgNumer0nBase
		{
			public MsgAppContinueRq() :
				base("MsgAppContinueRq", "1075", "RQ")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("Intention", 2));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Answer to MsgAppContinueRq. It uses the same kind 1075 with class CF, and carries only a
		/// Result field.
		/// </summary>
		public class MsgAppContinueCf : MsgNumer0nBase
		{
			public MsgAppContinueCf() :
				base("MsgAppContinueCf", "1075", "CF")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("Result", 2));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Pairs with MsgAppChangeIconCf under kind 1081. The numeric argument for IconID here is
		/// 3, the same as IconImage in the shared result body.
		/// </summary>
		public class MsgAppChangeIconRq : MsgNumer0nBase
		{
			public MsgAppChangeIconRq() :
				base("MsgAppChangeIconRq", "1081", "RQ")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("UserID", 10)).
					AddItem(new NmMessageTemplateItem("IconID", 3));

				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// Same Result and ErrorCode body as the user-name and buy-item confirmations, so code that
		/// reads that pair can treat the three alike.
		/// </summary>
		public class MsgAppChangeIconCf : MsgNumer0nBase
		{
			public MsgAppChangeIconCf() :
				base("MsgAppChangeIconCf", "1081", "CF")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("Result", 2)).
					AddItem(new NmMessageTemplateItem("ErrorCode", 4));

				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// Pairs with MsgAppChangeUserNameCf under kind 1082. The UserID and UserName fields both
		/// take 10 as their numeric argument.
		/// </summary>
		public class MsgAppChangeUserNameRq : MsgNumer0nBase
		{
			public MsgAppChangeUserNameRq() :
				base("MsgAppChangeUserNameRq", "1082", "RQ")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("UserID", 10)).
					AddItem(new NmMessageTemplateItem("UserName", 10));
				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// Confirmation for the name change. Its layout is the same as MsgAppChangeIconCf.
		/// </summary>
		public class MsgAppChangeUserNameCf : MsgNumer0nBase
		{
			public MsgAppChangeUserNameCf() :
				base("MsgAppChangeUserNameCf", "1082", "CF")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("Result", 2)).
					AddItem(new NmMessageTemplateItem("ErrorCode", 4));
				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// Request with no body. Its answer, MsgAppGetRankingInfoCf, shares kind 1083.
		/// </summary>
		public class MsgAppGetRankingInfoRq : MsgNumer0nBase
		{
			public MsgAppGetRankingInfoRq() :
				base("MsgAppGetRankingInfoRq", "1083", "RQ")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Unlike the other repeating groups here, RankingDet is built with only two arguments and
		/// no count item before it. The fixed number 100 is the only bound given for it.
		/// </summary>
		public class MsgAppGetRankingInfoCf : MsgNumer0nBase
		{
			public MsgAppGetRankingInfoCf() :
				base("MsgAppGetRankingInfoCf", "1083", "CF")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplate("RankingDet", 100).
						AddItem(new NmMessageTemplateItem("Ranking", 3)).
						AddItem(new NmMessageTemplateItem("UserName", 10)).
						AddItem(new NmMessageTemplateItem("ChipNum", 9)));
				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// The nested BuyItemInfo holds a BuyItemNum count followed by BuyItemDet, whose third
		/// argument names that count. Each detail entry here carries SubID and Priority, which
		/// MsgAppBuyItemNt leaves out, so the two layouts cannot be swapped for each other.
		/// </summary>
		public class MsgAppBuyItemRq : MsgNumer0nBase
		{
			public MsgAppBuyItemRq() :
				base("MsgAppBuyItemRq", "1084", "RQ")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("UserID", 10)).
					AddItem(new NmMessageTemplate("BuyItemInfo").
					AddItem(new NmMessageTemplateItem("BuyItemNum", 5)).
					AddItem(new NmMessageTemplate("BuyItemDet", 48, "BuyItemNum").
						AddItem(new NmMessageTemplateItem("ItemID", 5)).
						AddItem(new NmMessageTemplateItem("SubID", 3)).
						AddItem(new NmMessageTemplateItem("Priority", 3)).
						AddItem(new NmMessageTemplateItem("ItemClass", 2)).
						AddItem(new NmMessageTemplateItem("Num", 5))));
				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Confirmation for kind 1084, with the common Result and ErrorCode pair.
		/// </summary>
		public class MsgAppBuyItemCf : MsgNumer0nBase
		{
			public MsgAppBuyItemCf() :
				base("MsgAppBuyItemCf", "1084", "CF")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("Result", 2)).
					AddItem(new NmMessageTemplateItem("ErrorCode", 4));
				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// Uses kind 1085. Its detail entry has only ItemID, ItemClass and Num, three fields
		/// against the request's five.
		/// </summary>
		public class MsgAppBuyItemNt : MsgNumer0nBase
		{
			public MsgAppBuyItemNt() :
				base("MsgAppBuyItemNt", "1085", "NT")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplateItem("UserID", 10)).
					AddItem(new NmMessageTemplate("BuyItemInfo").
					AddItem(new NmMessageTemplateItem("BuyItemNum", 5)).
					AddItem(new NmMessageTemplate("BuyItemDet", 48, "BuyItemNum").
						AddItem(new NmMessageTemplateItem("ItemID", 5)).
						AddItem(new NmMessageTemplateItem("ItemClass", 2)).
						AddItem(new NmMessageTemplateItem("Num", 5))));
				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Request with no body. It shares kind 1086 with the gold-room ranking confirmation.
		/// </summary>
		public class MsgAppGetGoldRoomRankingInfoRq : MsgNumer0nBase
		{
			public MsgAppGetGoldRoomRankingInfoRq() :
				base("MngAppGetGoldRoomRankingInfoRq", "1086", "RQ")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Like MsgAppGetRankingInfoCf, it builds RankingDet without a count field. Each entry
		/// carries win and total counts where the other ranking carries ChipNum.
		/// </summary>
		public class MsgAppGetGoldRoomRankingInfoCf : MsgNumer0nBase
		{
			/// <summary>
			/// Public, so other code can use the same entry bound that the constructor passes to
			/// RankingDet.
			/// </summary>
			public const int RankingDetNum = 100;
			public MsgAppGetGoldRoomRankingInfoCf() :
				base("MngAppGetGoldRoomRankingInfoCf", "1086", "CF")
			{
				NmMessageTemplate nmBody =
					new NmMessageTemplate("Body").
					AddItem(new NmMessageTemplate("RankingDet", RankingDetNum).
						AddItem(new NmMessageTemplateItem("Ranking", 3)).
						AddItem(new NmMessageTemplateItem("UserName", 10)).
						AddItem(new NmMessageTemplateItem("WinCount", 9)).
						AddItem(new NmMessageTemplateItem("TotalCount", 9)));
				CreateNm(nmBody);
			}
		}

		/// <summary>
		/// Notification with no body under kind 1099.
		/// </summary>
		public class MsgAppExceptionNt : MsgNumer0nBase
		{
			public MsgAppExceptionNt() :
				base("MsgAppExceptionNt", "1099", "NT")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Carries one RegistID field. MsgAppIdDeleteNt has the same layout under kind 1102, so the
		/// kind is what tells the two apart.
		/// </summary>
		public class MsgAppIdRegistNt : MsgNumer0nBase
		{
			public MsgAppIdRegistNt() :
				base("MsgAppIdRegistNt", "1101", "NT")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("RegistID", 10));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Same body as MsgAppIdRegistNt, under kind 1102.
		/// </summary>
		public class MsgAppIdDeleteNt : MsgNumer0nBase
		{
			public MsgAppIdDeleteNt() :
				base("MsgAppIdDeleteNt", "1102", "NT")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("RegistID", 10));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Request with no body under kind 1103.
		/// </summary>
		public class MsgAppRegistIdListRq : MsgNumer0nBase
		{
			public MsgAppRegistIdListRq() :
				base("MsgAppRegistIdListRq", "1103", "RQ")
			{
				CreateNm(null);
			}
		}

		public class MsgAppRegistIdListCf : MsgNumer0nBase
		{
			public MsgAppRegistIdListCf() :
				base("MsgAppRegistIdListCf", "1103", "NT")
			{
				// UserInfoDet follows its UserInfoNum count, with 30 as its second argument. Each
				// entry carries the same eight fields as MsgAppGetFacebookStatusCf, so code that
				// reads these entries can share one path.
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("UserInfoNum", 5)).
						AddItem(new NmMessageTemplate("UserInfoDet", 30, "UserInfoNum").
							AddItem(new NmMessageTemplateItem("FacebookID", 20)).
							AddItem(new NmMessageTemplateItem("UserID", 10)).
							AddItem(new NmMessageTemplateItem("UserName", 10)).
							AddItem(new NmMessageTemplateItem("Icon", 3)).
							AddItem(new NmMessageTemplateItem("Status", 1)).
							AddItem(new NmMessageTemplateItem("ServerID", 3)).
							AddItem(new NmMessageTemplateItem("ServerAddress", 40)).
							AddItem(new NmMessageTemplateItem("Port", 5)));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Request that lists FacebookID values. The count comes first and the detail group is tied
		/// to it by name, with 30 as its second argument.
		/// </summary>
		public class MsgAppGetFacebookStatusRq : MsgNumer0nBase
		{
			public MsgAppGetFacebookStatusRq() :
				base("MsgAppGetFacebookStatusRq", "1104", "RQ")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("UserInfoNum", 5)).
						AddItem(new NmMessageTemplate("UserInfoDet", 30, "UserInfoNum").
							AddItem(new NmMessageTemplateItem("FacebookID", 20)));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Has the same entry fields as MsgAppRegistIdListCf, but passes 60 rather than 30 as the
		/// second argument of UserInfoDet. That is twice the value used in the matching request.
		/// </summary>
		public class MsgAppGetFacebookStatusCf : MsgNumer0nBase
		{
			public MsgAppGetFacebookStatusCf() :
				base("MsgAppGetFacebookStatusCf", "1104", "CF")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("UserInfoNum", 5)).
						AddItem(new NmMessageTemplate("UserInfoDet", 60, "UserInfoNum").
							AddItem(new NmMessageTemplateItem("FacebookID", 20)).
							AddItem(new NmMessageTemplateItem("UserID", 10)).
							AddItem(new NmMessageTemplateItem("UserName", 10)).
							AddItem(new NmMessageTemplateItem("Icon", 3)).
							AddItem(new NmMessageTemplateItem("Status", 1)).
							AddItem(new NmMessageTemplateItem("ServerID", 3)).
							AddItem(new NmMessageTemplateItem("ServerAddress", 40)).
							AddItem(new NmMessageTemplateItem("Port", 5)));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Notification under kind 1105. A nested UserInfo group comes first, then RoomID, BetNum
		/// and TreatFlag directly under Body.
		/// </summary>
		public class MsgAppIdBattleNt : MsgNumer0nBase
		{
			public MsgAppIdBattleNt() :
				base("MsgAppIdBattleNt", "1105", "NT")
			{

				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplate("UserInfo").
							AddItem(new NmMessageTemplateItem("FacebookID", 20)).
							AddItem(new NmMessageTemplateItem("UserID", 10)).
							AddItem(new NmMessageTemplateItem("UserName", 10)).
							AddItem(new NmMessageTemplateItem("Icon", 3))).
						AddItem(new NmMessageTemplateItem("RoomID", 4)).
						AddItem(new NmMessageTemplateItem("BetNum", 9)).
						AddItem(new NmMessageTemplateItem("TreatFlag", 1));

				CreateNm(NmBody);

			}
		}

		/// <summary>
		/// Reuses the same four-field UserInfo group as MsgAppIdBattleNt, but has only BetNum after
		/// it, with no RoomID or TreatFlag.
		/// </summary>
		public class MsgAppIdBattleCancelNt : MsgNumer0nBase
		{
			public MsgAppIdBattleCancelNt() :
				base("MsgAppIdBattleCancelNt", "1106", "NT")
			{

				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplate("UserInfo").
							AddItem(new NmMessageTemplateItem("FacebookID", 20)).
							AddItem(new NmMessageTemplateItem("UserID", 10)).
							AddItem(new NmMessageTemplateItem("UserName", 10)).
							AddItem(new NmMessageTemplateItem("Icon", 3))).
						AddItem(new NmMessageTemplateItem("BetNum", 9));
				CreateNm(NmBody);
			}
		}



		/// <summary>
		/// Uses class RE rather than RQ. Its kind 1107 is shared with MsgAppIdBattleDenialCf, and
		/// neither message has a body.
		/// </summary>
		public class MsgAppIdBattleDenialRe : MsgNumer0nBase
		{
			public MsgAppIdBattleDenialRe() :
				base("MsgAppIdBattleDenialRe", "1107", "RE")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Confirmation for kind 1107, with no body.
		/// </summary>
		public class MsgAppIdBattleDenialCf : MsgNumer0nBase
		{
			public MsgAppIdBattleDenialCf() :
				base("MsgAppIdBattleDenialCf", "1107", "CF")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Request with no body. Its answer is the 1201 confirmation below.
		/// </summary>
		public class MsgAppUnconfirmedRewardResultRq : MsgNumer0nBase
		{
			public MsgAppUnconfirmedRewardResultRq() :
				base("MsgAppUnconfirmedRewardResultRq", "1201", "RQ")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// The top-level fields are the item and gold counters and the Gold balance. The nested
		/// ItemInfo group then holds the item detail entries, with 20 as the second argument of
		/// ItemInfoDet.
		/// </summary>
		public class MsgAppUnconfirmedRewardResultCf : MsgNumer0nBase
		{
			public MsgAppUnconfirmedRewardResultCf() :
				base("MsgAppUnconfirmedRewardResultCf", "1201", "CF")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("GaveItemKind", 1)).
						AddItem(new NmMessageTemplateItem("ItemUnconfirmedNum", 9)).
						AddItem(new NmMessageTemplateItem("ItemGaveNum", 9)).
						AddItem(new NmMessageTemplateItem("GoldUnconfirmedNum", 9)).
						AddItem(new NmMessageTemplateItem("GoldGaveNum", 9)).
						AddItem(new NmMessageTemplateItem("Gold", 9)).
						AddItem(new NmMessageTemplate("ItemInfo").
							AddItem(new NmMessageTemplateItem("ItemNum", 5)).
							AddItem(new NmMessageTemplate("ItemInfoDet", 20, "BonusNum").
								AddItem(new NmMessageTemplateItem("ItemID", 5)).
								AddItem(new NmMessageTemplateItem("ItemClass", 2)).
								AddItem(new NmMessageTemplateItem("Num", 9))));
				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Uses class CT under kind 1301. Its body holds one nested Stamp group with a single
		/// StampID.
		/// </summary>
		public class MsgAppIdBattleStampCt : MsgNumer0nBase
		{
			public MsgAppIdBattleStampCt() :
				base("MsgAppIdBattleStampCt", "1301", "CT")
			{

				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplate("Stamp").
							AddItem(new NmMessageTemplateItem("StampID", 3)));

				CreateNm(NmBody);

			}
		}

		/// <summary>
		/// Request under kind 1401, naming a stamp package and an IntendedUserID.
		/// </summary>
		public class MsgAppBuyStampRq : MsgNumer0nBase
		{
			public MsgAppBuyStampRq() :
				base("MsgAppBuyStampRq", "1401", "RQ")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("StampPkgID", 2)).
						AddItem(new NmMessageTemplateItem("IntendedUserID", 10));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Repeats the StampPkgID from the request next to the Result, ErrorCode and GoldLeft
		/// fields.
		/// </summary>
		public class MsgAppBuyStampCf : MsgNumer0nBase
		{
			public MsgAppBuyStampCf() :
				base("MsgAppBuyStampCf", "1401", "CF")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("StampPkgID", 2)).
						AddItem(new NmMessageTemplateItem("Result", 2)).
						AddItem(new NmMessageTemplateItem("ErrorCode", 4)).
						AddItem(new NmMessageTemplateItem("GoldLeft", 9));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Notification with no body under kind 1561. MsgAppBattleResumeNt and
		/// MsgAppBattleReconnectTimeoutNt use the next two kinds, 1562 and 1563.
		/// </summary>
		public class MsgAppBattleSuspendNt : MsgNumer0nBase
		{
			public MsgAppBattleSuspendNt() :
				base("MsgAppBattleSuspendNt", "1561", "NT")
			{
				CreateNm(null);
			}
		}

		public class MsgAppBattleResumeNt : MsgNumer0nBase
		{
			public MsgAppBattleResumeNt() :
				base("MsgAppBattleResumeNt", "1562", "NT")
			{
				CreateNm(null);
			}
		}

		public class MsgAppBattleReconnectTimeoutNt : MsgNumer0nBase
		{
			public MsgAppBattleReconnectTimeoutNt() :
				base("MsgAppBattleReconnectTimeoutNt", "1563", "NT")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Body holds CPUCallValue and a one-wide DoubleCall1 field.
		/// </summary>
		public class MsgAppCPUSelectCallNt : MsgNumer0nBase
		{
			public MsgAppCPUSelectCallNt() :
				base("MsgAppCPUSelectCallNt", "1601", "NT")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("CPUCallValue", 5)).
						AddItem(new NmMessageTemplateItem("DoubleCall1", 1));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Carries an ItemID and an OpponentNum field. Both take 5 as their numeric argument.
		/// </summary>
		public class MsgAppCPUSelectItemNt : MsgNumer0nBase
		{
			public MsgAppCPUSelectItemNt() :
				base("MsgAppCPUSelectItemNt", "1602", "NT")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("ItemID", 5)).
						AddItem(new NmMessageTemplateItem("OpponentNum", 5));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Notification with no body under kind 1701.
		/// </summary>
		public class MsgAppBattleCPUWinNt : MsgNumer0nBase
		{
			public MsgAppBattleCPUWinNt() :
				base("MsgAppBattleCPUWinNt", "1701", "NT")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Notification with no body under kind 1901.
		/// </summary>
		public class MsgAppQuestModeNt : MsgNumer0nBase
		{
			public MsgAppQuestModeNt() :
				base("MsgAppQuestModeNt", "1901", "NT")
			{
				CreateNm(null);
			}
		}

		/// <summary>
		/// Request under kind 1801 whose whole body is one BattleInfo field, with 16 as its numeric
		/// argument.
		/// </summary>
		public class MsgAppPracticeDataSyncRq : MsgNumer0nBase
		{
			public MsgAppPracticeDataSyncRq() :
				base("MsgAppPracticeDataSyncRq", "1801", "RQ")
			{
				NmMessageTemplate NmBody =
					new NmMessageTemplate("Body").
						AddItem(new NmMessageTemplateItem("BattleInfo", 16));

				CreateNm(NmBody);
			}
		}

		/// <summary>
		/// Inherits the full MsgAppGameResult layout under kind 1802, so a change to that shared
		/// body also changes this message.
		/// </summary>
		public class MsgAppPracticeDataSyncCf : MsgAppGameResult
		{
			public MsgAppPracticeDataSyncCf() :
				base("MsgAppPracticeDataSyncCf", "1802", "NT")
			{

			}
		}
	}
}
