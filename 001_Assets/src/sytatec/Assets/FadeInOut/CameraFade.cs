/*
 * Draws a full-screen overlay whose alpha moves toward a target each time calc runs, giving
 * fade-in and fade-out effects. Awake picks the texture. init must then run to build the GUI style
 * and load startAlpha. After that, calc must be called every frame from a GUI pass, because this
 * class's own OnGUI draws nothing. FadeIn and FadeOut only set the duration, target and direction
 * that calc reads, and the static wrappers forward to the component found on the main camera.
 */
using UnityEngine;

/// <summary>
/// フェードのスクリプトソース
/// </summary>
public class CameraFade : MonoBehaviour
{
    public float startAlpha = 1f;
    public float fadeDuration = 2f;
    public Texture2D fadeTexture;
    public int guiDepth = -1000;
    public bool fadeIntoScene = true;
    public bool fadeEnd = false;
    public int cnt = 0;

    /// <summary>
    /// Alpha actually drawn; calc moves it toward targetAlpha and keeps it within 0 to 1.
    /// </summary>
    private float currentAlpha = 1f;
    private float currentDuration;
    private float targetAlpha;
    /// <summary>
    /// Total distance of the current fade; calc covers a share of it each frame so the whole fade
    /// takes currentDuration seconds.
    /// </summary>
    private float alphaDifference;
    private int fadeDirection = -1;
    private GUIStyle backgroundStyle = new GUIStyle();
    private Texture2D dummyTex;
    private Color alphaColor = new Color();

    void Awake()
    {        
        fadeTexture = LangManager.GetNormalTexture(LangMsg.Single_LevelChoice_Bg);
    }

    public void FadeIn(float duration, float to)
    {
        currentDuration = duration;
        targetAlpha = to;
        // Clamped, so a target above the current alpha gives a difference of zero and calc leaves
        // the alpha where it is.
        alphaDifference = Mathf.Clamp01(currentAlpha - targetAlpha);
        fadeDirection = -1; // fading "out" means currentAlpha must go down
    }

    public void FadeIn()
    {
        FadeIn(fadeDuration, 0);
    }

    public void FadeIn(float duration)
    {
        FadeIn(duration, 0);
    }

    public void FadeOut(float duration, float to)
    {

        currentDuration = duration;
        targetAlpha = to;
        // Same clamp as in FadeIn: a target below the current alpha gives zero and nothing moves.
        alphaDifference = Mathf.Clamp01(targetAlpha - currentAlpha);
        fadeDirection = 1; // fading "in" means currentAlpha must rise
    }   

    public void FadeOut()
    {
        FadeOut(fadeDuration, 1);
    }

    public void FadeOut(float duration)
    {
        FadeOut(duration, 1);
    }

    public static void FadeInMain(float duration, float to)
    {
        GetInstance().FadeIn(duration, to);
    }

    public static void FadeInMain()
    {
        GetInstance().FadeIn();
    }

    public static void FadeInMain(float duration)
    {
        GetInstance().FadeIn(duration);
    }

    public static void FadeOutMain(float duration, float to)
    {
        GetInstance().FadeOut(duration, to);
    }

    public static void FadeOutMain()
    {
        GetInstance().FadeOut();
    }

    public static void FadeOutMain(float duration)
    {
        GetInstance().FadeOut(duration);
    }

    public static CameraFade GetInstance()
    {
        // Looked up by type name on Camera.main; when it is absent the error is logged and null is
        // returned to the caller.
        CameraFade instance = (CameraFade)Camera.main.GetComponent("CameraFade");

        if (instance == null)
        {
            Debug.LogError("No FadeInOut attached to the main camera.");
        }

        return instance;
    }

    /// <summary>
    /// 初期化する
    /// </summary>
    public void init()
    {
        // A one-pixel clear texture, used as the label content and as the background when no fade
        // texture was set.
        dummyTex = new Texture2D(1, 1);
        dummyTex.SetPixel(0, 0, Color.clear);

        if (fadeTexture)
        {
            backgroundStyle.normal.background = fadeTexture; // use the assigned texture
        }
        else
        {
            backgroundStyle.normal.background = dummyTex; // no texture was assigned, use dummy texture instead
        }

        // Resets the drawn alpha, so calling init again restarts the fade from startAlpha.
        currentAlpha = startAlpha;

        if (fadeIntoScene)
        {
            FadeIn();
        }

        cnt++;
    }

    /// <summary>
    /// Start
    /// </summary>
    public void Start()
    {

    }

    /// <summary>
    /// 計算する
    /// </summary>
    public void calc()
    {
        // Only steps while the alpha is still on the near side of the target for the current
        // direction.
        if ((fadeDirection == -1 && currentAlpha > targetAlpha) || (fadeDirection == 1 && currentAlpha < targetAlpha))
        {
            // Each frame moves by the share of the total difference that matches its time; fading
            // from 1 to 0 over 2 seconds at 0.02 seconds per frame lowers alpha by 0.01 per frame.
            currentAlpha += fadeDirection * alphaDifference * (Time.deltaTime / currentDuration);
            currentAlpha = Mathf.Clamp01(currentAlpha);
        }

        // Nothing is drawn once the alpha reaches 0. alphaColor keeps the zero RGB of new Color(),
        // and only its alpha changes.
        if (currentAlpha > 0)
        {
            alphaColor.a = currentAlpha;
            GUI.color = alphaColor;
            GUI.depth = guiDepth;
            // The rectangle starts 10 pixels beyond the top-left corner of the screen.
            GUI.Label(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), dummyTex, backgroundStyle);
        }
        // The exact comparison works because Clamp01 caps a rising alpha at exactly 1; nothing in
        // this class sets fadeEnd back to false.
        if (fadeDirection == 1 && currentAlpha == 1)
        {
            fadeEnd = true;
        }
    }

    /// <summary>
    /// OnGUI
    /// </summary>
    public void OnGUI()
    {

    }
}
