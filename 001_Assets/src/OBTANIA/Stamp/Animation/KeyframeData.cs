/*
 * Holds one keyframe segment, from a start time and value to an end time and value, and
 * interpolates linearly between them for float, Vector2 or Color. Setting the end value computes
 * the difference (end minus start) once, so each later GetNowValue only has to scale that
 * difference by progress. Until SetEndValue is called, the end value equals the start value and
 * the end time is zero.
 */
using UnityEngine;

public class KeyframeData<T> {

    private float startTime;
    private float endTime;

    private T startValue;
    private T _endValue;
    private T deltaValue;

    // コンストラクタ
    public KeyframeData(float time, T value) {
        startTime = time;
        startValue = value;
        // Goes through the endValue setter so deltaValue is computed, which is zero at this point.
        endValue = startValue;
    }

    // Startからの差分時間
    float deltaTime{get { return endTime - startTime; }}

    // End値のアクセサ
    private T endValue {
        get { return _endValue; }
        set {
            _endValue = value;
            GenerateDeltaValue();
        }
    }

    // delta値の算出
    private void GenerateDeltaValue() {

        // float型
        if (typeof(T) == typeof(float)) {
            // Arithmetic is not available on T, so each branch boxes to object and unboxes to the
            // concrete type; any other T leaves deltaValue at its default.
            deltaValue = (T) (object) ((float) (object) endValue - (float) (object) startValue);
            return;
        }

        // Vector2型
        else if (typeof(T) == typeof(Vector2)) {
            deltaValue = (T) (object) ((Vector2) (object) endValue - (Vector2) (object) startValue);
            return;
        }

        // Color型
        else if (typeof(T) == typeof(Color)) {
            deltaValue = (T) (object) ((Color) (object) endValue - (Color) (object) startValue);
            return;
        }

    }

    // 現在値の算出
    private T GenerateNowValue(float progress) {

        // float型
        if (typeof(T) == typeof(float)) {
            return (T) (object) ((float) (object) startValue + (float) (object) deltaValue * progress);    
        }

        // Vector2型
        else if (typeof(T) == typeof(Vector2)) {
            return (T) (object) ((Vector2) (object) startValue + (Vector2) (object) deltaValue * progress);    
        }

        // Color型
        else if (typeof(T) == typeof(Color)) {
            return (T) (object) ((Color) (object) startValue + (Color) (object) deltaValue * progress);    
        }

        // それ以外
        return default(T);

    }

    // END値と終了時間のset
    public void SetEndValue(float time, T value) {
        endTime = time;
        endValue = value;
    }

    // 終了時間の取得
    public float GetEndTime() {
        return endTime;
    }

    // 時間から現在値を算出
    public T GetNowValue(float nowTime) {

        if (nowTime <= startTime) {
            return startValue;
        }

        if (nowTime >= endTime) {
            return endValue;
        }

        // Reached only when startTime < nowTime < endTime, so deltaTime is positive; e.g. start at
        // 1s with 0 and end at 3s with 10, nowTime 2 gives progress 0.5 and value 5.
        float progress = (nowTime - startTime) / deltaTime;
        return GenerateNowValue(progress);

    }

}
