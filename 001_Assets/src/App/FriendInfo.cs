using System;
using UnityEngine;

namespace Numer0n.Core.App
{
	/// <summary>
	/// フレンドの状態
	/// </summary>
	public enum FriendStatus
	{
		/// <summary>
		/// オフライン
		/// </summary>
		Offline = 0,

		/// <summary>
		/// オンライン
		/// </summary>
		Online = 1,

		/// <summary>
		/// 対戦中
		/// </summary>
		InBattle = 2,
	}

	/// <summary>
	/// フレンド情報
	/// </summary>
	public class FriendInfo : IDisposable
	{
		/// <summary>
		/// Facebook非連携ユーザのFacebookID
		/// </summary>
		private const string GuestFacebookID = "00000000000000000000";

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
		private FriendInfo()
		{
		}

		/// <summary>
		/// ユーザID
		/// </summary>
		public string UserID { get; private set; }

		/// <summary>
		/// ユーザ名
		/// </summary>
		public string UserName { get; private set; }

		/// <summary>
		/// フレンドの状態
		/// </summary>
		public FriendStatus Status { get; private set; }

		/// <summary>
		/// フレンドが接続しているサーバー情報
		/// </summary>
		public ServerInfo ServerInfo { get; private set; }

		/// <summary>
		/// アイコン画像(読み込み中はnull)
		/// </summary>
		public Texture2D IconTexture
		{
			get
			{
				if (this.userIcon == null)
				{
					// 画面の描画時に読み込みを始める
					this.userIcon = CreateUserIcon(this.strIconID, this.strFacebookID);
				}

				return this.userIcon.IsDone ? this.userIcon.IconTexture : null;
			}
		}

		/// <summary>
		/// 受信したフレンド情報からインスタンスを作成します。
		/// </summary>
		/// <param name="strUserID">ユーザID</param>
		/// <param name="strFacebookID">FacebookID</param>
		/// <param name="strUserName">ユーザ名</param>
		/// <param name="strIconID">アイコンID</param>
		/// <param name="strStatus">状態("0":オフライン、"1":オンライン、"2":対戦中)</param>
		/// <param name="strServerID">サーバーID</param>
		/// <param name="strHost">接続先ホスト</param>
		/// <param name="strPort">ポート番号</param>
		/// <returns>フレンド情報。不正な値の場合はnull</returns>
		public static FriendInfo Create(string strUserID, string strFacebookID, string strUserName, string strIconID,
			string strStatus, string strServerID, string strHost, string strPort)
		{
			strUserID = TrimValue(strUserID);
			if (string.IsNullOrEmpty(strUserID))
			{
				return null;
			}

			int intStatus;
			if (!int.TryParse(TrimValue(strStatus), out intStatus) ||
				!Enum.IsDefined(typeof(FriendStatus), intStatus))
			{
				return null;
			}

			int intPort;
			if (!int.TryParse(TrimValue(strPort), out intPort))
			{
				return null;
			}

			FriendInfo info = new FriendInfo();
			info.UserID = strUserID;
			info.UserName = TrimValue(strUserName);
			info.Status = (FriendStatus)intStatus;
			info.ServerInfo = new ServerInfo(TrimValue(strServerID), TrimValue(strHost), intPort);
			info.strIconID = TrimValue(strIconID);
			info.strFacebookID = TrimValue(strFacebookID);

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

		/// <summary>
		/// アイコン画像の読み込みを始めます。
		/// Facebook非連携ユーザはFacebookの画像を使いません。
		/// </summary>
		/// <param name="strIconID">アイコンID</param>
		/// <param name="strFacebookID">FacebookID</param>
		/// <returns>アイコン画像</returns>
		internal static UserIconImage CreateUserIcon(string strIconID, string strFacebookID)
		{
			if (string.Equals(strFacebookID, GuestFacebookID))
			{
				strFacebookID = string.Empty;
			}

			UserIconImage icon = new UserIconImage();
			icon.GetIconTexture(strIconID, strFacebookID);
			return icon;
		}

		/// <summary>
		/// 固定長項目の前後の空白を取り除きます。
		/// </summary>
		/// <param name="strValue">値</param>
		/// <returns>空白を取り除いた値。nullの場合は空文字</returns>
		internal static string TrimValue(string strValue)
		{
			return (strValue == null) ? string.Empty : strValue.Trim();
		}
	}
}
