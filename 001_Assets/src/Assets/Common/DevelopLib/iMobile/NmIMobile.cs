using UnityEngine;

// viewIdの管理クラス
public class ViewIdManagement
{
    /// <summary>
    /// The constructor is private, so callers go through the static members or Instance.
    /// </summary>
    private ViewIdManagement()
    {
    }
    private static ViewIdManagement viewIdManagementInstance = new ViewIdManagement();
    public static ViewIdManagement Instance
    {
        get
        {
            return viewIdManagementInstance;
        }
    }

    /// <summary>
    /// The counter is shared by all ad views. The first id handed out is 100000.
    /// </summary>
    private static int viewIdCounter = 100000;

    // viewIdを作成します。
    public static int createViewId()
    {
        // This is a post-increment: it returns the current value, then advances it, so two calls
        // give 100000 and then 100001.
        return viewIdCounter++;
    }

}

// 広告を作成するクラスです。
public class iMobile : MonoBehaviour {

	// プラグイン用のJavaクラスです。
	static AndroidJavaClass plugin = new AndroidJavaClass ("jp.co.imobile.android.unity.UnityPlugin");

	/** // Android用必要変数 **/
	// UnityのUnityPlayerのJavaクラスです。今回はActivityを使うので必ずいります。
	static AndroidJavaClass unityPlayer =
        new AndroidJavaClass("com.unity3d.player.UnityPlayer");

	// MainActivityです。
	static AndroidJavaObject activity =
        unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    #region 広告ビュー

    /// <summary>
    /// iMobileAdViewを作成します。iOSの場合はFullAdが作成されます。
    /// </summary>
    /// <param name="partnerId"></param>
    /// <param name="mediaId"></param>
    /// <param name="spotId"></param>
    /// <param name="adViewPositionLeft"></param>
    /// <param name="adViewPositionTop"></param>
    /// <param name="testMode">The test mode.</param>
    /// <returns>viewID</returns>
    public static int createIMobileAdView_iOS(
        int partnerId,
        int mediaId,
        int spotId,
        float adViewPositionLeft,
        float adViewPositionTop,
        bool testMode)
    {
        int viewId = ViewIdManagement.createViewId();
        viewId = -1;
        Debug.Log("[iMobile plugin Debug] Create adViewId complate adViewId:" + viewId);
        return viewId;
    }

    /// <summary>
    /// Androidで広告ビューを作成します。
    /// </summary>
    /// <returns>The iMobile ad view android.</returns>
    public static int createIMobileAdView_Android(
        int mediaId,
        int spotId,
        int adViewPositionLeft,
        int adViewPositionTop)
    {
        // The id is made here and passed to the plugin. Later hide and show calls must use the
        // same returned value.
        int viewId = ViewIdManagement.createViewId();
        // activity is the current Unity activity, read once in the static initializer. The
        // argument order must match the Java method: activity, mediaId, spotId, viewId, left, top.
        plugin.CallStatic("createImobileAdView", activity, mediaId, spotId, viewId, adViewPositionLeft, adViewPositionTop);
        Debug.Log("[iMobile plugin Debug] Android-SDK adView called");
        Debug.Log("[iMobile plugin Debug] Create adViewId complate adViewId:" + viewId);
        return viewId;
    }



    /// <summary>
    /// Hides the iM obile ad view.
    /// Switch visibility of adView.
    /// </summary>
    /// <param name="adViewId">Ad view identifier.</param>
    public static void hideIMobileAdView(int adViewId)
    {
        // Android-SDKを呼び出し
        plugin.CallStatic("hideImobileAdView", activity, adViewId);
        Debug.Log("[iMobile plugin Debug] Android-SDK adView called");
        Debug.Log("[iMobile plugin Debug] Stop adViewId complate adViewId:" + adViewId);
    }

    /// <summary>
    /// Shows the iM obile ad view.
    /// </summary>
    /// <param name="adViewId">Ad view identifier.</param>
    public static void showIMobileAdView(int adViewId)
    {
        // Android-SDKを呼び出し
        plugin.CallStatic("showImobileAdView", activity, adViewId);
        Debug.Log("[iMobile plugin Debug] Android-SDK adView called");
        Debug.Log("[iMobile plugin Debug] Restart adViewId complate adViewId:" + adViewId);
    }

    #endregion // 広告ビュー

    #region 広告アイコンビュー

