/*
 * Page-snapping scroller created through Create on its own GameObject. Each Update reads the
 * current touch from TouchManagerScript. While the touch is held, the target follows the finger
 * and quick moves mark a flick. On release, a recent flick steps the page by one, the page is
 * clamped and the target snaps to it. PositionUpdate then eases toward the target and publishes
 * fullSize, shifted along the scroll axis, as nowScrollRect.
 */
using UnityEngine;

public class PageScrollManagerScript : MonoBehaviour {

    private const int FlickLength = 5;
    private const int FlickAllowedFrame = 3;
    private const int FlickSpeed = 5;
    private int flickDirection;
    private int maxPageCount = 0;
    private Rect fullSize;
    private Rect pageSize;
    private Vector2 maxScrollPosition;
    private Vector2 touchStartPosition;
    private Vector2 scrollStartPosition;
    private Vector2 targetPosition;
    private Vector2 scrollPosition;
    private ScrollDirection scrollDirection;

    // プロパティ
    public int nowPageNumber { get; private set; }
    public Rect nowScrollRect { get; private set; }

    // スクロールページマネージャーの作成
    public static PageScrollManagerScript Create(Rect fullSize, Rect pageSize, ScrollDirection scrollDirection) {
        PageScrollManagerScript manager = new GameObject().AddComponent<PageScrollManagerScript>();
        manager.Initialize(fullSize, pageSize, scrollDirection);
        return manager;
    }

    // 初期化
    private void Initialize(Rect fullSize, Rect pageSize, ScrollDirection scrollDirection) {

        // 名前の設定
        this.name = "ScrollPageManager";

        // サイズをフィールドに格納
        this.fullSize = fullSize;
        this.pageSize = pageSize;
        this.scrollDirection = scrollDirection;

        // ページの最大値を求める
        if (scrollDirection == ScrollDirection.Horizontal) {
            // Counts whole pages only: content 1000 wide with pages 300 wide gives 3.
            maxPageCount = (int) (fullSize.width / pageSize.width);
        }
        if (scrollDirection == ScrollDirection.Vertical) {
            maxPageCount = (int) (fullSize.height / pageSize.height);
        }

        // 最大スクロール位置を求める
        maxScrollPosition.x = -(fullSize.width - pageSize.width);
        maxScrollPosition.y = -(fullSize.height - pageSize.height);

        // Vertical scrolling starts at -(fullSize.height - pageSize.height), the same value that
        // page 0 targets on release.
        scrollPosition.y = -fullSize.height + pageSize.height;

        // タッチ情報を乗っ取る
        TouchManagerScript.Create();

    }

    // 更新
    private void Update() {
        TouchUpdate();
        PositionUpdate();
    }

    // タッチループ
    private void TouchUpdate() {

        // タッチ情報を取得
        int touchCount = TouchManagerScript.GetTouchCount();
        Vector2 nowPos = TouchManagerScript.GetTouchPosition();
        Vector2 deltaPos = TouchManagerScript.GetDeltaPosition();

        // touchCount is treated as frames held: 1 starts a touch, above 1 continues it, and 0
        // means released.
        if (touchCount == 1) {
            touchStartPosition = nowPos;
            scrollStartPosition = scrollPosition;
        }

        if (touchCount > 1) {
            targetPosition = scrollStartPosition + (nowPos - touchStartPosition);
            // The flick marker counts toward zero on each held frame, so a value of 3 survives
            // only if the release comes within three frames.
            if (flickDirection > 0) {
                flickDirection--;
            }
            if (flickDirection < 0) {
                flickDirection++;
            }
            if (scrollDirection == ScrollDirection.Horizontal) {
                // Horizontally, a fast move toward positive x sets -3 and a release steps back a
                // page, while negative x steps forward; vertically, positive y steps forward.
                if (deltaPos.x > FlickLength && nowPos.x > touchStartPosition.x) {
                    flickDirection = -FlickAllowedFrame;
                }
                if (deltaPos.x < -FlickLength && nowPos.x < touchStartPosition.x) {
                    flickDirection = FlickAllowedFrame;
                }
            }
            if (scrollDirection == ScrollDirection.Vertical) {
                if (deltaPos.y > FlickLength && nowPos.y > touchStartPosition.y) {
                    flickDirection = FlickAllowedFrame;
                }
                if (deltaPos.y < -FlickLength && nowPos.y < touchStartPosition.y) {
                    flickDirection = -FlickAllowedFrame;
                }
            }
        }

        if (touchCount == 0) {
            if (flickDirection > 0) {
                nowPageNumber++;
            }
            if (flickDirection < 0) {
                nowPageNumber--;
            }
            // Clamps the page to 0..maxPageCount-1; a maxPageCount of 0 or 1 gives page 0.
            if (nowPageNumber >= maxPageCount - 1) {
                nowPageNumber = maxPageCount - 1;
            }
            if (nowPageNumber <= 0) {
                nowPageNumber = 0;
            }
            // Both axes get a target, e.g. with pages 300 tall in 900, page 0 targets y -600 and
            // page 2 targets 0; PositionUpdate uses only the scroll axis.
            targetPosition.x = -pageSize.width * nowPageNumber;
            targetPosition.y = -fullSize.height + pageSize.height * (nowPageNumber + 1);
            flickDirection = 0;
        }

    }

    // 位置情報ループ
    private void PositionUpdate() {

        // きざみ移動
        scrollPosition += (targetPosition - scrollPosition) / FlickSpeed;

        // フレーム情報を格納
        Rect rect = fullSize;
        // The position covers a fifth of the gap each frame (100 away becomes 80, then 64); the
        // published rect is fullSize with only the scroll-axis coordinate replaced.
        if (scrollDirection == ScrollDirection.Horizontal) {
            rect.x = scrollPosition.x;
        }
        if (scrollDirection == ScrollDirection.Vertical) {
            rect.y = scrollPosition.y;
        }
        nowScrollRect = rect;

    }

}
