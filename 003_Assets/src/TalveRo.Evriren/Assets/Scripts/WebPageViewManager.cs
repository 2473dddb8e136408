using Numer0n.Core;

/// <summary>
/// WebビューのBBSシーンで表示するページの管理
/// SceneChanger.RelayObjectでBBSシーンに渡す
/// ページはゲームサーバの ~game/web/{ページ}.php
/// </summary>
public class WebPageViewManager
{
	/// <summary>
	/// 表示するページの種類
	/// </summary>
	public enum PageType
	{
		/// <summary>称号ルーム</summary>
		Title = 0,
		/// <summary>掲示板</summary>
		BBS = 1,
		/// <summary>新着情報</summary>
		NEWS = 2,
		/// <summary>利用規約の同意</summary>
		AgreementConfirm = 3,
		/// <summary>ゴールドパックの購入</summary>
		PurchaseGoldPack = 4,
	}

	private const string CON_PAGE_URL = "http://game-server.example/~game/web/{0}.php";

	private static readonly string[] CON_PAGE_NAME = new string[]
	{
		"title",
		"bbs",
		"news",
		"agreement",
		"goldpack",
	};

	/// <summary>
	/// 表示するページ
	/// </summary>
	public PageType loadPageType;

	/// <summary>
	/// 表示するユーザーのID
	/// </summary>
	public string strUserId;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="type">表示するページ</param>
	public WebPageViewManager(PageType type)
	{
		loadPageType = type;
		strUserId = Numer0nSystem.Numer0nApp.PlayerInfo.UserID;
	}

	/// <summary>
	/// ページのURL
	/// </summary>
	/// <param name="bolWithUser">ユーザーIDと言語をパラメータに付けるか</param>
	/// <param name="lang">表示する言語</param>
	public string GetUrl(bool bolWithUser, NmLang lang)
	{
		string strUrl = string.Format(CON_PAGE_URL, CON_PAGE_NAME[(int)loadPageType]);
		if (bolWithUser)
		{
			strUrl += "?user_id=" + strUserId + "&lang=" + lang.ToName();
		}
		return strUrl;
	}
}