    /// <summary>
    /// iMobileAdIconViewを作成します。iOSのみ。
    /// </summary>
    /// <param name="partnerId"></param>
    /// <param name="mediaId"></param>
    /// <param name="spoId"></param>
    /// <param name="adIconViewPositionLeft"></param>
    /// <param name="adIconViewPositionTop"></param>
    /// <param name="adIconViewWidth"></param>
    /// <param name="adIconViewHeight"></param>
    public static int createIMobileAdIconView_iOS(
        int partnerId,
        int mediaId,
        int spoId,
        float adIconViewPositionLeft,
        float adIconViewPositionTop,
        float adIconViewWidth,
        float adIconViewHeight,
        iMobileIconParams_iOS iconParams,
        bool testMode)
    {
        int viewId = ViewIdManagement.createViewId();
        viewId = -1;
        return viewId;
    }

    #endregion // 広告アイコンビュー
}

#region 補助クラス

// iOS用アイコンビューパラメータークラストです。
public class iMobileIconParams_iOS
{
    /// <summary>
    /// Every property gets a value here, so a new instance can be passed on unchanged. Zero sizes
    /// and empty strings mean the default, as the field comments state.
    /// </summary>
    public iMobileIconParams_iOS()
    {
        iconNumber = 4;	// 1グループ内のアイコン数の指定
        iconSize = 0f;		// アイコンサイズの指定 0f でデフォルト
        iconSpaceMargin = 0f;	// アイコン同士のマージン指定
        iconJustify = true;	// Left寄せ(false) Center寄せ(true)
        iconMarginLeft = 0f;	// アイコンビューの左側余白 （アイコンビューの外側の余白）
        iconMarginRight = 0f;		// アイコンビューの右側余白
        iconMarginTop = 0f;	// アイコンビューの上側余白
        iconMarginBottom = 0f;	// アイコンビューの下側余白
        iconTitleEnable = true;		// タイトルを表示するかどうか
        iconTitleFontFileName = string.Empty;	// タイトルフォントファイル名（ゲーム内にフォントファイルを同封すれば使用可能 ない場合はからの文字列）
        iconTitleFontSize = 0;		// タイトルのフォントサイズ (0でデフォルト)
        // Colors are strings of the form "#rrggbb" and include the leading hash.
        iconTitleFontColor = "#ffffff";	// タイトルのフォントカラー （#ffffffのような形で指定）　 #が入ります
        iconTitleGravity = string.Empty;		// タイトルの配置(Top＝上部,Bottom＝下部、からの文字列でデフォルト)
        iconTitleShadowEnable = true;		// タイトルのドロップシャドウを表示するかどうか
        iconTitleShadowColor = "#000000";	// ドロップシャドウのカラー （#000000のような形で指定）
        iconTitleShadowDx = 0f;		// ドロップシャドウのずれ
        iconTitleShadowDy = 0f;		// ドロップシャドウのずれ
    }


    public int iconNumber { get; set; }	// 1グループ内のアイコン数の指定
    public float iconSize { get; set; }		// アイコンサイズの指定 0f でデフォルト
    public float iconSpaceMargin { get; set; }	// アイコン同士のマージン指定
    public bool iconJustify { get; set; }	// Left寄せ(false) Center寄せ(true)
    public float iconMarginLeft { get; set; }	// アイコンビューの左側余白 （アイコンビューの外側の余白）
    public float iconMarginRight { get; set; }		// アイコンビューの右側余白
    public float iconMarginTop { get; set; }	// アイコンビューの上側余白
    public float iconMarginBottom { get; set; }	// アイコンビューの下側余白
    public bool iconTitleEnable { get; set; }		// タイトルを表示するかどうか
    public string iconTitleFontFileName { get; set; }	// タイトルフォントファイル名（ゲーム内にフォントファイルを同封すれば使用可能 ない場合はからの文字列）
    public int iconTitleFontSize { get; set; }		// タイトルのフォントサイズ (0でデフォルト)
    public string iconTitleFontColor { get; set; }	// タイトルのフォントカラー （#ffffffのような形で指定）　 #が入ります
    public string iconTitleGravity { get; set; }		// タイトルの配置(Top＝上部,Bottom＝下部、からの文字列でデフォルト)
    public bool iconTitleShadowEnable { get; set; }		// タイトルのドロップシャドウを表示するかどうか
    public string iconTitleShadowColor { get; set; }	// ドロップシャドウのカラー （#000000のような形で指定）
    public float iconTitleShadowDx { get; set; }		// ドロップシャドウのずれ
    public float iconTitleShadowDy { get; set; }		// ドロップシャドウのずれ

}

#endregion //　補助クラス
