/*
 * FreeScrollManager whose detection rect is given in client coordinates and which also sets the
 * scroll rate to that rect's width and height.
 */
using UnityEngine;

public class Numer0nScrollManager : FreeScrollManager {

    // コンストラクタ
    public Numer0nScrollManager(Rect detectionRect, Rect maximumRect, ScrollDirection direction = ScrollDirection.Horizontal)
        : base(default(Rect), Vector2.zero, maximumRect, direction) {
        this.detectionRect = detectionRect;
    }

    // コンストラクタ
    public Numer0nScrollManager() {}

    // タッチ監視範囲
    public override Rect detectionRect {
        set {
            Vector2 size = new Vector2();
            size.x = value.width;
            size.y = value.height;
            scrollRate = size;
            base.detectionRect = CommonFunc.ClientRectToScreenRect(value);
        }
    }

    // タッチ監視範囲
    public Rect baseDetectionRect {
        set {
            base.detectionRect = value;
        }
    }

}
