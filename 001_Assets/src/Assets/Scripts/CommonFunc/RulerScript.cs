/*
 * Draws a small cross of two bars, rulerSize long, marking a point inside a window rectangle, and
 * keeps that point in two forms synced on each OnGUI call: rasterPosition in pixels converted with
 * the Screen size, and vectorPosition, a percentage that also places the cross within windowRect.
 */
using UnityEngine;
/// <summary>
/// このスクリプトを追加したオブジェクトの目盛りを表示します。
/// 画面サイズに対しての座標変更も行えます。
/// </summary>
public class RulerScript : MonoBehaviour
{

    /// <summary>
    /// 目盛りの太さです。
    /// </summary>
    private const float rulerThick = 3f;
    public Vector2 rasterPosition = new Vector2();
    public Vector2 vectorPosition = new Vector2();

    /// <summary>
    /// Values from the previous OnGUI call, used to detect which of the two positions was changed
    /// since then.
    /// </summary>
    private Vector2 beforerasterPosition = new Vector2();
    private Vector2 beforevectorPosition = new Vector2();
    /// <summary>
    /// 水平方向のテクスチャ。
    /// </summary>
    private Texture2D horizontalTexture;
    /// <summary>
    /// 垂直方向のテクスチャ。
    /// </summary>
    private Texture2D virticalTexture;
    /// <summary>
    /// 垂直方向の目盛りの原点位置。
    /// </summary>
    private Rect virticalRect;
    /// <summary>
    /// 水平方向の目盛りの原点位置。
    /// </summary>
    private Rect horizontalRect;
    /// <summary>
    /// このウィンドウスクリーン内に目盛りスクリプトは属します。
    /// SetWindowRectで更新してください。
    /// </summary>
    private Rect windowRect;
    /// <summary>
    /// ウィンドウ縦、横の１％がなんピクセルか
    /// </summary>
    private Vector2 parcentFromWindow;
    /// <summary>
    /// このスクリプトを追加したオブジェクトの目盛りの長さです。
    /// </summary>
    public float rulerSize = 25;

    void Awake()
    {
        horizontalTexture = new Texture2D(1, 1);
        virticalTexture = new Texture2D(1, 1);
        //　目盛りの初期位置を設定します。
        virticalRect = new Rect(0, 0, rulerThick, Screen.height);
        horizontalRect = new Rect(0, 0, Screen.width, rulerThick);
    }

    /// <summary>
    /// SetWindowRect must be called first; until then windowRect and parcentFromWindow are zero and
    /// the cross sits at the GUI origin.
    /// </summary>
    void OnGUI()
    {
        GUI.matrix = CommonFunc.GetClientMatrix();
        GUI.depth = -100;

        #region 座標の変更。
        // ラスターポジションが変更されていれば
        if (rasterPosition != beforerasterPosition)
        {
            // ベクタに反映される
            vectorPosition.x = (rasterPosition.x / Screen.width) * 100;
            // E.g. raster x 200 on an 800-pixel-wide screen gives vector x 25.
            vectorPosition.y = (rasterPosition.y / Screen.height) * 100;
        }
        // ベクタポジションが変更されていれば
        else if (vectorPosition != beforevectorPosition)
        {
            // ラスターポジションに反映される
            rasterPosition.x = (vectorPosition.x * Screen.width) / 100;
            rasterPosition.y = (vectorPosition.y * Screen.height) / 100;
        }
        // If both changed since the last call, the raster edit wins and the vector edit is
        // overwritten.
        beforerasterPosition = rasterPosition;
        beforevectorPosition = vectorPosition;
        #endregion

        #region 目盛りの位置情報
        // 目盛りサイズを反映させます。
        virticalRect.height = rulerSize;
        // 座標から目盛りのポジションを設定します。
        virticalRect.x = windowRect.x + (parcentFromWindow.x * vectorPosition.x) - 1;
        // Pixels per percent times the percentage gives the offset; with a 400-wide window, vector
        // x 25 puts the bar 100 pixels in, and subtracting half of rulerSize centers it vertically
        // on the point.
        virticalRect.y = windowRect.y + (parcentFromWindow.y * vectorPosition.y) - (rulerSize / 2);

        // 目盛りサイズを反映させます。
        horizontalRect.width = rulerSize;
        // 座標から目盛りのポジションを設定します
        horizontalRect.x = windowRect.x + (parcentFromWindow.x * vectorPosition.x) - (rulerSize / 2);
        horizontalRect.y = windowRect.y + (parcentFromWindow.y * vectorPosition.y) - 1;
        #endregion

        // 　目盛りを描画します。
        GUI.DrawTexture(horizontalRect, horizontalTexture);
        GUI.DrawTexture(virticalRect, virticalTexture);
    }
    /// <summary>
    /// 目盛りを追加するウィンドウサイズを取る
    /// </summary>
    public void SetWindowRect(Rect rect)
    {
        this.windowRect = rect;
        parcentFromWindow = new Vector2(windowRect.width / 100, windowRect.height / 100);
    }
}
