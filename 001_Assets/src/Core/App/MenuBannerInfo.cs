using System;

namespace Numer0n.Core.App
{
	/// <summary>
	/// メニューバナー情報
	/// </summary>
	public class MenuBannerInfo
	{
		/// <summary>
		/// バナーを選択したときのイベント種別
		/// (受信した番号をそのまま保持します。名前の付いた値は使われていません)
		/// </summary>
		public enum SelectedEventKind
		{
		}

		/// <summary>
		/// バナーID
		/// </summary>
		public int ID;

		/// <summary>
		/// 選択したときのイベント種別
		/// </summary>
		public SelectedEventKind selectedEventKind;

		/// <summary>
		/// ニュース情報ID(日本語)
		/// </summary>
		public string strNewsInfoID_ja;

		/// <summary>
		/// ニュース情報ID(英語)
		/// </summary>
		public string strNewsInfoID_en;

		/// <summary>
		/// ニュース情報ID(韓国語)
		/// </summary>
		public string strNewsInfoID_ko;

		/// <summary>
		/// 開くURL
		/// </summary>
		public string strOpenURL;

		/// <summary>
		/// 日本語で表示するかどうか
		/// </summary>
		public string strLangJapanese;

		/// <summary>
		/// 英語で表示するかどうか
		/// </summary>
		public string strLangEnglish;

		/// <summary>
		/// 韓国語で表示するかどうか
		/// </summary>
		public string strLangKorea;

		/// <summary>
		/// バナー画像のパス
		/// </summary>
		public string strImagePath;

		/// <summary>
		/// 掲載開始日時
		/// </summary>
		public DateTime dtmStartDate;

		/// <summary>
		/// 掲載終了日時
		/// </summary>
		public DateTime dtmEndDate;
	}
}
