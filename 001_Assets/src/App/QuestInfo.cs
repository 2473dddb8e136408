namespace Numer0n.Core.App
{
	/// <summary>
	/// クエスト情報
	/// </summary>
	public class MsQuestInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MsQuestInfo()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="qno">クエストNo</param>
		/// <param name="qname">クエスト名</param>
		/// <param name="qtitle">クエストタイトル</param>
		/// <param name="status">達成状況</param>
		/// <param name="chip">チップ報酬</param>
		/// <param name="gold">ゴールド報酬</param>
		/// <param name="ticket">チケット報酬</param>
		/// <param name="type">報酬タイプ</param>
		/// <param name="item">アイテム報酬</param>
		/// <param name="icount">アイテム報酬数</param>
		/// <param name="fstatus">クエスト終了済フラグ</param>
		public MsQuestInfo(int qno, string qname, string qtitle, int status, int chip, int gold, int ticket, string type, string item, int icount, int fstatus)
		{
			this.QuestNo = qno;
			this.QuestName = qname;
			this.QuestTitle = qtitle;
			// The status argument becomes MaxStatus; FinishedStatus comes separately from fstatus.
			this.MaxStatus = status;
			this.PrizeChip = chip;
			this.PrizeGold = gold;
			this.PrizeTicket = ticket;
			// The type argument is the reward type, yet it is kept in QuestType.
			this.QuestType = type;
			this.PrizeItem = item;
			this.PrizeItemCount = icount;
			this.FinishedStatus = fstatus;
		}

		/// <summary>
		/// クエストNo
		/// </summary>
		public int QuestNo { get; set; }

		/// <summary>
		/// クエスト名
		/// </summary>
		public string QuestName { get; set; }

		/// <summary>
		/// クエストタイトル
		/// </summary>
		public string QuestTitle { get; set; }

		/// <summary>
		/// 達成状況
		/// </summary>
		public int MaxStatus { get; set; }

		/// <summary>
		/// クエスト終了済フラグ
		/// </summary>
		public int FinishedStatus { get; set; }

		/// <summary>
		/// チップ報酬
		/// </summary>
		public int PrizeChip { get; set; }

		/// <summary>
		/// ゴールド報酬
		/// </summary>
		public int PrizeGold { get; set; }

		/// <summary>
		/// チケット報酬
		/// </summary>
		public int PrizeTicket { get; set; }

		/// <summary>
		/// アイテム報酬
		/// </summary>
		public string PrizeItem { get; set; }

		/// <summary>
		/// アイテム報酬数
		/// </summary>
		public int PrizeItemCount { get; set; }

		/// <summary>
		/// 報酬タイプ
		/// </summary>
		public string QuestType { get; set; }
	}

	/// <summary>
	/// A player's progress on one quest number. CompleteStatus holds whatever status was passed in
	/// and is not checked against any maximum.
	/// </summary>
	public class PlayerQuestInfo
	{
		public PlayerQuestInfo(int qno, int status)
		{
			this.QuestNo = qno;
			this.CompleteStatus = status;
		}

		public int QuestNo { get; set; }

		public int CompleteStatus { get; set; }
	}
}
