/*
 * Paints opaque black bars over the screen margins outside CommonFunc.GetClientRect, covering left
 * and right when the client area is inset horizontally, and top and bottom when it is inset
 * vertically. A one-pixel black texture built in Start is stretched over each bar, and the low GUI
 * depth draws the bars in front of other GUI.
 */
using UnityEngine;

/// <summary>
/// <para>MainMenu用ダミーエリア落書き.
/// </para>
/// </summary>
public class DummyAreaScript : MonoBehaviour
{
    private Texture2D tex;

    // Use this for initialization
    void Start()
    {
        tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, new Color(0, 0, 0, 1));
        tex.Apply(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// GUI有効化
    /// </summary>
    void OnGUI()
    {
        GUI.depth = -1000;

        Rect rcClient = CommonFunc.GetClientRect();

        if (rcClient.x > 0f)
        {
            GUI.DrawTexture(new Rect(0, 0, rcClient.x, Screen.height), tex);
            GUI.DrawTexture(new Rect(rcClient.xMax, 0, Screen.width - rcClient.xMax, Screen.height), tex);
        }

        if (rcClient.y > 0f)
        {
            GUI.DrawTexture(new Rect(rcClient.x, 0, rcClient.width, rcClient.y), tex);
            GUI.DrawTexture(new Rect(rcClient.x, rcClient.yMax, rcClient.width, Screen.height - rcClient.yMax), tex);
        }
    }
}
