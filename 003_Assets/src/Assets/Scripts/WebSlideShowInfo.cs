/*
 * Builds the fixed list of slide image URLs for one tutorial slideshow, plus the scene to load
 * when it ends. Each static factory passes a language, a kind folder, an image count and a next
 * scene name to the private constructor, which fills the list once; Count and the indexer only
 * read it afterwards.
 */
using System.Collections.Generic;

/// <summary>
/// スライドショーで表示する画像のURL一覧と、終わった後に移るシーン
/// 画像はコンテンツサーバの ~game/slide/{言語}/{種類}/{番号}.png
/// </summary>
public class WebSlideShowInfo
{
	/// <summary>
	/// The placeholders are the language folder, the kind folder, and the 1-based image number
	/// padded to two digits, so image 3 becomes 03.png.
	/// </summary>
	private const string CON_SLIDE_URL = "http://content.example/~game/slide/{0}/{1}/{2:00}.png";

	private List<string> lstUrl = new List<string>();

	private WebSlideShowInfo(NmLang lang, string strKind, int intCount, string strNextSceneName)
	{
		// Numbering runs from 1 to intCount inclusive, so a count of 5 gives the files 01 to 05,
		// and a count of zero or less leaves the list empty.
		for (int i = 1; i <= intCount; i++)
		{
			// ToName is used instead of ToString so that the folder stays ja, en or ko even though
			// each enum value has several alias names.
			lstUrl.Add(string.Format(CON_SLIDE_URL, lang.ToName(), strKind, i));
		}
		NextSceneName = strNextSceneName;
	}

	/// <summary>
	/// 画像の枚数
	/// </summary>
	public int Count
	{
		get { return lstUrl.Count; }
	}

	/// <summary>
	/// 画像のURL
	/// </summary>
	public string this[int index]
	{
		get { return lstUrl[index]; }
	}

	/// <summary>
	/// スライドショーの後に移るシーン
	/// </summary>
	public string NextSceneName { get; private set; }

	/// <summary>
	/// 基本ルール
	/// </summary>
	public static WebSlideShowInfo CreateBasicRuleInfo(NmLang lang)
	{
		return new WebSlideShowInfo(lang, "rule", 5, "Rules");
	}

	/// <summary>
	/// アイテム説明
	/// </summary>
	public static WebSlideShowInfo CreateItemTutorialInfo(NmLang lang)
	{
		return new WebSlideShowInfo(lang, "item", 7, "Rules");
	}

	/// <summary>
	/// 画面説明
	/// </summary>
	public static WebSlideShowInfo CreateGameScreenInfo(NmLang lang)
	{
		return new WebSlideShowInfo(lang, "screen", 3, "Rules");
	}

	/// <summary>
	/// 対戦モード説明
	/// </summary>
	public static WebSlideShowInfo CreateBattleModeTutorialInfo(NmLang lang)
	{
		return new WebSlideShowInfo(lang, "battlemode", 3, "Rules");
	}

	/// <summary>
	/// 対戦後のチュートリアル
	/// </summary>
	public static WebSlideShowInfo CreateAfterBattleTutorialInfo(NmLang lang)
	{
		return new WebSlideShowInfo(lang, "afterbattle", 3, "MainMenu");
	}
}
