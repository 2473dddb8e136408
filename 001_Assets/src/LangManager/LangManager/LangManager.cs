/*
 * Loads the localized wording table from a CSV resource, keeps per-language fonts and wording
 * entries in static caches, and draws entries with IMGUI as scaled text, image labels or image
 * buttons. The static constructor fills the font-size range table, picks the start language from
 * PlayerPrefs or the device language, and builds the wording dictionary, which also switches and
 * persists the current language. The public Draw and DrawText overloads fill in defaults and
 * funnel into one ten-argument Draw and one private DrawText. Text is styled with the font file
 * whose size range holds the requested point size, loaded lazily and cached. It is then scaled by
 * the ratio of the requested size to the file size. A separate path (LoadCsv, Get, SaveCsvToFile)
 * reads and writes a simpler ID-plus-languages table held in lstLanguage and lstMsg.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

//---------------------------------
//--  メッセージを扱うマネージャ  --
//---------------------------------
public static class LangManager
{
	#region field

    // Csvのパス(テスト値）
	public const string RESOURCE_PATH = "csv/LanguageCSV";

	// フォントパス
	private const string FONT_JA_12_PATH = "Font/font_jp_12";
	private const string FONT_JA_20_PATH = "Font/font_jp_20";

	/// <summary>
	/// English has a font file for every size kind, while ja and ko have only 12 and 20. LoadFont's
	/// path table and the static constructor's range table must list the same size kinds per
	/// language, because GetFontFileSizeKind returns range keys that LoadFont then looks up in the
	/// path table.
	/// </summary>
	private const string FONT_EN_12_PATH = "Font/font_size_12";
	private const string FONT_EN_14_PATH = "Font/font_size_14";
	private const string FONT_EN_20_PATH = "Font/font_size_20";
	private const string FONT_EN_21_PATH = "Font/font_size_21";
	private const string FONT_EN_22_PATH = "Font/font_size_22";
	private const string FONT_EN_26_PATH = "Font/font_size_26";
	private const string FONT_EN_34_PATH = "Font/font_size_34";
	private const string FONT_EN_36_PATH = "Font/font_size_36";
	private const string FONT_EN_50_PATH = "Font/font_size_50";

	private const string FONT_KO_12_PATH = "Font/font_ko_12";
	private const string FONT_KO_20_PATH = "Font/font_ko_20";

	/// <summary>
	/// These strings are matched against cells of the CSV header row through
	/// WordingDataContainer.GetHeaderIndex, so they must equal the header text exactly. In this
	/// class only the ID, DEL and ImageType headers are looked up directly.
	/// </summary>
	public const string NO_COL_HEADER 							= "No";						//NO.
	public const string UNIQUE_COL_HEADER 						= "ID";						//一意のキー値(ex.strWaitTitleText等)
	public const string KIND_COL_HEADER 						= "Kind";						//リソース・種類(ex.画像・文字)
	public const string LANG_SWITCH_COL_HEADER 					= "LanguageSwitch";			//フラグ:言語切り替えの有無
	
	public const string LANG_JA_COL_HEADER 						= "Lang_ja";					//日本語
	public const string LANG_EN_COL_HEADER 						= "Lang_en";					//英語
	public const string LANG_KO_COL_HEADER 						= "Lang_ko"; 					//韓国語

	public const string FONT_COLOR_COL_HEADER 					= "FontColor";					//フォント色
	public const string FONT_SIZE_COL_HEADER 					= "FontSize";					//フォントサイズ
	public const string ALIGNMENT_COL_HEADER 					= "Alignment";					//アンカー位置

	public const string NORMAL_IMAGE_COL_HEADER 				= "NormalImagePath";			//ノーマル画像のパス
	public const string PUSH_IMAGE_COL_HEADER 					= "PushImagePath";				//プッシュ画像のパス

	public const string TEXTURE_WIDTH_JA_HEADER 				= "TextureWidth_ja";			//画像横幅(日本語)
	public const string TEXTURE_HEIGHT_JA_HEADER 				= "TextureHeight_ja";			//画像縦幅(日本語)

	public const string TEXTURE_WIDTH_EN_HEADER 				= "TextureWidth_en";			//横幅(英語)
	public const string TEXTURE_HEIGHT_EN_HEADER 				= "TextureHeight_en";			//縦幅(英語)

	public const string TEXTURE_WIDTH_KO_HEADER 				= "TextureWidth_ko";			//横幅(韓国語)
	public const string TEXTURE_HEIGHT_KO_HEADER 				= "TextureHeight_ko";			//縦幅(韓国語)

	public const string IMAGE_TYPE_COLUMN						= "ImageType";                  //画像タイプ                                   

	//DEL列は常設
    public const string IS_NECESSITY_COLUMN 					= "DEL";						//必要性の判断

    /// <summary>
    /// Cache of loaded fonts, keyed by language and then size kind. LoadFont fills it lazily, one
    /// entry per requested pair, and ReleaseFont swaps in a new empty dictionary.
    /// </summary>
    private static Dictionary<NmLang, Dictionary<FontFileSizeKind, Font>> _dicNumer0nFont = new Dictionary<NmLang, Dictionary<FontFileSizeKind, Font>>();			//フォントの辞書

    /// <summary>
    /// Wording entries keyed by LangMsg. CreateWordingDataFromResource replaces the whole
    /// dictionary, and every lookup by LangMsg below indexes it directly, so an ID absent from the
    /// CSV throws KeyNotFoundException (except in the debug-build check in the main Draw).
    /// </summary>
    private static Dictionary<LangMsg, WordingDataContainer> dicLanguageData = new Dictionary<LangMsg, WordingDataContainer>();

	/// <summary>
	/// Inclusive point-size ranges per language and size kind, filled once in the static
	/// constructor and read by GetFontFileSizeKind.
	/// </summary>
	private static Dictionary<NmLang, Dictionary<FontFileSizeKind, FontSizeRange>> _dicFontSizeRange 	= new Dictionary<NmLang, Dictionary<FontFileSizeKind, FontSizeRange>>();

    /// <summary>
    /// Both lists stay null until LoadCsv runs; Get(string, LangMsg) and GetLanguages read them.
    /// </summary>
    private static List<string> lstLanguage;
    private static List<CsvRecord> lstMsg;

	/// <summary>
	/// PlayerPrefs key under which the chosen language is stored and from which
	/// GetInitializeLanguage reads it at start-up.
	/// </summary>
	public const string PLAYER_PREFS_LANG_KEY = "Language";

	#endregion

    #region enum, class, delegate

    //fontのサイズに準じてフォントのファイルのサイズを規定
    public enum FontFileSizeKind
    {
        /// <summary>
        /// Each value equals its point size, so casting a kind to int gives the base size that
        /// GetDrawMagnification divides by; SIZE_26 cast gives 26.
        /// </summary>
        SIZE_12	= 12,
        SIZE_14	= 14,
        SIZE_20	= 20,
        SIZE_21	= 21,
        SIZE_22	= 22,
        SIZE_26	= 26,
        SIZE_34	= 34,
        SIZE_36	= 36,
        SIZE_50	= 50,
        /// <summary>
        /// These names are aliases that share a value with an existing member, so Size20 and
        /// SIZE_20 are the same dictionary key.
        /// </summary>
        Size20	= SIZE_20,
        medium1	= SIZE_26,
        ShopProductNameSize = SIZE_26	//ショップの価格(ShopScript2)
    }

    /// <summary>
    /// Used by SetFont to map each language to its font-loading method.
    /// </summary>
    private delegate void GeneralDelegate();                                           //汎用的なDelegate

    /// <summary>
    /// Signature shared by the nine anchor methods that GetImageDrawRect picks by TextAnchor.
    /// </summary>
    private delegate Rect RectCreateDelegate(float fltLeft, float fltTop, float fltWidth, float fltHeight);

    // テクスチャの種類
    public enum TextureKind
    {
        Normal,            //通常のテクスチャ
        Active             //押下時のテクスチャ
    }

    // 文字描画の種類
    public enum ImageDrawType
    {
        /// <summary>
        /// Chooses whether an image entry is drawn with GUI.Label or GUI.Button in the main Draw;
        /// only Button yields a click result.
        /// </summary>
        Label,             //文字をラベルとして描画
        Button,            //文字をボタンとして描画
        /// <summary>
        /// Alias of Label with the same value, so it selects the label branch.
        /// </summary>
        Normal = Label     //文字をラベルとして描画(部屋一覧での呼び名)
    }

    //FontSizeKindを決める範囲を保持するクラス
    public class FontSizeRange
    {
        //field
        private int _intMinSize;            //FontSizeの最小値
        private int _intMaxSize;            //FontSizeの最大値

        //property
        public int intMinSize{get{return this._intMinSize;}}            //FontSizeの最小値
        public int intMaxSize { get { return this._intMaxSize; } }      //FontSizeの最大値

        //method

        //Constructor
        public FontSizeRange(int intMinSize, int intMaxSize)
        {
            this._intMinSize = intMinSize;
            this._intMaxSize = intMaxSize;
        }

        //FontSizeの規定範囲内か
        public bool IsInRange(int intFontSize)
        {
            // Both bounds are inclusive: for the range (12, 19), sizes 12 and 19 return true,
            // while 11 and 20 return false.
            bool flag = false;

            if(this.intMinSize <= intFontSize && intFontSize <= this.intMaxSize)
            {
                flag = true;
            }

            return flag;
        }
    }

    #endregion

    #region property

    /// <summary>
    /// Returns the live cache instance; after ReleaseFont replaces it, a reference taken earlier
    /// still points at the old dictionary.
    /// </summary>
    public static Dictionary<NmLang, Dictionary<FontFileSizeKind, Font>> dicNumer0nFont
    {
        get
        {
            return _dicNumer0nFont;
        }
    }

    /// <summary>
    /// Exposes the range table built in the static constructor; callers can read it but share the
    /// same instance.
    /// </summary>
    public static Dictionary<NmLang, Dictionary<FontFileSizeKind, FontSizeRange>> dicFontSizeRange
    {
        get
        {
            return _dicFontSizeRange;
        }
    }

    #endregion

    #region static constructor

    /// <summary>
    /// All static field initializers, including currentLanguageType, run before this body, so the
    /// caches exist when it starts. Range tables must be filled first, because
    /// CreateWordingDataFromResource, called at the end, may need GetFontFileSizeKind.
    /// </summary>
    static LangManager()
    {
        ////■言語で変わるもの(FontSizeの判断に必要)
        //フォントのFontSizeの範囲

        //日本語
        var dicFontSizeRangeJA = new Dictionary<FontFileSizeKind, FontSizeRange>();

        // The upper bound 999 makes SIZE_20 cover every size from 20 up. Sizes below 12 match no
        // range and fall to GetFontFileSizeKind's SIZE_20 default.
        dicFontSizeRangeJA.Add(FontFileSizeKind.SIZE_12, new FontSizeRange(12, 19));
        dicFontSizeRangeJA.Add(FontFileSizeKind.SIZE_20, new FontSizeRange(20, 999));

        LangManager._dicFontSizeRange.Add(NmLang.ja, dicFontSizeRangeJA);

        //英語
        var dicFontSizeRangeEN = new Dictionary<FontFileSizeKind, FontSizeRange>();

        // The ranges are contiguous from 12 upward and do not overlap, so each size maps to
        // exactly one kind: 24 falls in (22, 25) and maps to SIZE_22.
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_12, new FontSizeRange(12, 13));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_14, new FontSizeRange(14, 19));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_20, new FontSizeRange(20, 20));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_21, new FontSizeRange(21, 21));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_22, new FontSizeRange(22, 25));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_26, new FontSizeRange(26, 33));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_34, new FontSizeRange(34, 35));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_36, new FontSizeRange(36, 49));
        dicFontSizeRangeEN.Add(FontFileSizeKind.SIZE_50, new FontSizeRange(50, 999));

        LangManager._dicFontSizeRange.Add(NmLang.en, dicFontSizeRangeEN);

        //韓国語
        var dicFontSizeRangeKO = new Dictionary<FontFileSizeKind, FontSizeRange>();

        dicFontSizeRangeKO.Add(FontFileSizeKind.SIZE_12, new FontSizeRange(12, 19));
        dicFontSizeRangeKO.Add(FontFileSizeKind.SIZE_20, new FontSizeRange(20, 999));

        LangManager._dicFontSizeRange.Add(NmLang.ko, dicFontSizeRangeKO);


        // The language must be known before the wording table is built, because
        // CreateWordingDataFromResource begins by making it the current language.
        NmLang languageType = GetInitializeLanguage();
        CreateWordingDataFromResource(languageType);
    }

    /// <summary>
    /// A language saved in PlayerPrefs takes priority, and the device language is used only when
    /// none is saved. A saved string that is not an NmLang member name makes Enum.Parse throw an
    /// ArgumentException.
    /// </summary>
    private static NmLang GetInitializeLanguage()
    {
        NmLang languageType = NmLang.ja;

        //PlayerPredsから過去にPlayerが指定した言語の取得
        string strPlayerPrefsLang = PlayerPrefs.GetString(PLAYER_PREFS_LANG_KEY, string.Empty);

        //過去の言語指定の記録があるとき
        if (!string.IsNullOrEmpty(strPlayerPrefsLang))
        {
            //PlayerPrefsに記録が有った場合はPlayerが選んだ言語を採用する
            languageType = (NmLang)System.Enum.Parse(typeof(NmLang), strPlayerPrefsLang);
        }
        //記録が無いとき
        else
        {
            //端末の言語を調べる
            SystemLanguage systemLanguage = Application.systemLanguage;

            //端末の言語設定を採用
            switch (systemLanguage)
            {
                // A device language other than Japanese, English or Korean matches no case, so
                // languageType keeps its ja default and that default is then saved.
                case SystemLanguage.Japanese:

                    languageType = NmLang.ja;
                    break;

                case SystemLanguage.English:

                    languageType = NmLang.en;
                    break;

                case SystemLanguage.Korean:

                    languageType = NmLang.ko;
                    break;
            }

            //次回の起動時の為に記録しておく
            SetTerminalLanguage(languageType);
        }

        // When the device language was used, it was already written to PlayerPrefs above, so later
        // starts take the saved-value branch.
        return languageType;
    }

    #endregion

	#region method

	/// <summary>
	/// Fills lstLanguage and lstMsg from the same CSV resource the wording dictionary uses; this
	/// must run before Get(string, LangMsg) or GetLanguages.
	/// </summary>
	public static void LoadCsv()
	{
        //CSVの読み込み
        LoadCsvFromResource(RESOURCE_PATH, out LangManager.lstLanguage, out LangManager.lstMsg);
	}

	//メッセージの取得
	public static string Get(LangMsg langMsg)
	{
        return String.Empty;
	}

	public static string Get(string strLanguage, LangMsg langMsg)
	{
        // The record is matched on the enum member's name, so a row whose ID cell equals that name
        // is needed. strLanguage must be one of the header names stored in lstLanguage.
        CsvRecord msg = lstMsg.Find((ele) => { return string.Equals(ele.Name, langMsg.ToString()); });
        return msg[strLanguage];
	}

	#region ・言語関連

	//言語の一覧取得
	public static string[] GetLanguages()
	{
        // Returns a new array holding the header names after column 0, in column order.
        return lstLanguage.ToArray();
	}

    /// <summary>
    /// Fonts and cached textures are released before the language changes. The current language is
    /// then set, and only after that is it persisted, since SetTerminalLanguage() reads
    /// GetCurrentLanguage and would otherwise store the old value.
    /// </summary>
    public static void SetCurrentLanguage(NmLang languageType)
    {
        //言語の変更の際はすべてのリソースをリリース(複数言語を同時にフォントで読み込むのは知った限り不可能)
        ReleaseAll();

        //選択中の言語を変更
        currentLanguageType = languageType;

        //選択した言語を記録
        SetTerminalLanguage();
    }

    //ターミナルでの言語設定の変更
    public static void SetTerminalLanguage(NmLang languageType)
    {
        //端末側に言語の設定を記録
        PlayerPrefs.SetString(PLAYER_PREFS_LANG_KEY, languageType.ToName());
    }

    //現在選択中の言語を記録
    public static void SetTerminalLanguage()
    {
        //端末側に言語の設定を記録
        PlayerPrefs.SetString(PLAYER_PREFS_LANG_KEY, GetCurrentLanguage().ToName());
    }

	#endregion
	
	#region ・フォント関連

    //フォントの読み込み
    private static void LoadFont(NmLang languageType, FontFileSizeKind fontFileSize)
    {
        // The path table is rebuilt on every call. A font is loaded only when its language and
        // size pair is missing from the cache, so repeat calls cost a lookup. A size kind that has
        // no path for the language throws KeyNotFoundException, for example SIZE_14 with ja.
        var dicFontPath = new Dictionary<NmLang, Dictionary<FontFileSizeKind, string>>();

        //日本語のフォント
        var dicFontPathJA = new Dictionary<FontFileSizeKind, string>();

        dicFontPathJA.Add(FontFileSizeKind.SIZE_12, FONT_JA_12_PATH);
        dicFontPathJA.Add(FontFileSizeKind.SIZE_20, FONT_JA_20_PATH);

        dicFontPath.Add(NmLang.ja, dicFontPathJA);

        //英語のフォント
        var dicFontPathEN = new Dictionary<FontFileSizeKind, string>();

        dicFontPathEN.Add(FontFileSizeKind.SIZE_12, FONT_EN_12_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_14, FONT_EN_14_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_20, FONT_EN_20_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_21, FONT_EN_21_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_22, FONT_EN_22_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_26, FONT_EN_26_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_34, FONT_EN_34_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_36, FONT_EN_36_PATH);
        dicFontPathEN.Add(FontFileSizeKind.SIZE_50, FONT_EN_50_PATH);

        dicFontPath.Add(NmLang.en, dicFontPathEN);

        //韓国語のフォント
        var dicFontPathKR = new Dictionary<FontFileSizeKind, string>();

        dicFontPathKR.Add(FontFileSizeKind.SIZE_12, FONT_KO_12_PATH);
        dicFontPathKR.Add(FontFileSizeKind.SIZE_20, FONT_KO_20_PATH);

        dicFontPath.Add(NmLang.ko, dicFontPathKR);

        //指定した言語がディクショナリに記録されていない場合
        if (!_dicNumer0nFont.ContainsKey(languageType))
        {
            //言語のキーで新規Dicを作成
            _dicNumer0nFont.Add(languageType, new Dictionary<FontFileSizeKind, Font>());

            // Resources.Load returns null when no asset exists at the path, and the as cast yields
            // null for a non-Font asset, so a null font can end up cached for the pair.
            _dicNumer0nFont[languageType].Add(fontFileSize, Resources.Load(dicFontPath[languageType][fontFileSize]) as Font);
        }
        else if (!_dicNumer0nFont[languageType].ContainsKey(fontFileSize))
        {
            // The language already has an entry but not this size, so only the missing font is
            // added to the existing inner dictionary.
            _dicNumer0nFont[languageType].Add(fontFileSize, Resources.Load(dicFontPath[languageType][fontFileSize]) as Font);
        }
    }

    //現在選択中の言語のフォントを取得(フォントサイズの指定)
    public static Font GetFont(FontFileSizeKind fontFileSize)
    {
        // Uses the current language; the size kind must be one that this language has a font path
        // for.
        return GetFont(fontFileSize, currentLanguageType);
    }

    //特定の言語のフォントを取得(フォントサイズの指定)
    public static Font GetFont(FontFileSizeKind fontFileSize, NmLang languageType)
    {
        // Reorders the arguments to reach the private (NmLang, FontFileSizeKind) overload.
        return GetFont(languageType, fontFileSize);
    }

    //特定の言語のフォント取得(フォントサイズの数字の指定)
    private static Font GetFont(NmLang languageType, int intFontSize)
    {
        // Converts a point size to a size kind first, so any int is accepted: 16 with en gives
        // SIZE_14.
        FontFileSizeKind fontFileSize = GetFontFileSizeKind(languageType, intFontSize);

        return GetFont(languageType, fontFileSize);
    }

    //LangMsg指定の
    private static Font GetFont(LangMsg langMsgId)
    {
        // The size comes from the entry's CSV font size, converted with the current language's
        // ranges.
        FontFileSizeKind fontFileSize = GetFontFileSizeKind(langMsgId);

        return GetFont(currentLanguageType, fontFileSize);
    }

    /// <summary>
    /// Loads on demand and then returns from the cache. After a ReleaseFont, the next call reloads
    /// the font from Resources.
    /// </summary>
    private static Font GetFont(NmLang languageType, FontFileSizeKind fontFileSize)
    {
        //指定した言語がディクショナリに記録されていない場合
        if (!(dicNumer0nFont.ContainsKey(languageType)))
        {
            // Missing language or missing size both go through LoadFont, which itself checks which
            // of the two is absent.
            LoadFont(languageType, fontFileSize);
        }
        //指定した言語のフォント、サイズがない場合
        else if (!dicNumer0nFont[languageType].ContainsKey(fontFileSize))
        {
            LoadFont(languageType, fontFileSize);
        }

        //選択言語のフォントを採用
        return dicNumer0nFont[languageType][fontFileSize];
    }

    //選択中の言語のフォントの読み込み
    private static void SetFont()
    {
        // Loads every font size listed in the current language's method at once, instead of
        // waiting for the lazy loads in GetFont.
        var dicSetFont = new Dictionary<NmLang, GeneralDelegate>();

        //言語ごとのフォント読み込み処理を登録
        dicSetFont.Add(NmLang.ja, LangManager.SetFontJa);
        dicSetFont.Add(NmLang.en, LangManager.SetFontEn);
        dicSetFont.Add(NmLang.ko, LangManager.SetFontKo);

        //指定のdelegateを実行
        dicSetFont[currentLanguageType]();
    }

    //言語が日本語のときに設定するフォント
    private static void SetFontJa()
    {
        LoadFont(NmLang.ja, FontFileSizeKind.SIZE_12);
        LoadFont(NmLang.ja, FontFileSizeKind.SIZE_20);
    }

    //言語が英語のときに設定するフォント
    private static void SetFontEn()
    {
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_14);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_20);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_21);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_22);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_26);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_34);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_36);
        LoadFont(NmLang.en, FontFileSizeKind.SIZE_50);
    }

    //言語が韓国語のときに設定するフォント
    private static void SetFontKo()
    {
        LoadFont(NmLang.ko, FontFileSizeKind.SIZE_12);
        LoadFont(NmLang.ko, FontFileSizeKind.SIZE_20);
    }


    //フォントの明示的開放
    private static void ReleaseFont()
    {
        // The old dictionary is replaced rather than cleared, so the fonts only become
        // unreferenced here. Release then calls Resources.UnloadUnusedAssets to free them.
        if (_dicNumer0nFont.Count > 0)
        {
            _dicNumer0nFont = new Dictionary<NmLang, Dictionary<FontFileSizeKind, Font>>();
        }
    }

    //すべてのテクスチャを開放
    private static void ReleaseAllTexture()
    {
        //テキストメッセージの画像の開放
        foreach (LangMsg langMsgId in dicLanguageData.Keys)
        {
            // Each entry releases its own textures; the wording dictionary itself is kept.
            dicLanguageData[langMsgId].ReleaseTexture();
        }
    }

    #endregion

    #region ・リソースの開放

    //すべてのリソースを開放
    public static void UnloadAllTexture()
    {
        //テキストメッセージの画像の開放
        foreach (LangMsg langMsgId in dicLanguageData.Keys)
        {
            // Same loop as ReleaseAllTexture, followed by UnloadUnusedAssets so that the released
            // textures are freed from memory right away.
            dicLanguageData[langMsgId].ReleaseTexture();
        }

        //画像は速やかに開放すること
        Resources.UnloadUnusedAssets();
    }

	/// <summary>
	/// Drops fonts and textures and then unloads unused assets. ReleaseAll does the same except for
	/// the unload call.
	/// </summary>
	public static void Release()
	{
		ReleaseFont();
		ReleaseAllTexture();

        //画像は速やかに開放すること
		Resources.UnloadUnusedAssets();
    }

    //リソース全解放
    public static void ReleaseAll()
    {
        //処理中のリソースの開放
        ReleaseFont();
        // Called from SetCurrentLanguage, so each language switch drops cached fonts and textures
        // without forcing an asset unload.
        ReleaseAllTexture();
    }

    #endregion

	#region ・csvファイルの読み込み

    //選択中の言語
    private static NmLang currentLanguageType = NmLang.ja;
    
    //選択中の言語の取得
    public static NmLang GetCurrentLanguage()
    {
        // Holds ja until the static constructor sets the start language, and changes only through
        // SetCurrentLanguage.
        return currentLanguageType;
    }

    /// <summary>
    /// The path is relative to a Resources folder and has no file extension.
    /// </summary>
    public static void LoadCsvFromResource(string strResourcePath, out List<string> lstLanguage, out List<CsvRecord> lstMsg)
    {
		// Loaded as a TextAsset; its text is handed to the shared parser below.
		TextAsset txtAsset = Resources.Load(strResourcePath, typeof(TextAsset)) as TextAsset;

        LoadCsv(txtAsset.text, out lstLanguage, out lstMsg);
    }

    public static void LoadCsvFromFile(string strFilePath, out List<string> lstLanguage, out List<CsvRecord> lstMsg)
    {
        using (FileStream stream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
        {
            // Encoding.Unicode is UTF-16 little-endian, the same encoding SaveCsvToFile writes, so
            // a saved file reads back with this method.
            using (StreamReader reader = new StreamReader(stream, Encoding.Unicode))
            {
                LoadCsv(reader.ReadToEnd(), out lstLanguage, out lstMsg);
            }
        }
    }

    /// <summary>
    /// Column positions carry the meaning here. Header cells after column 0 become language names,
    /// and in each row the cell at languageIndex + 1 is that language's text. The ID cell, found by
    /// header name, becomes the record name. With header "ID,ja,en" and row "Title,Hello", the
    /// record Title gets ja = "Hello" and en = "" because the row has no third cell.
    /// </summary>
    private static void LoadCsv(string strCsv, out List<string> lstLanguage, out List<CsvRecord> lstMsg)
    {
        lstLanguage = new List<string>();
        lstMsg = new List<CsvRecord>();

        List<List<string>> csvList = CsvManager.CsvToArrayList(strCsv);

        // A header with only one cell yields an empty language list, and each record then holds
        // only its name.
        if (csvList.Count > 0 && csvList[0].Count > 1)
        {
            // 言語のリストを制作
            for (int headerIndex = 1; headerIndex < csvList[0].Count; headerIndex++)
            {
                lstLanguage.Add(csvList[0][headerIndex]);
            }
        }

        //ヘッダー列を記録
        WordingDataContainer.CreateHeaderList(csvList[0]);

        //キー値の列を保持しておく
        int indexUnique = WordingDataContainer.GetHeaderIndex(UNIQUE_COL_HEADER);

        // 文字列
        for (int csvRecordIndex = 1; csvRecordIndex < csvList.Count; csvRecordIndex++)
        {
            // Rows the CSV parser returns with no cells are skipped.
            List<string> record = csvList[csvRecordIndex];
            if (record.Count == 0)
            {
                continue;
            }
            CsvRecord msg = new CsvRecord();

            // 識別子
            msg.Name = record[indexUnique];

            // 言語ごとのメッセージを格納
            for (int languageIndex = 0; languageIndex < lstLanguage.Count; languageIndex++)
            {
                // Short rows are padded with empty strings, so every record has one entry for each
                // language.
                string strMsg = (languageIndex + 1 < record.Count) ? record[languageIndex + 1] : String.Empty;
                msg.Add(lstLanguage[languageIndex], strMsg);
            }

            lstMsg.Add(msg);
        }	
    }

    /// <summary>
    /// Writes the header "ID" followed by the language names, then one row per record in list
    /// order. Column 0 is the name and the following columns hold the values in lstLanguage order,
    /// which matches the positional reading in LoadCsv. The file is overwritten and written as
    /// UTF-16.
    /// </summary>
    public static void SaveCsvToFile(string strFilePath, List<string> lstLanguage, List<CsvRecord> lstMsg)
    {
        List<List<string>> lstCsvList = new List<List<string>>();

        //設定項目を制作
        lstCsvList.Add(new List<string>() { UNIQUE_COL_HEADER });
        foreach (string strLanguag in lstLanguage)
        {
            lstCsvList[0].Add(strLanguag);
        }

        foreach (CsvRecord csvRecord in lstMsg)
        {
            List<string> lstCsvRecord = new List<string>();
            lstCsvRecord.Add(csvRecord.Name);

            for (int intColmn = 0; intColmn < lstLanguage.Count; intColmn++)
            {
                // Each value is read by language name from the record, so every record must hold a
                // value for every name in lstLanguage.
                lstCsvRecord.Add(csvRecord[lstLanguage[intColmn]]);
            }

            lstCsvList.Add(lstCsvRecord);
        }

        // CsvManager.CreateCsv turns the nested lists into CSV text; the writer below only writes
        // that text.
        string strCsv = CsvManager.CreateCsv(lstCsvList);

        // 書出ストリームのインスタンス化
        System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilePath, false, Encoding.Unicode);
        sw.Write(strCsv);
        sw.Close();

    }

    //TXTリソースのcsv数チェック
    public static bool IsInvalid(List<string> lstCsvRecord)
    {
        //有効かの判定Flag(true:有効　false:無効)
        bool flag = false;

        //Delカラム
        int intIsNecessityIdx = WordingDataContainer.GetHeaderIndex(IS_NECESSITY_COLUMN);

        //Image type
        int intImageTypeIdx = WordingDataContainer.GetHeaderIndex(IMAGE_TYPE_COLUMN);

        //DELに情報がある場合に処理
        if (!string.IsNullOrEmpty(lstCsvRecord[intIsNecessityIdx]) || lstCsvRecord[intImageTypeIdx].ToLower() == "web")
        {
            // Returns true, meaning the row should be skipped, when its DEL cell has any text or
            // its ImageType cell reads "web" in any letter case. CreateWordingDataFromResource
            // skips every row for which this is true.
            flag = true;
        }

        return flag;
    }

    #endregion

    #region ・描画

    //水平Per指定のボタン
    public static bool DrawButtonHorPer(LangMsg langMsgId, float fltHorizontalPercent, int intTop)
    {
        // Centers the button's CSV width on a percentage of the client width. With ClientWidth
        // 800, 50 percent and texture width 200, the result is 800 × 0.5 − 100 = 300. The int cast
        // truncates any fraction.
        int intLeft = (int)(CommonFunc.ClientWidth * fltHorizontalPercent * 0.01f - LangManager.GetTextureWidth(langMsgId) / 2f);   //  水平位置

        return DrawButton(langMsgId, intLeft, intTop);
    }

    //画像をボタンとして描画
    public static bool DrawButton(LangMsg langMsgId, int intDrawX, int intDrawY)
    {
        // Draws with the button type, so the return value is the GUI.Button click result; a text
        // entry returns false.
        return LangManager.Draw(langMsgId, intDrawX, intDrawY, ImageDrawType.Button);
    }

    //文字列を描画する際に使うラベル
    //すでに描画してあるものを上書きし描画する
    public static void DrawLabel(LangMsg langMsgId, int intDrawX, int intDrawY)
    {
        // Forces label drawing, so any click result is discarded.
        LangManager.Draw(langMsgId, intDrawX, intDrawY, ImageDrawType.Label);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)てボタンタイプ
    public static bool Draw(LangMsg langMsgId, int intDrawX, int intDrawY)
    {
        // Point overloads create a zero-size rect at the given position. Images are then sized
        // from the CSV width and height (fIsJustSize), and text relies on Overflow clipping to be
        // visible outside that rect.
        return LangManager.Draw(langMsgId, intDrawX, intDrawY, false);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)てボタンタイプ
    public static bool Draw(LangMsg langMsgId, int intDrawX, int intDrawY, bool fIsScrollArea)
    {
        Rect drawRect = LangManager.CreateDrawRect(intDrawX, intDrawY);
        Matrix4x4 matrix = GUI.matrix;
        WordingDataContainer.WordingKind? drawingKind = null;
        LangManager.ImageDrawType? imageDrawType = null;

        TextClipping clipingType = TextClipping.Overflow;
        TextAnchor alignment = TextAnchor.UpperLeft;
        // Images keep their CSV size and are anchored at the point with UpperLeft, since the CSV
        // alignment is only consulted for text.
        bool fIsJustSize = true;

        // Text takes its alignment from the CSV entry, and the alignment argument below is ignored
        // for text.
        bool fIsUseCsvAlignment = true;

        return LangManager.Draw(langMsgId, drawRect, matrix, drawingKind, imageDrawType, clipingType, fIsScrollArea, alignment, fIsJustSize, fIsUseCsvAlignment);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)てボタンタイプ
    public static bool Draw(LangMsg langMsgId, int intDrawX, int intDrawY, TextAnchor alignment)
    {
        return LangManager.Draw(langMsgId, intDrawX, intDrawY, false, alignment);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)てボタンタイプ
    public static bool Draw(LangMsg langMsgId, int intDrawX, int intDrawY, bool fIsScrollArea, TextAnchor alignment)
    {
        // Same as the overload above, except that the caller's alignment replaces the CSV
        // alignment for text and also anchors images.
        Rect drawRect = LangManager.CreateDrawRect(intDrawX, intDrawY);
        Matrix4x4 matrix = GUI.matrix;
        WordingDataContainer.WordingKind? drawingKind = null;
        LangManager.ImageDrawType? imageDrawType = null;

        TextClipping clipingType = TextClipping.Overflow;
        bool fIsJustSize = true;    //画像をそれぞれの大きさでブラさずに配置するなら真

        // False makes the text branch use the alignment argument instead of the entry's
        // fontAlignment.
        bool fIsUseCsvAlignment = false;

        return LangManager.Draw(langMsgId, drawRect, matrix, drawingKind, imageDrawType, clipingType, fIsScrollArea, alignment, fIsJustSize, fIsUseCsvAlignment);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)
    private static bool Draw(LangMsg langMsgId, int intDrawX, int intDrawY, LangManager.ImageDrawType imageDrawType)
    {
        return LangManager.Draw(langMsgId, intDrawX, intDrawY, imageDrawType, false);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)
    public static bool Draw(LangMsg langMsgId, int intDrawX, int intDrawY, LangManager.ImageDrawType imageDrawType, bool fIsScrollArea)
    {
        // The caller picks label or button here, rather than letting the entry's push image path
        // decide.
        Rect drawRect = LangManager.CreateDrawRect(intDrawX, intDrawY);
        Matrix4x4 matrix = GUI.matrix;
        WordingDataContainer.WordingKind? drawingKind = null;

        TextClipping clipingType = TextClipping.Overflow;
        TextAnchor alignment = TextAnchor.UpperLeft;
        bool fIsJustSize = true; //画像をそれぞれの大きさでブラさずに配置するなら真

        // As in the other point overloads, text uses the CSV alignment and images are anchored
        // UpperLeft.
        bool fIsUseCsvAlignment = true;

        return LangManager.Draw(langMsgId, drawRect, matrix, drawingKind, imageDrawType, clipingType, fIsScrollArea, alignment, fIsJustSize, fIsUseCsvAlignment);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)てボタンタイプ
    public static bool DrawButton(LangMsg langMsgId, Rect drawRect)
    {
        // Rect overloads draw into the given rect, and images are stretched to fill it because
        // fIsJustSize is false.
        return LangManager.Draw(langMsgId, drawRect, LangManager.ImageDrawType.Button);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)てボタンタイプ
    public static void DrawLabel(LangMsg langMsgId, Rect drawRect)
    {
        LangManager.Draw(langMsgId, drawRect, LangManager.ImageDrawType.Label);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)
    public static bool Draw(LangMsg langMsgId, Rect drawRect)
    {
        return LangManager.Draw(langMsgId, drawRect, false);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)
    public static bool Draw(LangMsg langMsgId, Rect drawRect, bool fIsScrollArea)
    {
        // Lets the main Draw choose between label and button, by whether the entry has a push
        // image path.
        Matrix4x4 matrix = GUI.matrix;
        WordingDataContainer.WordingKind? drawingKind = null;
        LangManager.ImageDrawType? imageDrawType = null;

        TextClipping clipingType = TextClipping.Overflow;
        TextAnchor alignment = TextAnchor.UpperLeft;
        // Images fill drawRect instead of taking their CSV size.
        bool fIsJustSize = false;
        bool fIsUseCsvAlignment = true;

        return LangManager.Draw(langMsgId, drawRect, matrix, drawingKind, imageDrawType, clipingType, fIsScrollArea, alignment, fIsJustSize, fIsUseCsvAlignment);
    }

    //ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)
    private static bool Draw(LangMsg langMsgId, Rect drawRect, LangManager.ImageDrawType imageDrawType)
    {
        Matrix4x4 matrix = GUI.matrix;
        WordingDataContainer.WordingKind? drawingKind = null;

        TextClipping clipingType = TextClipping.Overflow;
        TextAnchor alignment = TextAnchor.UpperLeft;
        bool fIsJustSize = false;
        // The rect is always treated as outside a scroll area, so text is drawn through the
        // magnification matrix.
        bool fIsScrollArea = false;
        bool fIsUseCsvAlignment = true;

        return LangManager.Draw(langMsgId, drawRect, matrix, drawingKind, imageDrawType, clipingType, fIsScrollArea, alignment, fIsJustSize, fIsUseCsvAlignment);
    }

	//ターミナルの言語設定でマルチランゲージ文字列を描画(見た目の画像・文言はdic_LanguageDataで指定した通り)
    public static bool Draw(LangMsg langMsgId, Rect rctDraw, Matrix4x4 matrix, WordingDataContainer.WordingKind? drawingKind, LangManager.ImageDrawType? imageDrawType, TextClipping clipingType, bool fIsScrollArea, TextAnchor alignment, bool fIsJustSize, bool fIsUseCsvAlignment)
	{
		// Returns true only when an image button is clicked in this frame; text and image labels
		// always return false. Null drawingKind and imageDrawType mean that the entry's own data
		// decides.
		bool flag = false;
		
		//辞書に存在しないキーの場合はログを表示
        if (Debug.isDebugBuild && !dicLanguageData.ContainsKey(langMsgId))
		{
            // The missing-key check runs in debug builds only; there a missing ID logs and draws
            // nothing.
            Debug.Log(string.Format("Not exist Key : {0}", langMsgId.ToString()));
			return flag;
		}
		
		//描画種別の指定が無いとき
		if (drawingKind == null)
		{
			//辞書側の記録を採用
            drawingKind = dicLanguageData[langMsgId].wordingKind;
		}
		
		//文字の場合
        if (drawingKind == WordingDataContainer.WordingKind.Text)
        {
            // When fIsUseCsvAlignment is true, the alignment argument is ignored for text and the
            // entry's fontAlignment is used.
            if (fIsUseCsvAlignment)
            {
                //文字を描画
                DrawText(langMsgId, matrix, rctDraw, clipingType, fIsScrollArea);
            }
            else
            {
                //文字を描画
                DrawText(langMsgId, matrix, rctDraw, clipingType, fIsScrollArea, alignment);
            }
		}
		//画像の場合
        else if (drawingKind == WordingDataContainer.WordingKind.Image)
        {
            //指定が無い場合・・・配置するリソースの持ち物にボタンのリソースがあればボタン、無ければラベルにしてやる
            if (imageDrawType == null)
            {
                // A push image path marks the entry as a button; without one it is drawn as a
                // plain image label.
                if (dicLanguageData[langMsgId].strPushImagePath != string.Empty)
                {
                    //描画
                    flag = DrawImageAsButton(langMsgId, rctDraw, alignment, fIsJustSize);
                }
                else
                {
                    DrawImageAsLabel(langMsgId, rctDraw, alignment, fIsJustSize);
                }
            }
            else if (imageDrawType == ImageDrawType.Button)
            {
                // The explicit Button type draws a button even when there is no push image, and
                // DrawImageAsButton then uses the normal image for both states.
                flag = DrawImageAsButton(langMsgId, rctDraw, alignment, fIsJustSize);
            }
            else
            {
                DrawImageAsLabel(langMsgId, rctDraw, alignment, fIsJustSize);
            }
        }

        // An entry kind that is neither Text nor Image draws nothing and returns false.
        return flag;
	}
	
	#region 文字列描画

	//文字列描画
    private static void DrawText(LangMsg langMsgId, Matrix4x4 matrix, Rect drawRect, TextClipping clipingType, bool fIsScrollArea)
	{
		// Fills in the alignment read from the entry's CSV data.
		DrawText(langMsgId, matrix, drawRect, clipingType, fIsScrollArea, dicLanguageData[langMsgId].fontAlignment);
	}

	//文字列描画
    private static void DrawText(LangMsg langMsgId, Matrix4x4 matrix, Rect drawRect, TextClipping clipingType, bool fIsScrollArea, TextAnchor alignment)
	{
        // Wording, style and scale all come from the entry. The wording follows the entry's
        // language-switch flag, and the scale is its CSV font size divided by the matched file
        // size.
        DrawText(GetUseWording(langMsgId), GetFontStyle(langMsgId, clipingType, alignment), GetDrawMagnification(langMsgId), matrix, drawRect, fIsScrollArea);
	}

	//Label追加
	//別箇所で使う用の独自のLabel描画処理
	public static void DrawText(LangMsg langMsgId, int intFontSize, int intDrawX, int intDrawY, TextAnchor alignment)
	{
		// Draws the entry's wording with the current language's font at a caller-given size,
		// ignoring the entry's CSV font, color and size.
		DrawText(LangManager.GetUseWording(langMsgId), LangManager.GetCurrentLanguage(), intFontSize, intDrawX, intDrawY, alignment);
	}

	//任意のテキストをターミナルの言語で描画
	public static void DrawText(string strDrawingText, int intFontSize, int intDrawX, int intDrawY)
	{
		DrawText(strDrawingText, intFontSize, intDrawX, intDrawY, false);
	}

	//任意のテキストをターミナルの言語で描画
	public static void DrawText(string strDrawingText, int intFontSize, int intDrawX, int intDrawY, bool fIsScrollArea)
	{
		// The free-text overloads default to the current language, white text, UpperLeft alignment
		// and no scroll area.
		DrawText(strDrawingText, LangManager.GetCurrentLanguage(), intFontSize, intDrawX, intDrawY, TextAnchor.UpperLeft, Color.white, fIsScrollArea);
	}

	//任意のテキストをターミナルの言語で描画
	public static void DrawText(string strDrawingText, int intFontSize, int intDrawX, int intDrawY, Color fontColor)
	{
		DrawText(strDrawingText, intFontSize, intDrawX, intDrawY, fontColor, false);
	}

	//任意のテキストをターミナルの言語で描画
	public static void DrawText(string strDrawingText, int intFontSize, int intDrawX, int intDrawY, Color fontColor, bool fIsScrollArea)
	{
		DrawText(strDrawingText, LangManager.GetCurrentLanguage(), intFontSize, intDrawX, intDrawY, TextAnchor.UpperLeft, fontColor, fIsScrollArea);
	}

	//任意のテキストをターミナルの言語で描画
	public static void DrawText(string strDrawingText, int intFontSize, int intDrawX, int intDrawY, TextAnchor alignment)
	{
		DrawText(strDrawingText, LangManager.GetCurrentLanguage(), intFontSize, intDrawX, intDrawY, alignment, Color.white, false);
	}
	
	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY)
	{
		DrawText(strDrawingText, languageType, intFontSize, intDrawX, intDrawY, TextAnchor.UpperLeft, Color.white, false);
	}
	
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY, bool fIsScrollArea)
	{
		DrawText(strDrawingText, languageType, intFontSize, intDrawX, intDrawY, TextAnchor.UpperLeft, Color.white, fIsScrollArea);
	}

	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY, TextAnchor alignment)
	{
		DrawText(strDrawingText, languageType, intFontSize, intDrawX, intDrawY, alignment, Color.white, false);
	}
	
	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY, TextAnchor alignment, bool fIsScrollArea)
	{
		DrawText(strDrawingText, languageType, intFontSize, intDrawX, intDrawY, alignment, Color.white, fIsScrollArea);
	}

	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY, Color fontColor)
	{
		DrawText(strDrawingText, languageType, intFontSize, intDrawX, intDrawY, TextAnchor.UpperLeft, fontColor, false);
	}
	
	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY, Color fontColor, bool fIsScrollArea)
	{
		DrawText(strDrawingText, languageType, intFontSize, intDrawX, intDrawY, TextAnchor.UpperLeft, fontColor, fIsScrollArea);
	}
	
	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, int intDrawX, int intDrawY, TextAnchor alignment, Color fontColor, bool fIsScrollArea)
	{
        // The point size picks the font file through the language's ranges, and the remainder is
        // made up by scaling: ja at size 24 uses the 20-point file at 1.2x.
        FontFileSizeKind fontFileSize = LangManager.GetFontFileSizeKind(languageType, intFontSize);

		// Uses the current GUI.matrix and a zero-size rect at the point, with Overflow clipping so
		// the text can show beyond that rect.
		DrawText(strDrawingText, GetFontStyle(languageType, fontFileSize, fontColor, alignment, TextClipping.Overflow), GetDrawMagnification(fontFileSize, intFontSize), GUI.matrix, CreateDrawRect(intDrawX, intDrawY), fIsScrollArea);
	}

	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, Rect drawRect)
	{
		DrawText(strDrawingText, languageType, intFontSize, drawRect, TextAnchor.UpperLeft, TextClipping.Overflow, false);
	}
	
	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, Rect drawRect, TextAnchor alignment, TextClipping clipingType)
	{
		DrawText(strDrawingText, languageType, intFontSize, drawRect, alignment, clipingType, false);
	}
	
	//指定の言語でテキストを描画
	public static void DrawText(string strDrawingText, NmLang languageType, int intFontSize, Rect drawRect, TextAnchor alignment, TextClipping clipingType, bool fIsScrollArea)
	{
        FontFileSizeKind fontFileSize = LangManager.GetFontFileSizeKind(languageType, intFontSize);

		// Same as the point version, but clipping and rect come from the caller and the color is
		// always white.
		DrawText(strDrawingText, GetFontStyle(languageType, fontFileSize, Color.white, alignment, clipingType), GetDrawMagnification(fontFileSize, intFontSize), GUI.matrix, drawRect, fIsScrollArea);
	}

	//文字列描画
    private static void DrawText(string strDrawingText, GUIStyle drawingStyle, float fltMagnification, Matrix4x4 matrix, Rect drawRect, bool fIsScrollArea)
	{
		//退避しておく
        Matrix4x4 matrixSave = matrix;
		
		//共通処理
        GUI.matrix = matrix;
		
		//文字をその場に描画したい(※ここは変更しない事※)
		if (!fIsScrollArea)
		{
			//フォント拡大・縮小のための行列を計算
			Matrix4x4 matrixMagnification = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(fltMagnification, fltMagnification, 1));
			
			//拡大してから戻す
			GUI.matrix = matrix * matrixMagnification;                                                          //拡大マジック
			// Because GUI.matrix is scaled by the magnification, the rect is divided by it so it
			// lands at its intended screen position. With x = 120 and magnification 1.2, x becomes
			// 100 and the matrix maps it back to 120.
			drawRect.x /= fltMagnification;                                                                     //
			drawRect.y /= fltMagnification;                                                                     //
			drawRect.width /= fltMagnification;                                                                 //
			drawRect.height /= fltMagnification;                                                                //
		}
		
        //ラベルとして表示(ただし変更したマトリックスは戻す)
        GUI.Label(drawRect, strDrawingText, drawingStyle);
        // The matrix saved before scaling is restored, so later GUI calls see the matrix that was
        // passed in, not the scaled one.
        GUI.matrix = matrixSave;
	}

	#endregion
	
	#region 画像描画

	//画像の描画をラベルとして行う
    private static void DrawImageAsLabel(LangMsg langMsgId, Rect rctDraw, TextAnchor alignment, bool fIsJustSize)
    {
        //画像の横幅と高さを決めて、リソースのPath等を採用できる状態に。
		WordingDataContainer wordingData = dicLanguageData[langMsgId];
		
		//ノーマルな状態
		GUIStyle normalStyle = new GUIStyle();
		// The texture is fetched for the current language; when none is found, nothing is drawn.
		normalStyle.normal.background = wordingData.GetNormalTexture(currentLanguageType);
		
		//ノーマルな画像が見つからなければ何もしない
		if (normalStyle.normal.background == null)
		{
			return;
		}
        
        //画像を透過無しで等倍のまま配置したいのなら
        if(fIsJustSize)
        {
            // With fIsJustSize, the rect is rebuilt from the entry's intTextureWidth and
            // intTextureHeight, anchored at the rect's x and y by alignment; its own width and
            // height are discarded.
            rctDraw = GetImageDrawRect(alignment, rctDraw.x, rctDraw.y, wordingData.intTextureWidth, wordingData.intTextureHeight);
        }
        
        //ラベル表示
        GUI.Label(rctDraw, string.Empty, normalStyle);
    }

	//画像描画をボタンとして行う
    private static bool DrawImageAsButton (LangMsg langMsgId, Rect rctDraw, TextAnchor alignment, bool fIsJustSize)
    {
        //画像の横幅と高さを決めて、リソースのPath等を採用できる状態に。
		WordingDataContainer wordingData = dicLanguageData[langMsgId];
		
		//ノーマルな状態・表示中、もしくは未クリック状態・僕で言うタッチダウンみたいな状態
		GUIStyle buttonStyle = new GUIStyle();
		
		// The button path reads its size per language through GetTextureWidth and
		// GetTextureHeight, while the label path reads intTextureWidth and intTextureHeight.
		buttonStyle.normal.background = wordingData.GetNormalTexture(currentLanguageType);			//ノーマルな端に留まっている状態
		buttonStyle.active.background = wordingData.GetPushTexture(currentLanguageType);			//ドラッグで選んでる様な・僕で言うタッチムーブみたいな状態
		
		//PushTextureのパスは任意としようか
		if (buttonStyle.active.background == null)
		{
			// A missing push texture falls back to the normal one, so the button shows no change
			// when pressed.
			buttonStyle.active.background = buttonStyle.normal.background;
		}
		
		//NormalTextureのパスが設定されていない場合は無効
		if (buttonStyle.normal.background == null && buttonStyle.active.background == null)
		{
			// Only when both textures are missing is nothing drawn and false returned.
			return false;
		}

        //画像を透過無しで等倍のまま配置したいのなら
        if(fIsJustSize)
        {
            // The anchor rules are the same as in DrawImageAsLabel: the rect's x and y are the
            // anchor point and the width and height come from the CSV.
            rctDraw = GetImageDrawRect(alignment, rctDraw.x, rctDraw.y, wordingData.GetTextureWidth(currentLanguageType), wordingData.GetTextureHeight(currentLanguageType));
        }

        //ボタン表示
        return GUI.Button(rctDraw, string.Empty, buttonStyle);
    }


    private static Rect GetImageDrawRect(TextAnchor alignment, float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        // All nine TextAnchor values are registered, so any alignment finds its method; the table
        // is rebuilt on every call.
        var dicRect = new Dictionary<TextAnchor, RectCreateDelegate>();

        dicRect.Add(TextAnchor.UpperLeft, GetUpperLeft);
        dicRect.Add(TextAnchor.UpperCenter, GetUpperCenter);
        dicRect.Add(TextAnchor.UpperRight, GetUpperRight);

        dicRect.Add(TextAnchor.MiddleLeft, GetMiddleLeft);
        dicRect.Add(TextAnchor.MiddleCenter, GetMiddleCenter);
        dicRect.Add(TextAnchor.MiddleRight, GetMiddleRight);

        dicRect.Add(TextAnchor.LowerLeft, GetLowerLeft);
        dicRect.Add(TextAnchor.LowerCenter, GetLowerCenter);
        dicRect.Add(TextAnchor.LowerRight, GetLowerRight);

        // The given left and top are treated as the anchor point. MiddleCenter with point (400,
        // 300) and size 200 × 100 gives the rect (300, 250, 200, 100).
        return dicRect[alignment](fltLeft, fltTop, fltWidth, fltHeight);
    }

    #region メソッドグループGetImageDrawRect対応

    /// <summary>
    /// The point is the top-left corner, so only the size is set.
    /// </summary>
    private static Rect GetUpperLeft(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    /// <summary>
    /// Shifts left by half the width so that the point sits at the middle of the top edge.
    /// </summary>
    private static Rect GetUpperCenter(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.x -= fltWidth / 2;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    private static Rect GetUpperRight(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.x -= fltWidth;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    private static Rect GetMiddleLeft(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.y -= fltHeight / 2;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    /// <summary>
    /// Shifts by half the width and half the height so that the point is the center.
    /// </summary>
    private static Rect GetMiddleCenter(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.x -= fltWidth / 2;
        rctDraw.y -= fltHeight / 2;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    private static Rect GetMiddleRight(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.x -= fltWidth;
        rctDraw.y -= fltHeight / 2;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    private static Rect GetLowerLeft(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.y -= fltHeight;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    private static Rect GetLowerCenter(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.x -= fltWidth / 2;
        rctDraw.y -= fltHeight;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    /// <summary>
    /// Shifts by the full width and height so that the point is the bottom-right corner.
    /// </summary>
    private static Rect GetLowerRight(float fltLeft, float fltTop, float fltWidth, float fltHeight)
    {
        Rect rctDraw = CreateDrawRect(fltLeft, fltTop);

        rctDraw.x -= fltWidth;
        rctDraw.y -= fltHeight;
        rctDraw.width = fltWidth;
        rctDraw.height = fltHeight;

        return rctDraw;
    }

    #endregion
    
    #endregion
    
    #endregion

    #region ・検索関連
    
    #region ターミナルの言語で読み込み関連(このメソッドをよく知ってて、(´・ω・｀)な人だけ使ってください。)
    
    //日本語だけ読み込むとかの特別処置をしない限りは使わないこと
    public static void CreateWordingDataFromResource(NmLang languageType)
    {
		//フォント読み込み
        LangManager.SetCurrentLanguage(languageType);
		
        // Switches to the given language, which releases fonts and textures held by the old
        // entries, and then builds a new wording dictionary from the CSV resource. Rows are
        // skipped when they are empty, when the header has no ID column, or when IsInvalid is
        // true. An ID that is not a LangMsg name makes Enum.Parse throw, and a repeated ID makes
        // Dictionary.Add throw.
        string strAssetFile = RESOURCE_PATH;
        TextAsset txtAsset = Resources.Load(strAssetFile, typeof(TextAsset)) as TextAsset;

        //TXTファイルの読み込み
        string strCsv = txtAsset.text;
		
        //TXT完全読み込みしてから分解したほうが簡単だろ、な。(´・ω・｀)
        List<List<string>> lines = CsvManager.CsvToArrayList(strCsv);

        //ヘッダー列を記録
        WordingDataContainer.CreateHeaderList(lines[0]);

        //キー値の列を保持しておく
        int indexUnique = WordingDataContainer.GetHeaderIndex(UNIQUE_COL_HEADER);

        //テキストを辞書化
        LangManager.dicLanguageData = new Dictionary<LangMsg, WordingDataContainer>();
		
        //ヘッダー列は除く
        for (int index = 1; index < lines.Count; index++)
        {
            //1行のレコード読み込みをするタイミングで記録されたリソースの辞書化
		    List<string> tmp = lines[index];

            //Recordが空、または無効だった際には処理をスキップ
            if (tmp.Count == 0 || indexUnique == -1 || LangManager.IsInvalid(tmp))
            {
                // Skipped rows never enter the dictionary, so drawing their IDs later fails the
                // lookup.
                continue;
            }

			//1行のデータ記録のインスタンスを生成
            WordingDataContainer wordingData = new WordingDataContainer();

			//構造体に情報をセット
            wordingData.SetInfo(lines[index]);

		    //辞書に記録(dic名、IDを指定すれば色々楽できるがなぁ〜)
		    LangManager.dicLanguageData.Add((LangMsg)System.Enum.Parse(typeof(LangMsg), lines[index][indexUnique]), wordingData);			
        }
    }

	#endregion

    //現在使用中の言語でフォントを書き出し
    public static LangManager.FontFileSizeKind GetFontFileSizeKind(LangMsg langMsgId)
    {
        // Uses the entry's CSV font size with the current language's ranges, even for entries
        // whose language switch is off.
        return GetFontFileSizeKind(currentLanguageType, dicLanguageData[langMsgId].fontSize);
    }

    //指定の言語でフォントを書き出し
    private static LangManager.FontFileSizeKind GetFontFileSizeKind(NmLang languageType, int intFontSize)
    {
        // SIZE_20 is returned when no range holds the size, for example 10 or any negative value;
        // every language has a SIZE_20 font path.
        FontFileSizeKind fontFileSize = FontFileSizeKind.SIZE_20;

        // Ranges do not overlap within a language, so the first match is the only match and the
        // order of key enumeration does not change the result.
        foreach (FontFileSizeKind sizeKind in _dicFontSizeRange[languageType].Keys)
        {
            if (_dicFontSizeRange[languageType][sizeKind].IsInRange(intFontSize))
            {
                fontFileSize = sizeKind;
                break;
            }
        }

        return fontFileSize;
    }

	//倍率取得
	public static float GetDrawMagnification(LangMsg langMsgId)
	{
        // The scale for an entry is its CSV font size over the base size of the file chosen for
        // the current language.
        FontFileSizeKind fontFileSize = GetFontFileSizeKind(langMsgId);

		return GetDrawMagnification(fontFileSize, dicLanguageData[langMsgId].fontSize);
	}

	//倍率取得
	private static float GetDrawMagnification(LangManager.FontFileSizeKind fontFileSize, int intFontSize)
	{		
        int intSizeCouont = (int)fontFileSize;

		// Float division gives the scale factor: size 30 with the SIZE_26 file gives 30 / 26 ≈
		// 1.154, and size 10 falling back to SIZE_20 gives 0.5.
		return (float)intFontSize / (float)intSizeCouont;
	}

    //言語、描画物を指定してのフォントスタイル取得
    private static GUIStyle GetFontStyle(LangMsg langMsgId, TextClipping clipingType)
    {
        // Passes on the entry's CSV alignment.
        return GetFontStyle(langMsgId, clipingType, dicLanguageData[langMsgId].fontAlignment);
    }

    //言語、描画物を指定してのフォントスタイル取得
    public static GUIStyle GetFontStyle(LangMsg langMsgId, TextClipping clipingType, TextAnchor alignment)
    {
		WordingDataContainer wording = dicLanguageData[langMsgId];

        NmLang languageType = currentLanguageType;
        
        // Entries with the language switch off are styled with the English font, even though
        // GetUseWording returns their Japanese text.
        if (!wording.fIsLanguageSwitch)
        {
            languageType = NmLang.en;
        }

        // Color comes from the entry, and the size kind comes from the current language's ranges
        // even when the English font is used.
        return GetFontStyle(languageType, LangManager.GetFontFileSizeKind(langMsgId), wording.fontColor, alignment, clipingType);
    }

    //デフォルト・言語切り替え無しの言語のフォント(表示したくない時はDelを設定してください 
    public static GUIStyle GetFontStyle(NmLang languageType, LangManager.FontFileSizeKind fontFileSize)
    {
        // Gives white text, UpperLeft alignment and Overflow clipping for the given language.
        return GetFontStyle(languageType, fontFileSize, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
    }

    //デフォルト・言語切り替え無しの言語のフォント(表示したくない時はDelを設定してください 
    public static GUIStyle GetFontStyle(LangManager.FontFileSizeKind fontFileSize)
    {
        // The same defaults as above, for the current language.
        return GetFontStyle(currentLanguageType, fontFileSize, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
    }

    //フォントスタイル取得
    public static GUIStyle GetFontStyle(NmLang languageType, LangManager.FontFileSizeKind fontFileSize, Color textColor, TextAnchor alignment, TextClipping clipingType)
    {
		// A new GUIStyle is made on every call, so changing a returned style does not affect other
		// draws.
		GUIStyle fontStyle = new GUIStyle();
	
		// This may load the font from Resources on first use for this language and size.
		fontStyle.font = GetFont(languageType, fontFileSize);
		fontStyle.normal.textColor = textColor;
		fontStyle.alignment = alignment;
		fontStyle.clipping = clipingType;
		
		return fontStyle;
    }

	private static Rect CreateDrawRect(float fltLeft, float fltTop)
	{
		// Zero width and height; callers either set the size later or rely on Overflow clipping.
		Rect drawRect = new Rect(fltLeft, fltTop, 0f, 0f);

		return drawRect;
	}

	private static Rect CreateDrawRect(int intLeft, int intTop)
	{
		// Same as the float version, for int coordinates.
		int intWidth = 0;
		int intHeight = 0;

        Rect drawRect = new Rect((float)intLeft, (float)intTop, (float)intWidth, (float)intHeight);

		return drawRect;
	}

	//画像を画面の中央に配置するための処理
	//CSVで記録した横幅、立幅を基準に描画物を中央揃えとしてRectを返す
	public static Rect GetCenter(LangMsg langMsgId)
	{
		// Centers the entry's CSV size on the whole client area.
		WordingDataContainer wording = LangManager.GetWordingData(langMsgId);
		Rect rctCenter = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight);
		
        return GetCenter(rctCenter, wording.intTextureWidth, wording.intTextureHeight);
	}

	//指定した基準箇所のRectを中央揃えにする処理
	public static Rect GetCenter(Rect rect, LangMsg langMsgId)
	{
		WordingDataContainer wording = LangManager.GetWordingData(langMsgId);

        return GetCenter(rect, wording.intTextureWidth, wording.intTextureHeight);
    }

	//引数の基準箇所のRectから、引数の横幅、高さを元に中央揃えにする処理
	public static Rect GetCenter(Rect rect, int intWidth, int intHeight)
	{
		// Integer division rounds the offset toward zero: a width of 800 and an image width of 201
		// give (599) / 2 = 299, plus rect.x.
		int intDrawX = (((int)rect.width - intWidth)/2) + (int)rect.x;
        int intDrawY = (((int)rect.height - intHeight)/2) + (int)rect.y;
        
        return new Rect((float)intDrawX, (float)intDrawY, (float)intWidth, (float)intHeight);
    }

	//指定したリソースの横幅を中央から逆算した左端の位置を返す
	public static int GetLeftCenter(LangMsg langMsgId)
	{
        // Uses the full client width as the base.
        return GetLeftCenter(langMsgId, CommonFunc.ClientWidth);
	}

	//指定したリソースの横幅を中央から逆算した左端の位置を返す
	public static int GetLeftCenter(LangMsg langMsgId, int intBaseWidth)
	{
        // Integer result: a base of 800 and a width of 300 give 250.
        return (intBaseWidth - dicLanguageData[langMsgId].intTextureWidth) / 2;
    }
	
	//画像テクスチャ取得
	public static Texture2D GetNormalTexture(LangMsg langMsgId)
	{
		// Texture for the current language; it may be null when the entry has no such image.
		return dicLanguageData[langMsgId].GetNormalTexture(LangManager.currentLanguageType);
	}

	//画像テクスチャ取得
	public static Texture2D GetPushTexture(LangMsg langMsgId)
	{
		return dicLanguageData[langMsgId].GetPushTexture(LangManager.currentLanguageType);
	}

	//画像の横幅を取得
	public static int GetTextureWidth(LangMsg langMsgId)
	{
		// Reads the entry's intTextureWidth, not the per-language width that DrawImageAsButton
		// uses.
		return dicLanguageData[langMsgId].intTextureWidth;
	}

	//画像の縦幅を取得
	public static int GetTextureHeight(LangMsg langMsgId)
	{
		return dicLanguageData[langMsgId].intTextureHeight;
	}

	//文字列か、画像かを取得
	public static WordingDataContainer.WordingKind GetWordingKind(LangMsg langMsgId)
	{
		// Asks the entry itself rather than reading its wordingKind field as Draw does.
		return dicLanguageData[langMsgId].GetWordingKind();
	}

	//GUIスタイル取得(inset利用のため)
	public static GUIStyle GetStyle(LangMsg langMsgId)
	{
		// Only the states with a non-empty path get a background, so an entry with only a normal
		// path gives a style with no active image.
		GUIStyle styleReturn = new GUIStyle();
		
		//通常時画像パスが指定されていた場合
        if (!String.IsNullOrEmpty(dicLanguageData[langMsgId].strNormalImagePath))
		{
			styleReturn.normal.background = dicLanguageData[langMsgId].GetNormalTexture(currentLanguageType);
		}
		
		//押下時画像パスが指定されていた場合
        if (!String.IsNullOrEmpty(dicLanguageData[langMsgId].strPushImagePath))
		{
			styleReturn.active.background = dicLanguageData[langMsgId].GetPushTexture(currentLanguageType);
		}
		
		return styleReturn;
	}


	//テクスチャ取得
	public static Texture2D GetTexture(string strId, LangManager.TextureKind textureType)
	{
		string strMsgId = strId;
		// The string must exactly name a LangMsg member, or Enum.Parse throws before any lookup.
		LangMsg langMsgId = (LangMsg)System.Enum.Parse(typeof(LangMsg), strMsgId);
        Texture2D tex;

        if (textureType == TextureKind.Normal)
        {
            tex = dicLanguageData[langMsgId].GetNormalTexture(currentLanguageType);
        }
        else
        {
            tex = dicLanguageData[langMsgId].GetPushTexture(currentLanguageType);
        }

        return tex;
	}

    //汎用的な文字列参照
    public static string GetWording(LangMsg langMsgId)
    {
        // Always reads the current language's text, unlike GetUseWording, which falls back to
        // Japanese when the switch is off.
        return dicLanguageData[langMsgId].dicWording[currentLanguageType];
    }

    //描画に使用される文言を返す
    public static string GetUseWording(LangMsg langMsgId)
    {
        // The text actually drawn for an entry; both branches read the entry's dicWording by
        // language.
        string strWording = string.Empty;

        //言語の切り替えをしていれば言語に合わせた文言を返す
        if (dicLanguageData[langMsgId].fIsLanguageSwitch)
        {
            // With the switch on, the text follows the current language.
            strWording = dicLanguageData[langMsgId].dicWording[currentLanguageType];
        }
        //それ以外なら日本語を返却
        else
        {
            // With the switch off, the Japanese text is shown whatever language is current.
            strWording = dicLanguageData[langMsgId].dicWording[NmLang.ja];
        }

        return strWording;

    }

    //指定したリソースを返すメソッド
    public static WordingDataContainer GetWordingData(LangMsg langMsgId)
    {
        return dicLanguageData[langMsgId];
    }

    public static NmLang GetUseLanguageType(LangMsg langMsgId)
    {
        // The result follows the same rule as GetFontStyle: English when the entry's switch is
        // off, otherwise the current language.
        NmLang languageType = NmLang.ja;

        //言語の切り替えがないのなら英語
        if (!dicLanguageData[langMsgId].fIsLanguageSwitch)
        {
            languageType = NmLang.en;
        }
        else
        {
            languageType = currentLanguageType;
        }

        return languageType;
    }

    public static string GetTokushouhouURL()
    {
        // Each of the three languages has its own string; any other NmLang value returns the empty
        // string.
        string strTokushouhouURL = string.Empty;

        switch (LangManager.GetCurrentLanguage())
        {
            // 日本語
            case NmLang.ja:

                strTokushouhouURL = "http://shop.example/tokushouhou";
                break;

            case NmLang.en:

                strTokushouhouURL = "http://shop.example/tokushouhou_en";
                break;

            case NmLang.ko:

                strTokushouhouURL = "http://shop.example/tokushouhou_ko";
                break;

        }

        // The string is chosen by the language current at the time of the call, so it changes
        // after SetCurrentLanguage.
        return strTokushouhouURL;
    }


	#endregion
	
	#endregion
}
