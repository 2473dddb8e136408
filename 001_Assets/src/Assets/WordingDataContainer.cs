/*
 * Holds one wording entry read from a CSV row: per-language text, font size, colour, alignment,
 * image paths and per-language image sizes. CreateHeaderList stores the column names in a static
 * list shared by every instance and must run before SetInfo. SetInfo pairs each column name with a
 * private setter and feeds it the cell at that column's index. Setters turn empty cells into
 * defaults and parse the rest. Textures load lazily through Resources.Load and stay cached per
 * instance until ReleaseTexture. The size getters follow the language LangManager reports, falling
 * back to the Japanese value when a size is -1.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ワーディングのデータを保持するクラス
/// </summary>
public class WordingDataContainer {
	//====================================================
	// 定数等の宣言
	//====================================================
	/// <summary>
	/// フォントサイズの標準値
	/// </summary>
	private const string DEFAULT_FONT_SIZE = "20";

	/// <summary>
	/// 言語と画像フォルダの対応Dictionary
	/// </summary>
	private static Dictionary<NmLang, string> dicLanguageFolder;
	
	/// <summary>
	/// 画像種別
	/// </summary>
	private enum ImageType {
		/// <summary>
		/// Selects which of the two path fields SetImagePath writes.
		/// </summary>
		Normal,
		Push,
	}

	/// <summary>
	/// ワーディング種別
	/// </summary>
	public enum WordingKind {
		/// <summary>
		/// SetWordingKind parses a cell into this enum with Enum.Parse, so a cell may hold a name
		/// such as "Image" or a numeric string such as "1".
		/// </summary>
		Text  = 0,
		Image = 1,
	}

	/// <summary>
	/// 各メッセージの画像サイズを格納したDictionary
	/// </summary>
	private static Dictionary<LangMsg, ImageSize> dicImageSize;
	
	/// <summary>
	/// パラメータ設定のデリゲート
	/// </summary>
	/// <param name="strParameter"></param>
	private delegate void ParameterSettingMethod(string strParameter);

	//====================================================
	// インスタンス変数の宣言
	//====================================================
	/// <summary>
	/// ワーディングID
	/// </summary>
	private LangMsg wordingId;

	/// <summary>
	/// CSVのヘッダー
	/// </summary>
	private static List<string> lstCsvHeader = new List<string>();

	/// <summary>
	/// ワーディング種別
	/// </summary>
	private WordingKind _wordingKind;
	
	/// <summary>
	/// 言語切り替えフラグ
	/// </summary>
	private bool _fIsLanguageSwitch;
	
	/// <summary>
	/// 各NmLangのワーディング
	/// </summary>
	private Dictionary<NmLang, string> _dicWording;
	
	/// <summary>
	/// フォントサイズ
	/// </summary>
	private int _fontSize;
	
	/// <summary>
	/// フォントカラー
	/// </summary>
	private Color _fontColor;
	
	/// <summary>
	/// 文字列の整列位置
	/// </summary>
	private TextAnchor _fontAlignment;
	
	/// <summary>
	/// 通常時の画像のパス
	/// </summary>
	private string _strNormalImagePath;
	
	/// <summary>
	/// 通常時の画像
	/// </summary>
	private Texture2D _normalTexture;
	
	/// <summary>
	/// 押下時の画像のパス
	/// </summary>
	private string _strPushImagePath;
	
	/// <summary>
	/// 押下した時の画像
	/// </summary>
	private Texture2D _pushTexture; 
	
	/// <summary>
	/// ja画像の幅
	/// </summary>
	private int _intTextureWidthJa;

	/// <summary>
	/// en画像の幅
	/// </summary>
	private int _intTextureWidthEn;

	/// <summary>
	/// ko画像の幅
	/// </summary>
	private int _intTextureWidthKo;

	/// <summary>
	/// ja画像の高さ
	/// </summary>
	private int _intTextureHeightJa;

	/// <summary>
	/// en画像の高さ
	/// </summary>
	private int _intTextureHeightEn;

	/// <summary>
	/// ko画像の高さ
	/// </summary>
	private int _intTextureHeightKo;

	/// <summary>
	/// ワーディング種別
	/// </summary>
	public WordingKind wordingKind { get { return _wordingKind; } }
	
	/// <summary>
	/// 言語切り替えフラグ
	/// </summary>
	public bool fIsLanguageSwitch { get { return _fIsLanguageSwitch; } }
	
	/// <summary>
	/// 各言語のワーディング
	/// </summary>
	public Dictionary<NmLang, string> dicWording { get { return _dicWording; } }
	
	/// <summary>
	/// フォントサイズ
	/// </summary>
	public int fontSize { get { return _fontSize; } }
	
	/// <summary>
	/// フォントカラー
	/// </summary>
	public Color fontColor { get { return _fontColor; } }
	
	/// <summary>
	/// フォントの整列位置
	/// </summary>
	public TextAnchor fontAlignment { get { return _fontAlignment; } }
	
	/// <summary>
	/// 通常時の画像のパス
	/// </summary>
	public string strNormalImagePath { get { return  _strNormalImagePath; } }
	
	/// <summary>
	/// 押下時の画像のパス
	/// </summary>
	public string strPushImagePath { get { return _strPushImagePath; } }

	/// <summary>
	/// 現在の言語での画像の幅を返す
	/// </summary>
	/// <value>The width of the int texture.</value>
	public int intTextureWidth {
		// ja returns the Japanese width directly. en uses the English width unless it is -1. Every
		// other language uses the Korean width unless it is -1. In either fallback case the
		// Japanese width is returned instead. For example, with ja 300 and en left at -1, English
		// returns 300. If ja is also unset, the result is -1.
		get {
			NmLang langType = LangManager.GetCurrentLanguage ();
			int result;
			if (langType == NmLang.ja) {
				result = _intTextureWidthJa;
			} else if (langType == NmLang.en) {
				if (_intTextureWidthEn == -1) {
					result = _intTextureWidthJa;
				} else {
					result = _intTextureWidthEn;
				}
			} else {
				if (_intTextureWidthKo == -1) {
					result = _intTextureWidthJa;
				} else {
					result = _intTextureWidthKo;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// 現在の言語での画像の高さを返す
	/// </summary>
	/// <value>The height of the int texture.</value>
	public int intTextureHeight {
		// Same selection and fallback as intTextureWidth, applied to the height fields.
		get {
			NmLang langType = LangManager.GetCurrentLanguage ();
			int result;
			if (langType == NmLang.ja) {
				result = _intTextureHeightJa;
			} else if (langType == NmLang.en) {
				if (_intTextureHeightEn == -1) {
					result = _intTextureHeightJa;
				} else {
					result = _intTextureHeightEn;
				}
			} else {
				if (_intTextureHeightKo == -1) {
					result = _intTextureHeightJa;
				} else {
					result = _intTextureHeightKo;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public WordingDataContainer() {
		// Pre-filling all three languages with empty strings means reads by these keys succeed
		// even when the row has no Lang_ columns, and SetWording's debug check normally finds the
		// key.
		_dicWording = new Dictionary<NmLang, string>();
		_dicWording.Add(NmLang.ja, string.Empty);
		_dicWording.Add(NmLang.en, string.Empty);
		_dicWording.Add(NmLang.ko, string.Empty);
		
		_fontSize      = int.Parse(DEFAULT_FONT_SIZE);
		_fontColor     = Color.white;
		// This UpperCenter default only survives when the header has no Alignment column. An
		// Alignment cell that is present but empty gives UpperLeft instead, through SetAlignment.
		_fontAlignment = TextAnchor.UpperCenter;
		
		_strNormalImagePath = string.Empty;
		_strPushImagePath   = string.Empty;

		// -1 marks a size that was never given; the getters treat it as "use the Japanese value".
		_intTextureWidthJa = -1;
		_intTextureHeightJa = -1;
		_intTextureWidthEn = -1;
		_intTextureHeightEn = -1;
		_intTextureWidthKo = -1;
		_intTextureHeightKo = -1;
	}
	
	/// <summary>
	/// staticコンストラクタ
	/// </summary>
	static WordingDataContainer() {
		// These folder prefixes are placed in front of image paths when the language switch flag
		// is on.
		dicLanguageFolder = new Dictionary<NmLang, string> ();
		dicLanguageFolder.Add (NmLang.ja, "ja/");
		dicLanguageFolder.Add (NmLang.en, "en/");
		dicLanguageFolder.Add (NmLang.ko, "ko/");

		// Maps message IDs to fixed width/height pairs, for example Window to 607 wide and 638
		// high.
		dicImageSize = new Dictionary<LangMsg, ImageSize>();
		dicImageSize.Add(LangMsg.Window   , new ImageSize(607,  638));
		dicImageSize.Add(LangMsg.MidWindow, new ImageSize(607,  738));
		dicImageSize.Add(LangMsg.TallWindow,new ImageSize(607,  925));
		dicImageSize.Add(LangMsg.WideWindow,new ImageSize(607,  412));
	}
	
	/**
	 * テクスチャを解放する
	 */
	public void ReleaseTexture() {
		// This only drops the cached references, so the next GetNormalTexture or GetPushTexture
		// call loads the image again, possibly for a different language.
		_normalTexture = null;
		_pushTexture = null;
	}
	
	/// <summary>
	/// ヘッダーのリストを作る
	/// 一番始めに呼び出す必要あり
	/// </summary>
	/// <param name="csvHeaderList">CSVファイルのヘッダー</param>
	public static void CreateHeaderList(List<string> csvHeaderList) {
		// The list is replaced with a copy of the header row. Because it is static, the last call
		// applies to every instance. SetInfo iterates this list, so an empty or unset header list
		// makes SetInfo do nothing.
		lstCsvHeader = new List<string>();
		for(int index = 0; index < csvHeaderList.Count; index++) {
			WordingDataContainer.lstCsvHeader.Add(csvHeaderList[index]);
		}
	}
	
	/// <summary>
	/// ヘッダー名から、列番号を返す
	/// </summary>
	/// <param name="strHeaderName">ヘッダー名</param>
	/// <returns></returns>
	public static int GetHeaderIndex(string strHeaderName) {
		// Returns -1 for a missing name; with duplicate names, it returns the first matching
		// column.
		return WordingDataContainer.lstCsvHeader.IndexOf(strHeaderName);
	}
	
	/// <summary>
	/// ワーディング種別を設定
	/// </summary>
	/// <param name="strWordingKind"></param>
	private void SetWordingKind(string strWordingKind) {
		// An empty cell means Text. Any other value goes to Enum.Parse, which is case-sensitive
		// and throws for an unknown name.
		if (strWordingKind == string.Empty) {
			_wordingKind = WordingKind.Text;
		} else {
			_wordingKind = (WordingKind)System.Enum.Parse(typeof(WordingKind), strWordingKind);
		}
	}
	
	/// <summary>
	/// フラグの設定
	/// </summary>
	/// <param name="strIsSwitch"></param>
	private void SetLanguageSwitchFlag (string strIsSwitch) {
		// An empty cell gives false without parsing. Otherwise bool.Parse accepts "true" or
		// "false" in any letter case and throws for anything else.
		_fIsLanguageSwitch = strIsSwitch != string.Empty && bool.Parse (strIsSwitch);
	}

	/// <summary>
	/// 言語ごとの文字列を設定する
	/// </summary>
	/// <param name="wording"></param>
	private void SetWording(NmLang languageType, string wording) {
		// The log only warns. The indexer assignment below still runs, so a language that is not
		// pre-filled gets added as a new key.
		if (UnityEngine.Debug.isDebugBuild) {
			if (! _dicWording.ContainsKey (languageType)) {
				UnityEngine.Debug.Log (string.Format ("Not Exists Language : {0}", languageType));
			}
		}
		_dicWording[languageType] = wording;
	}
	
	/// <summary>
	/// 日本語の出力文字列を設定する
	/// </summary>
	/// <param name="wording"></param>
	private void SetWordingJa (string strWording) {
		SetWording(NmLang.ja, strWording);
	}
	
	/// <summary>
	/// 英語の出力文字列を設定する
	/// </summary>
	/// <param name="wording"></param>
	private void SetWordingEn (string strWording) {
		SetWording(NmLang.en, strWording);
	}
	
	/// <summary>
	/// 韓国語の出力文字列を設定する
	/// </summary>
	/// <param name="wording"></param>
	private void SetWordingKo (string strWording) {
		SetWording(NmLang.ko, strWording);
	}

	/// <summary>
	/// フォントカラーを設定する
	/// </summary>
	/// <param name="strColor"></param>
	private void SetFontColor (string strColor) {
		// The lookup lowercases the cell, so "Red" matches "red", and an empty cell becomes
		// "white". An unknown colour is logged in debug builds, and then the dictionary indexer
		// throws KeyNotFoundException.
		Dictionary<string, Color> dic = new Dictionary<string, Color>();
		dic.Add("white", Color.white);
		dic.Add("black", Color.black);
		dic.Add("red"  , Color.red  );
		dic.Add("yellow", Color.yellow);
		
		if(strColor == string.Empty) {
			strColor = "white";
		}
		
		if (UnityEngine.Debug.isDebugBuild && !dic.ContainsKey(strColor.ToLower())) {
			UnityEngine.Debug.Log(string.Format("Not exists color!! : {0}", strColor));
		}
		
		_fontColor = dic[strColor.ToLower()];
	}
	
	/// <summary>
	/// フォントサイズを設定する
	/// </summary>
	/// <param name="strFontSize"></param>
	private void SetFontSize(string strFontSize) {
		// An empty cell becomes "20". A non-numeric cell such as "abc" fails TryParse, which sets
		// the out value to 0, so the font size becomes 0 after a debug log.
		int fontSize = 0;
		if(strFontSize == string.Empty) {
			strFontSize = DEFAULT_FONT_SIZE;
		}
		
		if (!int.TryParse(strFontSize, out fontSize)) {
			if (UnityEngine.Debug.isDebugBuild) {
				UnityEngine.Debug.Log(string.Format("Not exists size : {0}", strFontSize));
			}
		}
		_fontSize = fontSize;
	}
	
	/// <summary>
	/// テキスト配置を設定する
	/// </summary>
	/// <param name="strAlignment"></param>
	private void SetAlignment (string strAlignment) {
		// An empty cell gives UpperLeft. Otherwise the cell must be a TextAnchor member name such
		// as "MiddleCenter"; an unknown name throws.
		if (strAlignment == string.Empty) {
			_fontAlignment     = TextAnchor.UpperLeft;	
		} else {
			_fontAlignment     = (TextAnchor)System.Enum.Parse(typeof(TextAnchor), strAlignment);
		}
	}
	
	/// <summary>
	/// 画像種別ごとの画像のパスを設定する
	/// </summary>
	/// <param name="strPath"></param>
	private void SetImagePath(ImageType imageType, string strPath) {
		switch(imageType) {
		case ImageType.Normal:
			_strNormalImagePath = strPath;
			break;
		case ImageType.Push:
			_strPushImagePath = strPath;
			break;
		}
	}

	/// <summary>
	/// 通常時の画像のパスを設定する
	/// </summary>
	/// <param name="strPath"></param>
	private void SetNormalImagePath(string strPath) {
		SetImagePath(ImageType.Normal, strPath);
	}
	
	/// <summary>
	/// 押下時の画像のパスを設定する
	/// </summary>
	/// <param name="strPath"></param>
	private void SetPushImagePath(string strPath) {
		SetImagePath(ImageType.Push, strPath);
	}

	/// <summary>
	/// ja画像のwidthをセットする
	/// </summary>
	/// <param name="strWidth">String width.</param>
	private void SetTextureWidthJa(string strWidth) {
		// An empty or non-numeric cell leaves the field unchanged, normally at -1, so the getters
		// keep falling back to the Japanese size. The other five size setters follow the same
		// rule.
		int tmp;
		if (int.TryParse (strWidth, out tmp)) {
			_intTextureWidthJa = tmp;
		}
	}

	/// <summary>
	/// ja画像のheightをセットする
	/// </summary>
	/// <param name="strHeight">String height.</param>
	private void SetTextureHeightJa (string strHeight) {
		int tmp;
		if (int.TryParse (strHeight, out tmp)) {
			_intTextureHeightJa = tmp;
		}
	}

	/// <summary>
	/// en画像のwidthをセットする
	/// </summary>
	/// <param name="strWidth">String width.</param>
	private void SetTextureWidthEn(string strWidth) {
		int tmp;
		if (int.TryParse (strWidth, out tmp)) {
			_intTextureWidthEn = tmp;
		}
	}

	/// <summary>
	/// en画像のheightをセットする
	/// </summary>
	/// <param name="strHeight">String height.</param>
	private void SetTextureHeightEn (string strHeight) {
		int tmp;
		if (int.TryParse (strHeight, out tmp)) {
			_intTextureHeightEn = tmp;
		}
	}
	/// <summary>
	/// ko画像のwidthをセットする
	/// </summary>
	/// <param name="strWidth">String width.</param>
	private void SetTextureWidthKo(string strWidth) {
		int tmp;
		if (int.TryParse (strWidth, out tmp)) {
			_intTextureWidthKo = tmp;
		}
	}

	/// <summary>
	/// ko画像のheightをセットする
	/// </summary>
	/// <param name="strHeight">String height.</param>
	private void SetTextureHeightKo (string strHeight) {
		int tmp;
		if (int.TryParse (strHeight, out tmp)) {
			_intTextureHeightKo = tmp;
		}
	}

	/// <summary>
	/// ラベルの情報を文字列から設定する
	/// </summary>
	/// <param name="lstCsvRecord"></param>
	public void SetInfo(List<string> lstCsvRecord) {
		// Maps each recognised column name to the setter that parses that column's cell. The table
		// is rebuilt on every call.
		Dictionary<string, ParameterSettingMethod> dicMethod = new Dictionary<string, ParameterSettingMethod>();
		dicMethod.Add("Kind"            , this.SetWordingKind);
		dicMethod.Add("LanguageSwitch"  , this.SetLanguageSwitchFlag);
		dicMethod.Add("Lang_ja"         , this.SetWordingJa);
		dicMethod.Add("Lang_en"         , this.SetWordingEn);
		dicMethod.Add("Lang_ko"         , this.SetWordingKo);
		dicMethod.Add("FontColor"       , this.SetFontColor);
		dicMethod.Add("FontSize"        , this.SetFontSize);
		dicMethod.Add("Alignment"       , this.SetAlignment);
		dicMethod.Add("NormalImagePath" , this.SetNormalImagePath);
		dicMethod.Add("PushImagePath"   , this.SetPushImagePath);
		dicMethod.Add("TextureWidth_ja" , this.SetTextureWidthJa);
		dicMethod.Add("TextureHeight_ja", this.SetTextureHeightJa);
		dicMethod.Add("TextureWidth_en", this.SetTextureWidthEn);
		dicMethod.Add("TextureHeight_en", this.SetTextureHeightEn);
		dicMethod.Add("TextureWidth_ko", this.SetTextureWidthKo);
		dicMethod.Add("TextureHeight_ko", this.SetTextureHeightKo);

		// These columns are skipped silently; any other column without a setter is logged.
		List<string> lstIgnore = new List<string>();
		lstIgnore.Add("No");
		lstIgnore.Add("ID");
		lstIgnore.Add("ImageType");
		lstIgnore.Add("DEL");
		
		// Headers are processed in column order, and each cell is taken from the record at the
		// header's IndexOf position. The record needs at least as many cells as there are headers.
		// For example, headers [No, ID, Kind, Lang_en] with record ["1", x, "Image", "hello"] skip
		// No and ID, set the kind to Image, and set the English text to "hello".
		for(int index = 0; index < WordingDataContainer.lstCsvHeader.Count; index++) {
			string strHeader = WordingDataContainer.lstCsvHeader[index];
			//無視するheaderなら、処理しない
			if(lstIgnore.Contains(strHeader)) {
				continue;
			}
			//無視するデータの場合は、メッセージを出力して次のデータへ
			if(!dicMethod.ContainsKey(strHeader)) {
				// This log is not limited to debug builds, unlike the setters' logs.
				UnityEngine.Debug.Log(string.Format("Not exists header : {0}", strHeader));
				continue;
			}

			// ステータスの設定
			dicMethod[strHeader](lstCsvRecord[WordingDataContainer.lstCsvHeader.IndexOf(strHeader)]);
		}
	}
	
	/// <summary>
	/// 通常時画像のパスを取得する
	/// </summary>
	/// <returns></returns>
	public string GetNormalTexturePath(NmLang currentLanguageType) {
		string imagePath = string.Empty;
		// With the switch flag on, the language folder is prepended; for example, "en/" plus "btn"
		// gives "en/btn". A language without a folder entry makes the dictionary indexer throw.
		if (fIsLanguageSwitch) {
			// 言語ごとにスイッチ
			imagePath = string.Format ("{0}{1}", dicLanguageFolder[currentLanguageType], _strNormalImagePath);
		} else {
			imagePath = _strNormalImagePath;
		}
		return imagePath;
	}
	
	/// <summary>
	/// 通常時画像を取得する
	/// </summary>
	/// <returns></returns>
	public Texture2D GetNormalTexture(NmLang currentLanguageType) {
		// The cache is not keyed by language. A texture loaded once is returned for any later
		// language argument until ReleaseTexture clears it. An empty path returns null without
		// loading, and a failed load leaves the field null, so the next call tries again.
		if (_normalTexture == null) {
			string imagePath = string.Empty;
			if (!string.IsNullOrEmpty (_strNormalImagePath)) {
				imagePath = GetNormalTexturePath (currentLanguageType);
				_normalTexture = Resources.Load(imagePath) as Texture2D;
			}
		}
		return _normalTexture;
	}
	
	/// <summary>
	/// 押下時画像のパスを取得する
	/// </summary>
	/// <returns></returns>
	public string GetPushTexturePath(NmLang currentLanguageType) {
		string imagePath = string.Empty;
		if (fIsLanguageSwitch) {
			// 言語ごとにスイッチ
			imagePath = string.Format ("{0}{1}", dicLanguageFolder[currentLanguageType], _strPushImagePath);
		} else {
			imagePath = _strPushImagePath;
		}
		return imagePath;
	}
	
	/// <summary>
	/// 押下時画像を取得する
	/// </summary>
	/// <returns></returns>
	public Texture2D GetPushTexture(NmLang currentLanguageType) {
		// Follows the same caching rules as GetNormalTexture, using the push image path.
		if (_pushTexture == null) {
			string imagePath = string.Empty;
			if (!string.IsNullOrEmpty (_strPushImagePath)) {
				imagePath = GetPushTexturePath (currentLanguageType);
				_pushTexture = Resources.Load (imagePath) as Texture2D;
			}
		}
		return _pushTexture;
	}
	
	/// <summary>
	/// 現在の言語の画像の幅を取得する
	/// </summary>
	/// <param name="languageType">任意の言語</param>
	/// <returns>その言語で登録されてなければ日本語の幅を返す</returns>
	public int GetTextureWidth(NmLang languageType) {
		// The argument is not used. The result follows LangManager's current language through
		// intTextureWidth.
		return this.intTextureWidth;
	}
	
	/// <summary>
	/// 現在の言語の画像の高さを取得する
	/// </summary>
	/// <param name="languageType">任意の言語</param>
	/// <returns>その言語で登録されてなければ日本語の高さを返す</returns>
	public int GetTextureHeight(NmLang languageType) {
		// The argument is not used here either. The result comes from intTextureHeight and the
		// current language.
		return this.intTextureHeight;
	}

	/// <summary>
	/// ワーディング種別を取得する
	/// </summary>
	/// <returns></returns>
	public WordingKind GetWordingKind() {
		return this.wordingKind;
	}
	
	/// <summary>
	/// 画像のサイズ
	/// </summary>
	private class ImageSize {
		
		//=================================================
		// メンバ変数
		//=================================================
		/// <summary>
		/// 横幅
		/// </summary>
		private int _intWidth;
		
		/// <summary>
		/// 高さ
		/// </summary>
		private int _intHeight;
		
		
		//=================================================
		// コンストラクタ
		//=================================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="intWidth">横幅</param>
		/// <param name="intHeight">高さ</param>
		public ImageSize(int intWidth, int intHeight) {
			// The width and height are stored once here and exposed only through read-only
			// properties.
			_intWidth  = intWidth;
			_intHeight = intHeight;
		}
		
		
		//=====================================================
		// プロパティ
		//=====================================================
		/// <summary>
		/// 横幅
		/// </summary>
		public int intWidth {
			get { return _intWidth; }
		}
		
		/**
		 * 高さ
		 */
		public int intHeight {
			get { return _intHeight; }
		}
	}
}
