/*
 * Fades the screen to an opaque curtain, loads the requested scene, then fades back in. Change
 * records the target scene and starts the fade-out. OnGUI steps a shared alpha on each call,
 * switches to fade-in and calls Application.LoadLevel once the curtain is fully opaque, and stops
 * at Wait when it is clear again. The mode, alpha, loading flag and relay object are static, so
 * every SceneChanger instance, including one in the loaded scene, shares them.
 */
using UnityEngine;
using Numer0n.Core.App;
using Numer0n.Core;


public class SceneChanger : MonoBehaviour {
    private enum FadeMode { Wait, FadeOut, FadeIn }
    private static FadeMode fadeMode;
    private static float fAlpha = 1;

    private Texture2D tex;
    private GUIStyle backgroundStyle = new GUIStyle();

    private string strChangeSceneName;

    #region プロパティ定義

    public bool IsProcess {
        get { return (fadeMode == FadeMode.FadeIn || fadeMode == FadeMode.FadeOut); }
    }

    /// <summary>
    /// 前に呼び出したシーンに関するオブジェクト
    /// </summary>
    public object RelayObject {
        get { return objRelayObject; }
        set { objRelayObject = value; }
    }
    private static object objRelayObject;
    #endregion

    /// <summary>
    /// 起動時に呼ばれる
    /// </summary>
    void Awake() {
        //単色テクスチャを作る事で画面遷移時の暗幕を作る
        tex = new Texture2D(1, 1);
        // GUI.color multiplies this red pixel, so with color (0, 0, 0, a) the curtain renders as
        // black with alpha a.
        tex.SetPixel(0, 0, Color.red);
        tex.Apply(true);
        backgroundStyle.normal.background = tex;
    }

    // Use this for initialization
    void Start() {
    }

    public void Change(string strSceneName) {
        Change(strSceneName, true);
    }

    public void Change(string strSceneName, bool isShowLoading) {
        Change(strSceneName, isShowLoading, true);
    }

    /// <summary>
    /// The shorter overloads pass true for both flags; OnSceneUnload is sent only when this
    /// GameObject also has a ShopScript2 component.
    /// </summary>
    public void Change(string strSceneName, bool isShowLoading, bool isCallesMainThread) {
        this.strChangeSceneName = strSceneName;
        fadeMode = FadeMode.FadeOut;
        fAlpha = 0.0f;

        bolShowLoading = isShowLoading;

        // 暗転している間に画面切り替わりで処理したい処理がある場合、そのメソッドを呼び出す(ショップはクールのメッセージ表示を削除)
        if (isCallesMainThread && this.gameObject.GetComponent("ShopScript2") != null) {
            this.gameObject.SendMessage("OnSceneUnload", SendMessageOptions.DontRequireReceiver);
        }
    }

    private static bool bolShowLoading;

    /// <summary>
    /// GUI処理用フック関数
    /// </summary>
    void OnGUI() {

        switch (fadeMode) {
            case FadeMode.FadeOut:

                // Alpha rises by 0.05 per OnGUI call, so a fade in either direction takes about 20
                // calls, and OnGUI may run several times per frame.
                fAlpha += 0.05f;
                if (fAlpha > 1) {
                    fAlpha = 1;
                }

                GUI.color = new Color(0, 0, 0, fAlpha);
                GUI.depth = -1000;
                GUI.DrawTexture(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), tex, ScaleMode.ScaleAndCrop);
                if (fAlpha >= 1) {
                    if (bolShowLoading) {
                        Numer0nSystem.StartIndicator();
                    }
                    fadeMode = FadeMode.FadeIn;

                    // シーン切り替え
                    Application.LoadLevel(strChangeSceneName);
                }
            break;

            case FadeMode.FadeIn:
                // The indicator that was started just before loading is stopped on each fade-in
                // pass while bolShowLoading is set.
                if (bolShowLoading) {
                    Numer0nSystem.StopIndicator();
                }
                fAlpha -= 0.05f;
                if (fAlpha < 0) {
                    fAlpha = 0;
                }

                GUI.color = new Color(0, 0, 0, fAlpha);
                GUI.depth = -1000;
                GUI.DrawTexture(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), tex, ScaleMode.ScaleAndCrop);
                if (fAlpha <= 0) {
                    fadeMode = FadeMode.Wait;
                }
                break;
        }
    }

}
