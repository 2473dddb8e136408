/*
 * Turns touch drags into a smoothed scroll position with inertia and a pull-back into an allowed
 * rectangle. All the work happens inside the scrollPosition getter, which computes at most once
 * per frame, so it must be read every frame for the scroll to advance. A touch start records the
 * drag origin. Dragging moves a target that the position chases by 1/scrollSpeed of the gap. After
 * release, the remaining vector is damped, or, outside the rectangle, replaced by a pull toward
 * its edge. X is stored negated: both the maximumRect and scrollPosition setters flip it.
 */
using UnityEngine;

public class FreeScrollManager {

    // スクロールの向き
    public enum ScrollDirection {
        Horizontal, Vertical, Both
    }

    private Vector2 _scrollRate;
    private Rect _maximumRect;
    private ScrollDirection _direction;
    private float _scrollSpeed = 2f;
    private TouchInfoManager touch;
    private bool isDraging;
    private bool isScrolled;
    private bool _isScrolling;
    private bool isBraked;
    private bool isUseCamBackVector;
    private bool isTurning;
    private float cambackSpeed = 5f;
    private int lastAccessFrame;
    private Vector2 lastTouchPosition;
    private float dragDistance;
    private Vector2 startDragPosition;
    private Vector2 startScrollPosition;
    private Vector2 scrollTargetPosition;
    private Vector2 scrollVector;
    private Vector2 _scrollPosition;

    // コンストラクタ
    public FreeScrollManager(Rect detectionRect, Vector2 scrollRate, Rect maximumRect, ScrollDirection direction = ScrollDirection.Horizontal) {
        // Initialize must run first because the detectionRect setter writes into the touch object
        // it creates.
        Initialize();
        this.detectionRect = detectionRect;
        this._scrollRate = scrollRate;
        this.maximumRect = maximumRect;
        this.direction = direction;
    }

    // コンストラクタ
    public FreeScrollManager() {
        Initialize();
    }

    // Updateメソッドのために毎フレームアクセスすべきプロパティ

    // スクロールの取得範囲
    public virtual Rect detectionRect {
        set { touch.detectionRect = value; }
    }

    // スクロール速度
    public Vector2 scrollRate {
        set { this._scrollRate = value; }
    }

    // 取りうる最小スクロール値と最大スクロール値
    public Rect maximumRect {
        set {
            Rect newRect = value;
            // Mirrors the horizontal range to match the negated x; e.g. xMin 0 and xMax 300 become
            // -300 and 0.
            newRect.xMin = -value.xMax;
            newRect.xMax = -value.xMin;
            // A width or height under 1 is raised to 1 by moving the max edge.
            if (Mathf.Abs(newRect.width) < 1) {
                newRect.width = 1;
            }
            if (Mathf.Abs(newRect.height) < 1) {
                newRect.height = 1;
            }
            this._maximumRect = newRect;
        }
    }

    // スクロールを許可する方向
    public ScrollDirection direction {
        set { this._direction = value; }
    }

    // スクロール時のスムージング
    public float scrollSpeed {
        set {
            // A value of 1 makes the target jump straight to the finger; larger values smooth the
            // motion more.
            if (value < 1) {
                value = 1;
            }
            this._scrollSpeed = value;
        }
    }

    // スクロールしているかどうか
    public bool isScrolling {
        get { return _isScrolling; }
    }

