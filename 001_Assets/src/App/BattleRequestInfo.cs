using System;
using UnityEngine;

namespace Numer0n.Core.App
{
	/// <summary>
	/// フレンドからの対戦要求情報
	/// </summary>
	public class BattleRequestInfo : IDisposable
	{
		/// <summary>
		/// アイコンID
		/// </summary>
		private string strIconID;

		/// <summary>
		/// FacebookID
		/// </summary>
		private string strFacebookID;

		/// <summary>
		/// アイコン画像
		/// </summary>
		private UserIconImage userIcon;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private BattleRequestInfo()
		{
		}

		/// <summary>
		/// 要求したユーザのユーザID
		/// </summary>
		public string UserID { get; private set; }

		/// <summary>
		/// 要求したユーザのユーザ名
		/// </summary>
		public string UserName { get; private set; }

		/// <summary>
		/// ルームID
		/// </summary>
		public string RoomID { get; private set; }

		/// <summary>
		/// 掛け金
		/// </summary>
		public int BetNum { get; private set; }

		/// <summary>
		/// 掛け金の支払い方法
		/// </summary>
		public TreatMode TreatMode { get; private set; }

		/// <summary>
		/// 要求したユーザのアイコン画像(読み込み中はnull)
		/// </summary>
		public Texture2D IconTexture
		{
			get
			{
				if (this.userIcon == null)
				{
					// 画面の描画時に読み込みを始める
					this.userIcon = FriendInfo.CreateUserIcon(this.strIconID, this.strFacebookID);
				}

				return this.userIcon.IsDone ? this.userIcon.IconTexture : null;
			}
		}

		/// <summary>
		/// 受信した対戦要求からインスタンスを作成します。
		/// </summary>
		/// <param name="strUserID">ユーザID</param>
		/// <param name="strFacebookID">FacebookID</param>
		/// <param name="strUserName">ユーザ名</param>
		/// <param name="strIconID">アイコンID</param>
		/// <param name="strRoomID">ルームID</param>
		/// <param name="strBetNum">掛け金</param>
		/// <param name="strTreatFlag">おごりフラグ("1":おごり、以外:おごりなし)</param>
		/// <returns>対戦要求情報。不正な値の場合はnull</returns>
		public static BattleRequestInfo Create(string strUserID, string strFacebookID, string strUserName, string strIconID,
			string strRoomID, string strBetNum, string strTreatFlag)
		{
			strUserID = FriendInfo.TrimValue(strUserID);
			if (string.IsNullOrEmpty(strUserID))
			{
				return null;
			}

			int intBetNum;
			if (!int.TryParse(FriendInfo.TrimValue(strBetNum), out intBetNum))
			{
				return null;
			}

			BattleRequestInfo info = new BattleRequestInfo();
			info.UserID = strUserID;
			info.UserName = FriendInfo.TrimValue(strUserName);
			info.RoomID = FriendInfo.TrimValue(strRoomID);
			info.BetNum = intBetNum;
			info.TreatMode = string.Equals(FriendInfo.TrimValue(strTreatFlag), "1") ? TreatMode.Multi : TreatMode.Both;
			info.strIconID = FriendInfo.TrimValue(strIconID);
			info.strFacebookID = FriendInfo.TrimValue(strFacebookID);

			return info;
		}

		/// <summary>
		/// アイコン画像を解放します。
		/// </summary>
		public void Dispose()
		{
			if (this.userIcon != null)
			{
				this.userIcon.Dispose();
				this.userIcon = null;
			}
		}
	}
}
