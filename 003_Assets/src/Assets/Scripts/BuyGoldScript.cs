/*
 * Shows a gold purchase window that is drawn with the immediate-mode GUI while IsEnable is true.
 * Show loads the gold items from the app's shop info and resets the purchase flags. OnGUI then
 * draws one button per item, and pressing one calls Buy, which registers BuyGoldResult and starts
 * the purchase. The callback only stores flags. The next OnGUI pass reads them, closes the window
 * and shows either the completion dialog or an error message.
 */
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// ゴールド購入ウィンドウ
/// ショップと同じGameObjectに付け、Showで開く。開いている間はIsEnableがtrue
/// MsGoldの商品を並べ、選んだ商品をBuyGoldで購入する。結果はBuyGoldResultで受け取る
/// </summary>
public class BuyGoldScript : MonoBehaviour
{
    private const int ROW_HEIGHT = 80;

    MessageBox comMsgBox;

    string strLng;

    //購入できるゴールド商品
    ShopGoldItem[] goldItems;

    GUIStyle gsProduct;

    //購入処理中
    bool bolBuying;

    //購入結果(別スレッドから通知される)
    volatile bool bolResultArrived;
    volatile bool bolResult;

    /// <summary>
    /// ウィンドウ表示中か
    /// </summary>
    public bool IsEnable { get; private set; }

    // Awakeメソッド
    void Awake()
    {
        comMsgBox = GetComponent("MessageBox") as MessageBox;
        gsProduct = FontStyleManager.Create(FontType.Font26, Color.white, TextAnchor.MiddleCenter, TextClipping.Clip);
        IsEnable = false;
    }

    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    public void Show(string lang)
    {
        strLng = lang;
        // A null Gold list becomes an empty array, so the item loop draws no rows instead of
        // throwing.
        goldItems = Numer0nSystem.Numer0nApp.ShopInfo.Gold ?? new ShopGoldItem[0];
        bolBuying = false;
        // Clears a result left over from an earlier purchase, which would otherwise close the
        // window on its first frame.
        bolResultArrived = false;
        IsEnable = true;
    }

    /// <summary>
    /// ウィンドウを閉じる
    /// </summary>
    public void Close()
    {
        IsEnable = false;
    }

    // OnGUIメソッド
    void OnGUI()
    {
        if (!IsEnable)
        {
            return;
        }
        GUI.matrix = CommonFunc.GetClientMatrix();
        GUI.depth = -1;

        //購入結果
        if (bolResultArrived)
        {
            bolResultArrived = false;
            bolBuying = false;
            Close();
            if (bolResult)
            {
                Numer0nSystem.showPurchaseCompleteDialog(strLng);
            }
            else
            {
                comMsgBox.Show(strLng, MessageBox.CON_PURCHASE_NOT_COMPLETE_ERR);
            }
            // Returning here skips drawing, so the window vanishes in the same frame the result is
            // handled.
            return;
        }

        if (bolBuying)
        {
            GUI.enabled = false;
        }

        Rect rctWindow = LangManager.GetCenter(LangMsg.TallWindow);
        LangManager.DrawLabel(LangMsg.TallWindow, (int)rctWindow.x, (int)rctWindow.y);
        LangManager.DrawLabel(LangMsg.Shop_GoldButton, LangManager.GetLeftCenter(LangMsg.Shop_GoldButton), (int)rctWindow.y + 40);

        //商品一覧(ゴールド数と価格)
        float fltTop = rctWindow.y + 160f;
        foreach (ShopGoldItem item in goldItems)
        {
            // Rows step down by 80 from 160 below the window top and are 70 high, so the third
            // item's top is at y + 320.
            Rect rctItem = new Rect(rctWindow.x + 60f, fltTop, rctWindow.width - 120f, ROW_HEIGHT - 10);
            if (GUI.Button(rctItem, item.ItemNum + " Gold  \\" + item.Price, gsProduct))
            {
                Buy(item);
            }
            fltTop += ROW_HEIGHT;
        }

        //閉じるボタン
        int intTop = (int)(rctWindow.y + rctWindow.height) - 70 - LangManager.GetTextureHeight(LangMsg.Close);
        if (LangManager.DrawButton(LangMsg.Close, LangManager.GetLeftCenter(LangMsg.Close), intTop))
        {
            Close();
        }

        GUI.enabled = true;
    }

    // ゴールド商品の購入
    private void Buy(ShopGoldItem item)
    {
        bolBuying = true;
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        // The callback is set before BuyGold so that a result reported during the call is not
        // lost.
        app.BuyGoldResult = BuyGoldResult;
        app.BuyGold(item);
    }

    // 購入結果(別スレッドから呼ばれる)
    private void BuyGoldResult(bool bolResult, string strErrorCode)
    {
        // Writes the result before the volatile arrival flag, so OnGUI sees the value once it sees
        // the flag.
        this.bolResult = bolResult;
        bolResultArrived = true;
    }
}
