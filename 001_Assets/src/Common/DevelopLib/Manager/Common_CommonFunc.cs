/*
 * Maps a fixed 640-wide virtual client space onto the real screen with centered side or top
 * margins; the client height is 960 or 1136, depending on the device's aspect. ClientHeight feeds
 * GetClientRect, and its offset and scale are reused by GetClientMatrix, ClientRectToScreenRect,
 * GetClientAreaRange and the swipe conversion in GetSwipeVolume. The screen ratio comes from the
 * Screen size and is stored in a shared static field. Language-specific banner URLs and a
 * PlayerPrefs tutorial check sit alongside.
 */
using UnityEngine;


public static class CommonFunc
{
    #region メンバ変数
    /// <summary>
    /// 画面比率
    /// </summary>
    private enum ScreenRatio
    {
        /// <summary>
        /// Chosen only when the screen height is exactly 1.5 times its width; every other shape,
        /// including 4:3 tablets, falls to Ratio_16_9.
        /// </summary>
        Ratio_3_2,
        Ratio_16_9,
    }
    
    /// <summary>
    /// チュートリアル クリアNo一覧
    /// </summary>
    public readonly static string[] IconID = new string[]
    {
        "998", "999",
        "001", "002", "003", "004", "005",
        "006", "007", "008", "009", "010",
        "011", "012", "013", "014", "015",
        "016", "017", "018", "019", "020",
        "021"
    };
    
    /// <summary>
    /// The {0} slot is filled with the current language name by the matching public property below.
    /// </summary>
    const string _OpeningBannerLabelURL  = "http://banner.example/banner/{0}/label.png";
    const string _OpeningBannerButtonURL    = "http://banner.example/banner/{0}/banner.png";
    const string _OpeningBannerDestinationURL    = "http://site.example/banner/{0}/";

    //Scrollスピードの増減値
    public const float ScrollAcceleration = 0.8f;

    /// <summary>
    /// 画面比率情報
    /// </summary>
    private static ScreenRatio? terminalscreenRatio = null;
 
    #endregion
    
    #region 808* プロパティ

    private static ScreenRatio? TerminalScreenRatio
    {
        get
        {
            // The field is filled on the first read, but the value returned comes from a fresh
            // GetScreenRatio call, which recomputes from the current Screen size and rewrites the
            // field.
            if (terminalscreenRatio == null)
            {
                terminalscreenRatio = GetScreenRatio();
            }

            return GetScreenRatio();
        }
    }
    /// <summary>
    /// オープニングバナーのラベル画像URL
    /// </summary>
    public static string OpeningBannerLabelURL
    {
        get
        {
            return string.Format(_OpeningBannerLabelURL
                                    , LangManager.GetCurrentLanguage().ToName());
        }
    }

    public static string OpeningBannerButtonURL
    {
        get
        {
            return string.Format(_OpeningBannerButtonURL
                                    , LangManager.GetCurrentLanguage().ToName());
        }
    }

    public static string OpeningBannerDestinationURL
    {
        get
        {
            return string.Format(_OpeningBannerDestinationURL
                                    , LangManager.GetCurrentLanguage().ToName());
        }
    }

    /// <summary>
    /// クライアント横幅
    /// </summary>
    public static int ClientWidth
    {
        get
        {   
            return 640;
        }
    }

    /// <summary>
    /// クライアント縦幅
    /// </summary>
    public static int ClientHeight
    {
        get
        {
            // GetScreenRatio always assigns a value, so any ratio other than 3:2 gives 1136.
            switch (TerminalScreenRatio)
            {
                // 3:2
                case ScreenRatio.Ratio_3_2:
                    return 960;

                // 16:9
                default:
                    return 1136;
            }
        }
    }
    #endregion


    #region 808* メソッド
 
    /// <summary>
    /// Xパーセントを座標値に変換する.
    /// </summary>
    /// <param name="fPercent">パーセント値</param>
    /// <returns>座標値 X</returns>
    public static int GetXFromPercent(float fPercent)
    {
        // Truncates toward zero; for example 50 percent gives 640 * 0.5 = 320.
        return (int)((float)ClientWidth * fPercent * 0.01f);
    }

    /// <summary>
    /// Yパーセントを座標値に変換する.
    /// </summary>
    /// <param name="fPercent">パーセント値</param>
    /// <returns>座標値 Y</returns>
    public static int GetYFromPercent(float fPercent)
    {
        // The result follows the screen ratio: 50 percent gives 480 on a 3:2 screen and 568
        // otherwise.
        return (int)((float)ClientHeight * fPercent * 0.01f);
    }

    /// <summary>
    /// Yパーセントを座標値に変換する.
    /// </summary>
    /// <param name="fPercent">パーセント値</param>
    /// <returns>座標値 Y</returns>
    public static int GetYFromPercent(int height, float fPercent)
    {
        return (int)((float)height * fPercent * 0.01f);
    }

    /// <summary>
    /// クライアント座標スクリーン座標に変換する.
    /// </summary>
    /// <param name="drawRc">クライアント座標</param>
    /// <returns>スクリーン座標</returns>
    public static Rect ClientRectToScreenRect(Rect rcClient)
    {
        // Both corners pass through the client matrix, and the rect is rebuilt from the
        // transformed corners, so its position and size come out in screen pixels.
        Vector3 v0 = new Vector3(rcClient.x, rcClient.y, 1.0f);
        Vector3 v1 = new Vector3(rcClient.xMax, rcClient.yMax);

        Matrix4x4 mtxClient = GetClientMatrix();

        v0 = mtxClient.MultiplyPoint(v0);
        v1 = mtxClient.MultiplyPoint(v1);

        return new Rect(v0.x, v0.y, v1.x - v0.x, v1.y - v0.y);
    }

