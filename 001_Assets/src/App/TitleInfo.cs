namespace Numer0n.Core.App
{
	/// <summary>
	/// クエスト用称号情報
	/// </summary>
	public class TitleInfo
	{
		/// <summary>
		/// 問題を出題する称号
		/// </summary>
		public TitleItem[] IssueTitle { get; internal set; }

		/// <summary>
		/// チップの数による称号
		/// </summary>
		public TitleItem[] ChipTitle { get; internal set; }

		/// <summary>
		/// 特殊称号
		/// </summary>
		public TitleItem[] SpecialTitle { get; internal set; }
	}

	/// <summary>
	/// 称号情報
	/// </summary>
	public class TitleItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TitleItem()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strTitleID">称号ID</param>
		/// <param name="bolEnable">有効フラグ</param>
		public TitleItem(string strTitleID, bool bolEnable)
		{
			// The parameterless constructor leaves TitleID null and Enable false. After
			// construction, only this assembly can change either value.
			this.TitleID = strTitleID;
			this.Enable = bolEnable;
		}

		/// <summary>
		/// 称号ID
		/// </summary>
		public string TitleID { get; internal set; }

		/// <summary>
		/// 有効フラグ
		/// </summary>
		public bool Enable { get; internal set; }
	}
}
