using System;

namespace Numer0n.Core.App
{
	/// <summary>
	/// ニュース情報
	/// </summary>
	public class NewsInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NewsInfo()
		{
			this.NewsItem = new NewsItem[0];
			this.ReadNewsDateTime = DateTime.MinValue;
		}

		/// <summary>
		/// 表示できるニュース
		/// </summary>
		public NewsItem[] NewsItem { get; set; }

		/// <summary>
		/// ニュースを最後に読んだ日時
		/// </summary>
		public DateTime ReadNewsDateTime { get; set; }

		/// <summary>
		/// 未読のニュース数(最後に読んだ日時より後に掲載が始まったニュースの数)
		/// </summary>
		public int UnreadNum
		{
			get
			{
				if (this.NewsItem == null)
				{
					return 0;
				}

				int intNum = 0;
				foreach (NewsItem item in this.NewsItem)
				{
					if (item != null && item.StartDate > this.ReadNewsDateTime)
					{
						intNum++;
					}
				}
				return intNum;
			}
		}
	}

	/// <summary>
	/// ニュース項目
	/// </summary>
	public class NewsItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strTitleURL">タイトル画像のURL</param>
		/// <param name="strDiscriptionURL">詳細画像のURL</param>
		/// <param name="dtmStartDate">掲載開始日時</param>
		/// <param name="dtmEndDate">掲載終了日時</param>
		public NewsItem(string strTitleURL, string strDiscriptionURL, DateTime dtmStartDate, DateTime dtmEndDate)
		{
			this.TitleURL = strTitleURL;
			this.DiscriptionURL = strDiscriptionURL;
			this.StartDate = dtmStartDate;
			this.EndDate = dtmEndDate;
		}

		/// <summary>
		/// タイトル画像のURL
		/// </summary>
		public string TitleURL { get; private set; }

		/// <summary>
		/// 詳細画像のURL
		/// </summary>
		public string DiscriptionURL { get; private set; }

		/// <summary>
		/// 掲載開始日時
		/// </summary>
		public DateTime StartDate { get; private set; }

		/// <summary>
		/// 掲載終了日時
		/// </summary>
		public DateTime EndDate { get; private set; }
	}
}
