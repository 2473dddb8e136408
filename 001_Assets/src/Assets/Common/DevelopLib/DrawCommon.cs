/*
 * Draws the recurring status rows and shop item cards of the GUI screens through LangManager. Each
 * amount row (gold, held gold, gold after a change, ticket, chip) uses one layout. A language
 * label image sits 10 pixels in from the left, a separator line image 25 pixels below the top, and
 * the amount is English text at size 21, right-aligned 20 pixels inside the row's right edge. The
 * overloads that take PlayerInfo or a footer height only work out a position and forward to the
 * full overload. DrawItemInfo picks a caption image from the shop item ID, using the fixed button
 * arrays or the lazily built versus item maps, then prints count and price.
 */
using UnityEngine;
using System.Collections.Generic;
using Numer0n.Core.App;

/// <summary>
/// よくつかう定形描画処理
/// </summary>
public static class DrawCommon {

    #region　メンバ変数

    /// <summary>
    /// 言語が英語の場合の描画位置Y軸移動量
    /// </summary>
    private const int DRAW_MARGIN_Y_EN = -10;

    #region ガチャ商品名ディクショナリ

    /// <summary>
    /// ガチャ商品名ディクショナリ
    /// </summary>
    private static Dictionary<string, LangMsg> dicVsItemId;

    /// <summary>
    /// ガチャ商品名_複数購入ディクショナリ
    /// </summary>
    private static Dictionary<string, LangMsg> dicVsItemMultiId;

    #endregion

    #region ゲームフォントスタイル

