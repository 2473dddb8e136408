//---------------------------------
//--  言語の種類                  --
//---------------------------------

/// <summary>
/// 言語の種類
/// 同じ言語の別名は同じ値を持つ(ja = JA = Japanese = JAPANESE = dnsLangJP)。
/// 同じ値の名前のうちToString()がどれを返すかは決まっていないため、
/// リソースフォルダ名などの文字列にはToName()(ja/en/ko)を使うこと。
/// </summary>
public enum NmLang
{
	/// <summary>
	/// 日本語
	/// </summary>
	ja = 0,
	JA = 0,
	Japanese = 0,
	JAPANESE = 0,
	dnsLangJP = 0,

	/// <summary>
	/// ゴシック体:アイテム残数の数字描画に使われるフォント(BattleSelectUseItemPopup)。言語ではないので日本語のフォントを使う
	/// </summary>
	Gothic = 0,

	/// <summary>
	/// クエスト名・クエスト情報の描画に使われるフォント(QuestMenuScript)。言語ではないので日本語のフォントを使う
	/// </summary>
	MainLogo = 0,

	/// <summary>
	/// 英語
	/// </summary>
	en = 1,
	EN = 1,
	English = 1,
	ENGLISH = 1,
	dnsLangEN = 1,

	/// <summary>
	/// ランゲージビューアでID列(メッセージ番号・言語名)を描画するフォント(LanguageViewerScript)。言語ではないので英語のフォントを使う
	/// </summary>
	dnsLangID = 1,

	/// <summary>
	/// ユーザー名・数値の描画に使われる汎用フォント(opponentProfilePopup)。言語ではないので英語のフォントを使う
	/// </summary>
	General = 1,

	/// <summary>
	/// ショップの価格描画に使われるフォント(ShopScript2)。言語ではないので英語のフォントを使う
	/// </summary>
	FG = 1,

	/// <summary>
	/// 韓国語(3番目の言語。OptionMenuの言語切り替えはES、RoomScript2の位置調整表はSCHINESEと呼ぶ)
	/// </summary>
	ko = 2,
	Korean = 2,
	KOREAN = 2,
	dnsLangKO = 2,
	ES = 2,
	SCHINESE = 2,
}

/// <summary>
/// 言語の種類の名前
/// </summary>
public static class NmLangExtension
{
	/// <summary>
	/// 各値の最初の名前(ja/en/ko)を返す
	/// </summary>
	public static string ToName(this NmLang lang)
	{
		switch (lang)
		{
		case NmLang.ja:
			return "ja";
		case NmLang.en:
			return "en";
		case NmLang.ko:
			return "ko";
		default:
			return lang.ToString();
		}
	}
}