    // スクロール軸位置
    public Vector2 scrollPosition {

        get {

            // 同じフレームで計算した値があればそれを返却する
            if (Time.frameCount == lastAccessFrame) {
                return _scrollPosition;
            }

            // フレーム情報、ベクトルやタッチ情報をリセットするなど

            lastAccessFrame = Time.frameCount;
            // A touch.frameCount of 1 is treated as a touch start and 0 as no touch. A touch that
            // lands while the scroll is still moving sets isBraked, which keeps isScrolling true
            // for the whole drag.
            if (touch.frameCount == 1) {
                if (scrollVector.magnitude > 0) {
                    isBraked = true;
                }
                dragDistance = 0;
                scrollVector = Vector2.zero;
                // This reads the property, but lastAccessFrame already equals this frame, so it
                // returns the cached _scrollPosition instead of recursing.
                scrollTargetPosition = scrollPosition;
                startDragPosition = touch.positionToPercent;
                startScrollPosition = _scrollPosition;
                isDraging = true;
                isScrolled = false;
                isUseCamBackVector = false;
                lastTouchPosition = startDragPosition;
            }
            if (isDraging && touch.frameCount == 0) {
                dragDistance = 0;
                isDraging = false;
                isBraked = false;
            }

            // ドラッグ中はタッチ情報を元にスクロール軸位置を設定する
            if (isDraging) {
    
                // タッチによるスクロールベクトルの算出
                Vector2 target = new Vector2();
                Vector2 delta = touch.positionToPercent - startDragPosition;
                target.x = startScrollPosition.x + delta.x * _scrollRate.x;
                target.y = startScrollPosition.y + delta.y * _scrollRate.y;

                // 許可されていない方向にスクロールできないように制限
                if (_direction == ScrollDirection.Horizontal) {
                    target.y = 0;
                }
                if (_direction == ScrollDirection.Vertical) {
                    target.x = 0;
                }
               
                // 指が一定距離動いていればスクロールベクトルを格納する
                dragDistance += Vector2.Distance(touch.positionToPercent, lastTouchPosition);
                lastTouchPosition = touch.positionToPercent;
                // Until the finger's accumulated path exceeds 0.05, the target stays put, so a tap
                // does not scroll. Past that, the target closes 1/_scrollSpeed of its gap each
                // frame, e.g. 50 and then 25 of a 100 gap at the default of 2.
                if (dragDistance > 0.05f) {
                    scrollTargetPosition += (target - scrollTargetPosition) / _scrollSpeed;
                }

                // スクロールの変化度合いを算出
                scrollVector = (scrollTargetPosition - _scrollPosition) / _scrollSpeed;

            }

            // ドラッグしていなければスクロールベクトルがなるべく小さくなるように減速させる
            else {

                // 規定の範囲内にあればスクロールベクトルをゼロに
                if (_maximumRect.Contains(_scrollPosition)) {
                    // Inside the bounds, the target just follows the position; the leftover drag
                    // vector keeps coasting until the damper below stops it.
                    scrollTargetPosition = _scrollPosition;
                } 
                // 規定外にあればカムバックさせる
                else {

                    // 規定の範囲内に入らなければ以下の処理を行う
                    if (scrollPosition.x < _maximumRect.xMin) {
                        scrollTargetPosition.x = _maximumRect.xMin;
                    }
                    if (scrollPosition.x > _maximumRect.xMax) {
                        scrollTargetPosition.x = _maximumRect.xMax;
                    }
                    if (scrollPosition.y < _maximumRect.yMin) {
                        scrollTargetPosition.y = _maximumRect.yMin;
                    }
                    if (scrollPosition.y > _maximumRect.yMax) {
                        scrollTargetPosition.y = _maximumRect.yMax;
                    }

                    // スクロールの変化度合いを算出
                    Vector2 d = scrollTargetPosition - _scrollPosition;
                    // Each frame covers a fifth of the gap, about 19% after the damper; a gap
                    // under roughly 5.3 gives a vector under 1, which the damper then zeroes.
                    scrollVector = d / cambackSpeed;

                }

                // ダンパー処理
                scrollVector *= 0.95f;
                if (scrollVector.magnitude < 1) {
                    scrollVector = Vector2.zero;
                }

            }

            // 1フレーム待ってシートスクロールを止める
            if (isScrolled) {
                isScrolled = false;
            } else {
                _isScrolling = false;
            }

            // スムージングしている間はシートスクロールを終了させない
            if (dragDistance > 0.05f || scrollVector.magnitude > 10f || isBraked) {
                _isScrolling = true;
                isScrolled = true;
            }

            // スクロールの変化度が終わったら値をスクロール軸位置に加算する
            _scrollPosition += scrollVector;

            return _scrollPosition;

        }
        set {

            // デフォルト状態に戻す
            value.x = -value.x;
            // The incoming x is negated, as in maximumRect, and drag and momentum state is
            // cleared; zeroing lastAccessFrame lets the next read recompute, even within the same
            // frame.
            _isScrolling = false;
            isUseCamBackVector = false;
            isDraging = false;
            isScrolled = false;
            startDragPosition = Vector2.zero;
            startScrollPosition = Vector2.zero;
            scrollTargetPosition = value;
            scrollVector = Vector2.zero;
            _scrollPosition = value;
            lastAccessFrame = 0;

        }

    }

    // 初回共通処理
    private void Initialize() {
        touch = new TouchInfoManager();
        touch.isTouchStartInDetectionRect = false;
    }

}