    /// <summary>
    /// 座標系のスクリーン比を取得
    /// </summary>
    /// <returns>The client area range.</returns>
    public static Vector2 GetClientAreaRange()
    {
        Rect myRect = GetClientRect();
        // Gives screen pixels per client unit on each axis; both parts match up to rounding, since
        // GetClientRect keeps the client aspect.
        Vector2 vRet = new Vector2(myRect.width / ClientWidth, myRect.height / ClientHeight);
        return vRet;
    }
    
    /// <summary>
    /// クライアント座標系の矩形を取得する.
    /// </summary>
    /// <returns>クライアント座標系</returns>
    public static Rect GetClientRect()
    {
        // First tries using the full screen height. On 768x1024 with a 640x1136 client, 1024 * 640
        // / 1136 = 576 fits, so the result is (96, 0, 576, 1024), with bars at the sides.
        int iCalcWidth = (int)((float)Screen.height * ((double)ClientWidth / (double)ClientHeight));
        if (iCalcWidth <= Screen.width)
        {
            int iMargin = (Screen.width - iCalcWidth) / 2;
            return new Rect(iMargin, 0, iCalcWidth, Screen.height);
        }
        else
        {
            // Width-limited case: on 1080x1920 the trial width of 1081 is too wide, so the height
            // becomes 1080 * 1136 / 640 = 1917 and the margin is (1920 - 1917) / 2 = 1 after
            // integer division.
            int iCalcHeight = (int)((float)Screen.width * ((double)ClientHeight / (double)ClientWidth));
            int iMargin = (Screen.height - iCalcHeight) / 2;
            return new Rect(0, iMargin, Screen.width, iCalcHeight);
        }
    }

    /// <summary>
    /// クライアントズ[Matrix作成處理]
    /// </summary>
    /// <returns>クライアントズ</returns>
    public static Matrix4x4 GetClientMatrix()
    {
        Rect recOtherRect = GetClientRect();
        Vector3 vPos = new Vector3(recOtherRect.x, recOtherRect.y, 0);
        Vector3 vScale = new Vector3(recOtherRect.width / ClientWidth, recOtherRect.height / ClientHeight, 1.0f);
        // Maps a client point p to offset + p * scale, which converts client units into screen
        // pixels.
        return Matrix4x4.TRS(vPos, Quaternion.identity, vScale);
    }

    /// <summary>
    /// チュートリアルフラグをすべて取得の場合はTrue。いずれかのフラグが×の場合はFalse。
    /// </summary>
    public static bool GetTutorialClearFlag()
    {
        // Sums the keys Tutorial_Comp_Lv1 to Tutorial_Comp_Lv7, with missing keys counting as 0,
        // and returns true once the sum reaches 7.
        int iLv = 7;
        int iCleaToalCounter = 0;

        for (int i = 1; i <= iLv; i++)
        {
            iCleaToalCounter += PlayerPrefs.GetInt(string.Format("Tutorial_Comp_Lv{0}", i), 0);
        }

        if (iCleaToalCounter >= iLv)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private static ScreenRatio? GetScreenRatio()
    {
        decimal vSceenHeight = Screen.height;
        decimal vSceenWidth = Screen.width;
        // new decimal(15, 0, 0, false, 1) is 15 scaled by one decimal place, which is 1.5. Decimal
        // keeps the comparison exact: 640x960 gives 960 == 960 and selects 3:2, while 641x960 does
        // not.
        decimal vNarrowWidth = vSceenWidth * new decimal(15, 0, 0, false, 1);

        if (vNarrowWidth == vSceenHeight)
        {
            terminalscreenRatio = ScreenRatio.Ratio_3_2;
        }
        else
        {
            terminalscreenRatio = ScreenRatio.Ratio_16_9;
        }

        return terminalscreenRatio;
    }

    /// <summary>
    /// Get the Swipe Volume of ScrollContainer.
    /// </summary>
    /// <returns>ScrollContainer移動量</returns>
    public static Vector2 GetSwipeVolume(Rect recScrollRect)
    {
        Vector2 vSwipFinger;
        vSwipFinger = new Vector2();
        // The scroll rect arrives in client units, so it is converted to screen pixels before the
        // touch test.
        Rect recClientScrollRect = ClientRectToScreenRect(recScrollRect);

        //触れている指が1つの場合
        if (Input.touchCount > 0)
        {
            //範囲「x軸」(居住領域内)
            if (Input.GetTouch(0).position.x >= recClientScrollRect.x)
            {
                if (Input.GetTouch(0).position.x <= recClientScrollRect.xMax)
                {
                    //範囲「y軸」(居住領域内)
                    if (Input.GetTouch(0).position.y <= Screen.height - recClientScrollRect.y)
                    {
                        if (Input.GetTouch(0).position.y >= Screen.height - recClientScrollRect.yMax)
                        {
                            //指が動いた時
                            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                            {
                                //移動量
                                vSwipFinger.y = Input.GetTouch(0).deltaPosition.y;
                                // Converts pixels to client units: a 33.75 px move at a scale of
                                // 1917 / 1136 = 1.6875 gives 20. The x component always stays 0.
                                vSwipFinger.y = vSwipFinger.y / GetClientAreaRange().y;
                            }
                        }
                    }
                }
            }
        }
        return vSwipFinger;
    }

    /// <summary>
    /// ウィンドウのセンターを取得
    /// </summary>
    /// <returns></returns>
    public static int GetWindowCenter(Rect rctWindow)
    {
        // Because of integer division, the result stays near ClientWidth / 2 whatever the width: a
        // width of 300 gives 170 + 150 = 320, and 301 gives 169 + 150 = 319.
        return ((CommonFunc.ClientWidth - (int)rctWindow.width) / 2) + ((int)rctWindow.width / 2);
    }

    #endregion
}
