/*
 * Keeps one shared set of static press values, refreshed by this component's Update: mouse button
 * 0 in the editor and desktop players, the first touch elsewhere. touchCount is the number of
 * consecutive frames pressed, not a finger count, and the values change only while a
 * TouchManagerScript is updating.
 */
using UnityEngine;

public class TouchManagerScript : MonoBehaviour
{
    //タッチの回数
    private static int touchCount;
    //タッチポジション
    private static Vector2 touchPosition;
    //タッチポジションの変化量
    private static Vector2 deltaPosition;

    //タッチの回数を取得する
    public static int GetTouchCount()
    {
        return touchCount;
    }

    //タッチポジションを取得する
    public static Vector2 GetTouchPosition()
    {
        return touchPosition;
    }

    //タッチポジションの差分を取得する
    public static Vector2 GetDeltaPosition()
    {
        return deltaPosition;
    }

    public static TouchManagerScript Create()
    {
        // Reuses an existing instance so the static values are advanced once per frame.
        TouchManagerScript obj = (TouchManagerScript)FindObjectOfType(typeof(TouchManagerScript));
        if (obj == null)
        {
            obj = new GameObject().AddComponent<TouchManagerScript>();
            obj.name = "TouchManager";
        }
        return obj;
    }

    void Update()
    {
        //エディターかPCで実行の時
        if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            MouseUpdate();
        }
        else
        {
            TouchUpdate();
        }
    }

    /// <summary>
    /// タッチのデータを更新する
    /// </summary>
    void TouchUpdate()
    {
        if (Input.touchCount > 0)
        {
            touchCount++;
            if (touchCount == 1) touchPosition = Input.GetTouch(0).position;
            deltaPosition = Input.GetTouch(0).position - touchPosition;
            touchPosition = Input.GetTouch(0).position;
        }
        else
        {
            touchCount = 0;
        }
    }

    /// <summary>
    /// マウスのクリック値を更新する
    /// </summary>
    void MouseUpdate()
    {
        //マウスのクリックが押されている間
        if (Input.GetMouseButton(0))
        {
            touchCount++;
            // On the first pressed frame the previous position is set to the current one, so delta
            // starts at zero; moving from (100, 100) to (104, 100) then gives (4, 0).
            if (touchCount == 1) touchPosition = Input.mousePosition;
            deltaPosition = (Vector2)Input.mousePosition - touchPosition;
            touchPosition = Input.mousePosition;
        }
        else
        {
            touchCount = 0;
        }
    }
}
