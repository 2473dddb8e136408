using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文字描画用のGUIStyleを作成するクラス
/// フォントはResourcesのFontフォルダから読み込む
/// </summary>
public static class FontStyleManager
{
	/// <summary>
	/// フォントのフォルダ
	/// </summary>
	private const string FONT_FOLDER = "Font/";

	/// <summary>
	/// サイズ別フォントのパス(Font/font_size_12 等。LangManagerの英語フォントと同じ)
	/// </summary>
	private const string FONT_SIZE_PATH_FORMAT = FONT_FOLDER + "font_size_{0}";

	/// <summary>
	/// 日本語フォントのパス
	/// </summary>
	private const string FONT_JAPANESE_PATH = FONT_FOLDER + "font_jp_20";

	/// <summary>
	/// 読み込み済みフォント
	/// </summary>
	private static Dictionary<string, Font> dicFont = new Dictionary<string, Font>();

	/// <summary>
	/// フォント種別からスタイルを作成する(はみ出しはそのまま描画)
	/// </summary>
	/// <param name="font">フォント種別</param>
	/// <param name="color">文字色</param>
	/// <param name="anchor">文字の配置</param>
	/// <returns>作成したスタイル</returns>
	public static GUIStyle Create(FontType font, Color color, TextAnchor anchor)
	{
		return Create(font, color, anchor, TextClipping.Overflow);
	}

	/// <summary>
	/// フォント種別からスタイルを作成する
	/// </summary>
	/// <param name="font">フォント種別</param>
	/// <param name="color">文字色</param>
	/// <param name="anchor">文字の配置</param>
	/// <param name="clipping">はみ出した文字の扱い</param>
	/// <returns>作成したスタイル</returns>
	public static GUIStyle Create(FontType font, Color color, TextAnchor anchor, TextClipping clipping)
	{
		GUIStyle style = CreateStyle(LoadFont(GetFontPath(font)), color, anchor, clipping);
		if (font == FontType.Size21Bold) {
			style.fontStyle = FontStyle.Bold;
		}
		return style;
	}

	/// <summary>
	/// フォント名(Resources/Font以下)からスタイルを作成する
	/// </summary>
	/// <param name="fontName">フォント名</param>
	/// <param name="color">文字色</param>
	/// <param name="anchor">文字の配置</param>
	/// <param name="clipping">はみ出した文字の扱い</param>
	/// <param name="size">フォントサイズ</param>
	/// <returns>作成したスタイル</returns>
	public static GUIStyle Create(string fontName, Color color, TextAnchor anchor, TextClipping clipping, int size)
	{
		GUIStyle style = CreateStyle(LoadFont(FONT_FOLDER + fontName), color, anchor, clipping);
		style.fontSize = size;
		return style;
	}

	/// <summary>
	/// スタイルを作成する
	/// </summary>
	private static GUIStyle CreateStyle(Font font, Color color, TextAnchor anchor, TextClipping clipping)
	{
		GUIStyle style = new GUIStyle();
		style.font = font;
		style.normal.textColor = color;
		style.alignment = anchor;
		style.clipping = clipping;
		return style;
	}

	/// <summary>
	/// フォント種別に対応するフォントのパス
	/// </summary>
	private static string GetFontPath(FontType font)
	{
		switch (font) {
		case FontType.Japanese:
			return FONT_JAPANESE_PATH;
		case FontType.Size21Bold:
			return string.Format(FONT_SIZE_PATH_FORMAT, (int)FontType.Font21);
		default:
			return string.Format(FONT_SIZE_PATH_FORMAT, (int)font);
		}
	}

	/// <summary>
	/// フォントを読み込む(見つからない場合はnull:GUIStyleの既定のフォントになる)
	/// </summary>
	private static Font LoadFont(string strPath)
	{
		Font font;
		if (!dicFont.TryGetValue(strPath, out font)) {
			font = Resources.Load(strPath) as Font;
			dicFont[strPath] = font;
		}
		return font;
	}
}