    /// <summary>
    /// These styles are built once, when the class is first touched, from the font size, white
    /// color, anchor and overflow clipping passed to FontStyleManager.
    /// </summary>
    private static GUIStyle Font20LeftWhite = FontStyleManager.Create(FontType.Font20, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
    private static GUIStyle Font21LeftWhite = FontStyleManager.Create(FontType.Font21, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
    private static GUIStyle Font21RightWhite = FontStyleManager.Create(FontType.Font21, Color.white, TextAnchor.UpperRight, TextClipping.Overflow);
    private static GUIStyle Font26CenterWhite = FontStyleManager.Create(FontType.Font26, Color.white, TextAnchor.UpperCenter, TextClipping.Overflow);

    #endregion

    #region ショップアイテムリソースID配列

    /// <summary>
    /// チップの購入ボタンのリソースID
    /// </summary>
    private readonly static LangMsg[] chipButtonId = new LangMsg[]
    {
    	LangMsg.Shop_Chip1,
    	LangMsg.Shop_Chip2,
    	LangMsg.Shop_Chip3,
    	LangMsg.Shop_Chip4,
    	LangMsg.Shop_Chip5,
    	LangMsg.Shop_Chip6
    };

    /// <summary>
    /// チケットの購入ボタンのリソースID
    /// </summary>
    private readonly static LangMsg[] ticketButtonId = new LangMsg[]
    {
    	LangMsg.Shop_Ticket1,
    	LangMsg.Shop_Ticket2,
    	LangMsg.Shop_Ticket3,
    	LangMsg.Shop_Ticket4,
    	LangMsg.Shop_Ticket5,
    	LangMsg.Shop_Ticket6
	};

    #endregion
    #endregion

    #region　プロパティ

    /// <summary>
    /// ガチャ商品名-単数購入
    /// </summary>
    static Dictionary<string, LangMsg> vsItemId
    {
        // Builds the single-purchase map on first read and returns that same instance on later
        // reads. Keys are shop item IDs and values are the captions shown when one unit is sold.
        get
        {
            if (dicVsItemId != null)
            { return dicVsItemId; }

            dicVsItemId = new Dictionary<string, LangMsg>();
            dicVsItemId.Add("00150", LangMsg.Shop_Shuffle);
            dicVsItemId.Add("00130", LangMsg.Shop_Target);
            dicVsItemId.Add("00160", LangMsg.Shop_Change);
            dicVsItemId.Add("00120", LangMsg.Shop_Double);
            dicVsItemId.Add("00110", LangMsg.Shop_HighLow);
            dicVsItemId.Add("00140", LangMsg.Shop_Time);
            dicVsItemId.Add("00170", LangMsg.Shop_Slash);
            return dicVsItemId;
        }
    }

    /// <summary>
    /// ガチャ商品名-複数購入
    /// </summary>
    static Dictionary<string, LangMsg> vsItemMultiId
    {
        // Uses the same lazy construction as vsItemId, with the same seven IDs mapped to the
        // captions used when several units are sold.
        get
        {
            if (dicVsItemMultiId != null)
            { return dicVsItemMultiId; }

            dicVsItemMultiId = new Dictionary<string, LangMsg>();
            dicVsItemMultiId.Add("00150", LangMsg.Shop_Shuffle_Multi);
            dicVsItemMultiId.Add("00130", LangMsg.Shop_Target_Multi);
            dicVsItemMultiId.Add("00160", LangMsg.Shop_Change_Multi);
            dicVsItemMultiId.Add("00120", LangMsg.Shop_Double_Multi);
            dicVsItemMultiId.Add("00110", LangMsg.Shop_HighLow_Multi);
            dicVsItemMultiId.Add("00140", LangMsg.Shop_Time_Multi);
            dicVsItemMultiId.Add("00170", LangMsg.Shop_Slash_Multi);
            return dicVsItemMultiId;
        }
    }
    #endregion

    #region メソッド

    #region 金貨系

    /// <summary>
    /// 所持金貨を描画
    /// </summary>
    /// <param name="playerInfo">プレイヤー情報</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawGold(PlayerInfo playerInfo, int intLeft, int intTop, int intWidth)
    {
        // Only Gold is read from playerInfo, so playerInfo must not be null.
        DrawGold(playerInfo.Gold, intLeft, intTop, intWidth);
    }

    /// <summary>
    /// 足元表示用、所持金貨を描画
    /// </summary>
    /// <param name="intGold">ゴールド</param>
    /// <param name="intFooterHeight">フッター高さ</param>
    public static void DrawGold(int intGold, int intFooterHeight)
    {
        // Footer placement is left 60, width 240, and 200 above the footer height. With a footer
        // height of 1136 the row starts at y 936 and the number's right edge sits at x 280. The
        // ticket footer row lands 40 lower and the chip row sits beside it at x 360.
        DrawGold(intGold,
                60,
                intFooterHeight - 200,
                240);
    }

    /// <summary>
    /// 所持金貨を描画
    /// </summary>
    /// <param name="intGold">ゴールド</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawGold(int intGold, int intLeft, int intTop, int intWidth)
    {
        // Line height comes from the Profile_Line style, whereas DrawHaveGold and DrawAfterGold
        // ask LangManager for the texture height.
        int intHeight = MngStyle.GetStyle(StyleName.Profile_Line).Height;

        LangManager.Draw(LangMsg.Profile_Gold, intLeft + 10, intTop, true);
        LangManager.Draw(LangMsg.Profile_Line, new Rect(intLeft, intTop + 25, intWidth, intHeight), true);
        // The amount is always drawn with the English font whatever the current language. Its
        // right edge is intLeft + intWidth - 20, so a 240-wide row at x 60 ends the number at x
        // 280.
        LangManager.DrawText(intGold.ToString(), NmLang.en, 21, intLeft + intWidth - 20, intTop, TextAnchor.UpperRight, true);
    }

    #endregion

    #region 持ち金貨系

    /// <summary>
    /// 持ち金貨を描画
    /// </summary>
    /// <param name="intHaveGold">持ち金貨</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawHaveGold(int intHaveGold, int intLeft, int intTop, int intWidth)
    {
        // This is the texture height of the line image, so the line keeps its native height while
        // being stretched to intWidth.
        int intHeight = LangManager.GetTextureHeight(LangMsg.Profile_Line);

        LangManager.Draw(LangMsg.Profile_HaveGold, intLeft + 10, intTop);
        LangManager.DrawLabel(LangMsg.Profile_Line, new Rect(intLeft, intTop + 25, intWidth, intHeight));
        // A 1x1 rect with an UpperRight anchor and overflow clipping pins the text's right edge to
        // that point and lets it spread leftward, however many digits it has.
        LangManager.DrawText(intHaveGold.ToString(), NmLang.en, 21, new Rect(intLeft + intWidth - 20, intTop, 1, 1), TextAnchor.UpperRight, TextClipping.Overflow);
    }

    #endregion

    #region 増減後金貨系

    /// <summary>
    /// 加減算後金貨を描画
    /// </summary>
    /// <param name="intAfterGold">加減算後金貨</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawAfterGold(int intAfterGold, int intLeft, int intTop, int intWidth)
    {
        // Only the label is shifted for English; the line and the number keep intTop.
        int intMarginTop = intTop;

        if (LangManager.GetCurrentLanguage() == NmLang.en)
        {
            // DRAW_MARGIN_Y_EN is -10, so in English the label is drawn 10 pixels higher; intTop
            // 300 puts it at 290.
            intMarginTop += DRAW_MARGIN_Y_EN;
        }

        int intHeight = LangManager.GetTextureHeight(LangMsg.Profile_Line);

        LangManager.Draw(LangMsg.Profile_AfterGold, intLeft + 10, intMarginTop);
        LangManager.DrawLabel(LangMsg.Profile_Line, new Rect(intLeft, intTop + 25, intWidth, intHeight));
        LangManager.DrawText(intAfterGold.ToString(), NmLang.en, 21, new Rect(intLeft + intWidth - 20, intTop, 1, 1), TextAnchor.UpperRight, TextClipping.Overflow);
    }

    #endregion

    #region チケット系

    /// <summary>
    /// 所持チケットを描画
    /// </summary>
    /// <param name="playerInfo">プレイヤー情報</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawTicket(PlayerInfo playerInfo, int intLeft, int intTop, int intWidth)
    {
        DrawTicket(playerInfo.Ticket, intLeft, intTop, intWidth);
    }

    /// <summary>
    /// 足元表示用、所持チケットを描画
    /// </summary>
    /// <param name="intTicket">チケット枚数</param>
    /// <param name="intFooterHeight">フッター高さ</param>
    public static void DrawTicket(int intTicket, int intFooterHeight)
    {
        // Same footer layout as the gold row but 160 above the footer height, which is 40 below
        // the gold row.
        DrawTicket(intTicket
                , 60
                , intFooterHeight - 160
                , 240);
    }

    /// <summary>
    /// 所持チケットを描画
    /// </summary>
    /// <param name="intTicket">チケット枚数</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawTicket(int intTicket, int intLeft, int intTop, int intWidth)
    {
        int intHeight = MngStyle.GetStyle(StyleName.Profile_Line).Height;

        LangManager.Draw(LangMsg.Profile_Ticket, intLeft + 10, intTop, true);
        LangManager.Draw(LangMsg.Profile_Line, new Rect(intLeft, intTop + 25, intWidth, intHeight), true);
        LangManager.DrawText(intTicket.ToString(), NmLang.en, 21, intLeft + intWidth - 20, intTop, TextAnchor.UpperRight, true);
    }

    #endregion

    #region チップ系

    /// <summary>
    /// 所持チップを描画
    /// </summary>
    /// <param name="playerInfo">プレイヤー情報</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawChip(PlayerInfo playerInfo, int intLeft, int intTop, int intWidth)
    {
        DrawChip(playerInfo.Chip, intLeft, intTop, intWidth);
    }

    /// <summary>
    /// 足元表示用、所持チップを描画
    /// </summary>
    /// <param name="intChip">チップ枚数</param>
    /// <param name="intFooterHeight">フッター高さ</param>
    public static void DrawChip(int intChip, int intFooterHeight)
    {
        // The chip row shares the ticket row's top but starts at x 360. With width 240 the ticket
        // row ends at 300, so the two rows sit side by side with a 60-pixel gap.
        DrawChip(intChip
                , 360
                , intFooterHeight - 160
                , 240);
    }

    /// <summary>
    /// 所持チップを描画
    /// </summary>
    /// <param name="intChip">チップ枚数</param>
    /// <param name="intLeft">X座標</param>
    /// <param name="intTop">Y座標</param>
    /// <param name="intWidth">ライン幅</param>
    public static void DrawChip(int intChip, int intLeft, int intTop, int intWidth)
    {
        int intHeight = MngStyle.GetStyle(StyleName.Profile_Line).Height;

        LangManager.Draw(LangMsg.Profile_Chip, intLeft + 10, intTop, true);
        LangManager.Draw(LangMsg.Profile_Line, new Rect(intLeft, intTop + 25, intWidth, intHeight), true);
        LangManager.DrawText(intChip.ToString(), NmLang.en, 21, intLeft + intWidth - 20, intTop, TextAnchor.UpperRight, true);
    }

    #endregion

    #region アイテム情報系

    /// <summary>
    /// 各ショップアイテムの情報を描画（価格・枚数）
    /// </summary>
    /// <param name="item">ショップアイテム</param>
    /// <param name="intItemIndex">アイテムインデックス番号</param>
    /// <param name="intX">X座標</param>
    /// <param name="intY">Y座標</param>
    public static void DrawItemInfo(ShopItem item, int intItemIndex, int intX, int intY)
    {
        int intNum = 0;
        LangMsg shopItemTextImg = LangMsg.None;
        // IDs "00001" and "00002" pick the purchase button caption by position, so intItemIndex
        // must be 0 to 5 or the array index throws. Every other ID is treated as a versus item.
        switch (item.ID)
        {
            case "00001":
                shopItemTextImg = ticketButtonId[intItemIndex];
                break;
            case "00002":
                shopItemTextImg = chipButtonId[intItemIndex];
                break;
            default:

                // For the ticket and chip IDs intNum stays 0 here. It is reread from item.ItemNum
                // before the count is drawn, so a count is printed for every item.
                intNum = item.ItemNum;

                // Reading through the property before indexing the field guarantees the map has
                // been built. A count of 1 prefers the single caption. Any other count, or a count
                // of 1 whose ID is missing from the single map, falls through to the multi map.
                if (intNum == 1 && vsItemId.ContainsKey(item.ID))
                {
                    shopItemTextImg = dicVsItemId[item.ID];
                }
                else if(vsItemMultiId.ContainsKey(item.ID))
                {
                    shopItemTextImg = dicVsItemMultiId[item.ID];
                }
                break;
        }

        // An ID found in neither map leaves LangMsg.None. It is only logged, and drawing continues
        // with that value.
        if (shopItemTextImg == LangMsg.None)
        {
            Debug.Log(string.Format("ItemID not found.({0})", item.ID));
        }

        LangManager.DrawLabel(shopItemTextImg, intX, intY);

        //=================
        //枚数
        intNum = item.ItemNum;
        // The count goes 90 right of and 99 below the caption's origin, and the price one 20-pixel
        // row beneath it at 119, both in English at size 20.
        LangManager.DrawText(intNum.ToString(), NmLang.en, 20, intX + 90, intY + 99);

        //================
        //価格
        LangManager.DrawText(item.Price.ToString(), NmLang.en, 20, intX + 90, intY + 119);
    }

    #endregion
    #endregion
}
