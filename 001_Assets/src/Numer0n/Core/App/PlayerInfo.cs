using System;
using System.Collections;
using System.Collections.Generic;

namespace Numer0n.Core.App
{
	/// <summary>
	/// プレイヤー情報
	/// </summary>
	public class PlayerInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PlayerInfo()
		{
			// Item and the lists start non-null. Clone sets members on Item and so depends on it
			// being set.
			this.Item = new PlayerItem();
			this.StampID = new Queue<int>();

			this.StampPkgIDList = new List<int>();
			this.SpecialStampIDList = new List<int>();

			this.IconImage = "998";

			// A new player starts at quest level 1 with 0 points.
			this.CurrentQuestLevel = 1;
			this.CurrentQuestPoint = 0;
		}

		/// <summary>
		/// プレイヤー種別
		/// </summary>
		public PlayerKind PlayerKind { get; set; }

		/// <summary>
		/// プレイヤー権限
		/// </summary>
		public PlayerAuth PlayerAuth { get; set; }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public string UserID { get; set; }

		/// <summary>
		/// ユーザー名
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// FacebookID
		/// </summary>
		public string FacebookID { get; set; }

		/// <summary>
		/// 称号
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 対戦回数
		/// </summary>
		public int ConfrontCount { get; set; }

		/// <summary>
		/// 勝利回数
		/// </summary>
		public int WinCount { get; set; }

		/// <summary>
		/// 負け回数
		/// </summary>
		public int LostCount { get; set; }

		/// <summary>
		/// 経験値
		/// </summary>
		public int Exp { get; set; }

		/// <summary>
		/// 招待ロビー完了件数
		/// </summary>
		public int InvitationNum { get; set; }

		/// <summary>
		/// 所持チップ数(合計)
		/// </summary>
		public int TotalChipCount { get; set; }

		/// <summary>
		/// 所持チケット数
		/// </summary>
		public int Ticket { get; set; }

		/// <summary>
		/// 所持チップ数
		/// </summary>
		public int Chip { get; set; }

		/// <summary>
		/// 所持ゴールド数
		/// </summary>
		public int Gold { get; set; }

		/// <summary>
		/// 所持アイテム
		/// </summary>
		public PlayerItem Item { get; set; }

		/// <summary>
		/// レベル
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// スタンプID
		/// </summary>
		public Queue<int> StampID { get; set; }

		/// <summary>
		/// スタンプショップバージョン
		/// </summary>
		public int StampShopVersion { get; set; }

		/// <summary>
		/// アイコンイメージ
		/// </summary>
		public string IconImage { get; set; }

		/// <summary>
		/// 最後の称号
		/// </summary>
		public string LastTitle { get; set; }

		/// <summary>
		/// 初回ログインかどうか
		/// </summary>
		public bool FirstLogin { get; set; }

        /// <summary>
        /// 順位
        /// </summary>
        public int Ranking { get; set; }

		/// <summary>
		/// 称号数
		/// </summary>
		public int TitleNum
		{
			// Counts the '1' characters in Title. Null or empty gives 0, and "10110" gives 3.
			get
			{
				// nullチェック
				if( string.IsNullOrEmpty(this.Title) )
				{
					return 0;
				}

				// 現在の1の数を算出
				int num = this.Title.Length - this.Title.Replace("1", string.Empty).Length;

				return num;
			}
		}

		/// <summary>
		/// ストアとして持ってるスタンプパック
		/// </summary>
		public List<int> StampPkgIDList { get; set; }

		/// <summary>
		/// ストア以外で入手した特殊スタンプ
		/// </summary>
		public List<int> SpecialStampIDList { get; set; }

		/// <summary>
		/// アプリケーションバージョン
		/// </summary>
		public string AppVersion { get; set; }

		/// <summary>
		/// 現在進行中のクエストレベル
		/// </summary>
		public int CurrentQuestLevel { get; set; }

		/// <summary>
		/// 現在進行中のクエストポイント
		/// </summary>
		public int CurrentQuestPoint { get; set; }

		/// <summary>
		/// このクラスの内容を複製した新しいインスタンスを返します
		/// </summary>
		public PlayerInfo Clone()
		{
			// The "Item = {...}" form fills in the PlayerItem made by the constructor rather than
			// assigning this.Item, so a null Item throws. StampID and both ID lists are the same
			// objects as in the source, so changes show in both. Any new property must be added
			// here by hand.
			return new PlayerInfo
			{
				PlayerKind = this.PlayerKind,
				PlayerAuth = this.PlayerAuth,
				UserID = this.UserID,
				UserName = this.UserName,
				FacebookID = this.FacebookID,
				Title = this.Title,
				ConfrontCount = this.ConfrontCount,
				WinCount = this.WinCount,
				LostCount = this.LostCount,
				Exp = this.Exp,
				InvitationNum = this.InvitationNum,
				TotalChipCount = this.TotalChipCount,
				Ticket = this.Ticket,
				Chip = this.Chip,
				Gold = this.Gold,
				Level = this.Level,
				IconImage = this.IconImage,
				LastTitle = this.LastTitle,
				FirstLogin = this.FirstLogin,
                Ranking = this.Ranking,
				AppVersion = this.AppVersion,
				Item = 
				{
					Shuffle = this.Item.Shuffle,
					Change = this.Item.Change,
					HighAndLow = this.Item.HighAndLow,
					Double = this.Item.Double,
					Target = this.Item.Target,
                    Time = this.Item.Time,
                    Slash = this.Item.Slash
				},
				StampID = this.StampID,
				StampPkgIDList = this.StampPkgIDList,
				SpecialStampIDList = this.SpecialStampIDList,
				StampShopVersion = this.StampShopVersion,
				CurrentQuestLevel = this.CurrentQuestLevel,
				CurrentQuestPoint = this.CurrentQuestPoint
			};
		}
	}

	/// <summary>
	/// プレイヤーのアイテム情報
	/// </summary>
	public class PlayerItem
	{
		/// <summary>
		/// ハイアンドロー
		/// </summary>
		public int HighAndLow { get; set; }

		/// <summary>
		/// ダブル
		/// </summary>
		public int Double { get; set; }

		/// <summary>
		/// ターゲット
		/// </summary>
		public int Target { get; set; }

        /// <summary>
        /// スロー
        /// </summary>
        public int Time { get; set; }

		/// <summary>
		/// シャッフル
		/// </summary>
		public int Shuffle { get; set; }

		/// <summary>
		/// やり直し
		/// </summary>
		public int Change { get; set; }

        /// <summary>
        /// スラッシュ
        /// </summary>
        public int Slash { get; set; }

		/// <summary>
		/// このクラスの内容を複製した新しいインスタンスを返します
		/// </summary>
		public PlayerItem Clone()
		{
			// Copies each count one by one, so a new item kind must be added here too.
			return new PlayerItem
			{
				HighAndLow = this.HighAndLow,
				Double = this.Double,
				Target = this.Target,
                Time = this.Time,
				Shuffle = this.Shuffle,
				Change = this.Change,
                Slash = this.Slash
			};
		}
	}
}
