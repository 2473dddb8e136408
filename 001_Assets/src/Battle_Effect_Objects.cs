/*
 * Battle presentation components for a Unity scene: font slots, item logo display, fake lights
 * built from camera-facing emission layers, repeating light sequences for battle start, a sound
 * volume switch, and per-frame touch or mouse polling with card raycasting. Light colors flow
 * downward: Light_BattleStart, Lights_BattleStart and Light_FakeLight_Objects call SetColor or
 * SetAlpha on Light_Fake, which starts a timer whose current value its Update copies each frame to
 * the plane material and to Light_fake_Emission_Objects, which passes it on to every
 * Light_Fake_Emission layer. Item logos take a separate path: textures are loaded and sized in
 * Awake, then animated by timer objects each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Only holds font assets in seven sizes, assigned in the inspector; there is no logic here.
/// </summary>
public class Font_Effects : MonoBehaviour {
    public Font size14;
    public Font size20;
    public Font size21;
    public Font size26;
    public Font size34;
    public Font size36;
    public Font size50;
}

/// <summary>
/// Base for item logo effects. Awake loads a background and a title texture, plus a merge texture
/// when full paths are given, and sizes them against the client rect. Subclasses then make hidden
/// GUI copies through the CreateNew* methods, and the ending phase hides every copy once all of
/// their timers have stopped.
/// </summary>
public abstract class ItemLogo_Behavior : EffectBehavior {

    /// <summary>
    /// Z position given to the next title copy. It grows by one with each CreateNewTitleTexture
    /// call, so the first title sits at 0, the next at 1, while back and merge copies all sit at
    /// -1.
    /// </summary>
    int nowDepth = 0;

    //使いたいAssetsディレクトリを指定する
    private static string projectionPath = "item/production/";
    //ロゴが表示の基準となる画面上のY座標 デフォは70.33
    protected static float logoDefaultY = 70.33f;

    /// <summary>
    /// directoryName and fileName are used only when backFullPath is empty; the paths become
    /// projectionPath + directoryName + "/bg_" + fileName and the same with "/title_".
    /// </summary>
    public string directoryName;
    public string fileName;
    /// <summary>
    /// When backFullPath differs from string.Empty, all three full paths are loaded as given.
    /// Because the test compares with string.Empty, a null value also takes the full-path branch.
    /// </summary>
    public string backFullPath=string.Empty;
    public string titleFullPath=string.Empty;
    public string mergeFullPath=string.Empty;

	protected Texture2D backTexture;
    protected Texture2D titleTexture;
    /// <summary>
    /// Loaded only on the full-path branch. Otherwise it stays null, and mergeTextureRect keeps its
    /// default value.
    /// </summary>
    protected Texture2D mergeTexture;

    protected Rect backTextureRect;
    protected Rect titleTextureRect;
    protected Rect mergeTextureRect;

    protected ProgressOfTime waitInTime;

	/// <summary>
	/// Every copy made by CreateNewTexture is added here. TextureEnable and WaitDispLogoEnd walk
	/// this list.
	/// </summary>
	private List<BaseGUITexture> myTextures;

    /// <summary>
    /// The width and height of both loaded textures are read directly below, so Awake needs both
    /// assets to exist under the computed paths.
    /// </summary>
    void Awake() {
        if (backFullPath == string.Empty) {
            backTexture = Resources.Load( projectionPath + directoryName + "/bg_" + fileName) as Texture2D;
            titleTexture = Resources.Load(projectionPath + directoryName + "/title_" + fileName) as Texture2D;
        }
        else {
            backTexture = Resources.Load(backFullPath) as Texture2D;
            titleTexture = Resources.Load(titleFullPath) as Texture2D;
            mergeTexture = Resources.Load(mergeFullPath) as Texture2D;
        }

        backTextureRect = new Rect();
        // The background spans the full client width and keeps its aspect ratio. For example, a
        // 640x200 texture in a 1280-wide client rect gets a height of 200*(1280/640)=400.
        backTextureRect.width = CommonFunc.GetClientRect().width;
        backTextureRect.height = backTexture.height * (backTextureRect.width / backTexture.width);
        // Horizontal centering; since the width equals the client width, x ends up at xMin.
        backTextureRect.x = CommonFunc.GetClientRect().xMin + ((CommonFunc.GetClientRect().width / 2f) - (backTextureRect.width / 2f));
        // The vertical center sits at logoDefaultY percent of the client height. With a height of
        // 1000 that center is 703.3, so a 400-high background gets y = yMin + 703.3 - 200 = yMin +
        // 503.3.
        backTextureRect.y = CommonFunc.GetClientRect().yMin + ((CommonFunc.GetClientRect().height/100 * logoDefaultY) - (backTextureRect.height / 2f));

        titleTextureRect = new Rect();
        // The title is scaled by the background's factor on each axis, so it keeps its size
        // relative to the background art. A 320x100 title with the background above becomes
        // 640x200.
        titleTextureRect.width = titleTexture.width * (backTextureRect.width / backTexture.width);
        titleTextureRect.height = titleTexture.height * (backTextureRect.height / backTexture.height);
        titleTextureRect.x = CommonFunc.GetClientRect().xMin + ((CommonFunc.GetClientRect().width / 2f) - (titleTextureRect.width / 2f));
        // The title uses the same center line as the background, so both share a vertical center.
        titleTextureRect.y = CommonFunc.GetClientRect().yMin + ((CommonFunc.GetClientRect().height / 100f * logoDefaultY) - (titleTextureRect.height / 2f));

        // Unity's object-to-bool test is false when no merge texture was loaded; when one was
        // loaded, the merge copy reuses the background rect.
        if (mergeTexture) {
            mergeTextureRect = backTextureRect;
        }
        waitInTime = ProgressOfTime.Instantiate<ProgressOfTime>( transform );

        // The list is created at the end of Awake, so the CreateNew* methods can only run after
        // Awake.
        myTextures = new List<BaseGUITexture>();
	}

    /// <summary>
    /// Clones the shared template through Effects.itemLogoEffects.baseGUITexture and parents it
    /// here. It passes the texture, rect and logoDefaultY to SetTexture, then registers the copy so
    /// TextureEnable and the end wait include it.
    /// </summary>
    BaseGUITexture CreateNewTexture(Texture2D texture , Rect pixelInset) {
        // 本体複製
        var copy = (BaseGUITexture)Instantiate(Effects.itemLogoEffects.baseGUITexture);
        copy.transform.parent = transform;
        copy.SetTexture(texture, pixelInset,logoDefaultY);
        myTextures.Add(copy);
        return copy;
    }

    protected BaseGUITexture CreateNewBackTexture() {
        var copy = CreateNewTexture(backTexture, backTextureRect);
        // Background copies sit at z -1, below the 0, 1, 2… values given to title copies.
        copy.transform.position = new Vector3(0,0,-1);
        // Every copy starts hidden; TextureEnable(true) shows them all together.
        copy.guiTexture.enabled = false;

        return copy;
    }
    protected BaseGUITexture CreateNewTitleTexture() {
        var copy = CreateNewTexture(titleTexture, titleTextureRect);
        // The current depth is used first and then incremented, so each new title gets a larger z
        // than the one before.
        copy.transform.position = new Vector3(0, 0, nowDepth);
        nowDepth++;
        copy.guiTexture.enabled = false;
        return copy;
    }
    /// <summary>
    /// Uses mergeTextureRect, which holds the background rect only when a merge texture was loaded
    /// in Awake.
    /// </summary>
    protected BaseGUITexture CreateNewMergeTexture() {
        var copy = CreateNewTexture(mergeTexture, mergeTextureRect);
        copy.transform.position = new Vector3(0, 0, -1);
        copy.guiTexture.enabled = false;
        return copy;
    }

    /// <summary>
    /// Sets the enabled flag on every registered copy in a single pass.
    /// </summary>
    protected void TextureEnable(bool enable) {
        foreach (BaseGUITexture myTexture in myTextures) {
            myTexture.guiTexture.enabled = enable;
        }
    }

    /// <summary>
    /// The base main phase yields one zero-second wait and then ends.
    /// </summary>
    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// WaitDispLogoEnd runs as its own coroutine, so this ending phase returns after one zero wait
    /// and does not wait for the logo animations itself.
    /// </summary>
    protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
        StartCoroutine(WaitDispLogoEnd());
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Waits on the copies in list order. For each copy it yields frame by frame until its color,
    /// rect, flash and shock timers all report not running, then moves on. Only after the last copy
    /// are all copies disabled; an empty list hides at once.
    /// </summary>
    protected IEnumerator<WaitForSeconds> WaitDispLogoEnd() {
        foreach (BaseGUITexture nowTexture in myTextures) {
            while (nowTexture.colorInTime.isRunning || nowTexture.rectInTime.isRunning || nowTexture.flashInTime.isRunning || nowTexture.shockInTime.isRunning) {
                yield return new WaitForSeconds(0f);
            }
        }
        //終了後に非表示
        TextureEnable(false);
    }

}

/// <summary>
/// Logo effect built from three GUITextures. StartEffect sets the images and rects. The main
/// coroutine fades the background and title to 0.5 alpha while the title slides in from the right,
/// then loops to serve Flash requests. The ending slides the title out to the left while everything
/// fades.
/// </summary>
public class ItemLogo_Effects : EffectBehavior {

    /// <summary>
    /// ItemLogo_Behavior clones this template through Effects.itemLogoEffects.baseGUITexture.
    /// </summary>
    public BaseGUITexture baseGUITexture;
    public GUITexture backTexture;
    public GUITexture titleTexture;
    public GUITexture flashTexture;

    ValueInTime backAlphaInTime;
    ValueInTime titleAlphaInTime;
    RectInTime titleRectInTime;
    /// <summary>
    /// StartEffect sets these rects: the stay rect is the centered title, and the start and end
    /// rects are shifted one title width to the right and to the left.
    /// </summary>
    Rect titleStartRect;
    Rect titleStayRect;
    Rect titleEndRect;

    /// <summary>
    /// A flash runs as two timers in sequence, alpha 0→1 over Flash's startTime and then 1→0 over
    /// endTime; the main coroutine chains them.
    /// </summary>
    ValueInTime flashStartAlphaInTime;
    ValueInTime flashEndAlphaInTime;

    /// <summary>
    /// Same sizing as StartEffect, but it takes the full screen instead of a client rect and
    /// centers on both axes. It sets textures and insets only and starts no animation.
    /// </summary>
    public void SetBaseTextures(Texture2D newBackTexture , Texture2D newTitleTexture) {
        backTexture.texture = newBackTexture;
        Rect newBackTextureRect = new Rect();
        newBackTextureRect.width = Screen.width;
        newBackTextureRect.height = newBackTexture.height * (newBackTextureRect.width / newBackTexture.width);
        newBackTextureRect.x = Screen.width / 2 - newBackTextureRect.width / 2;
        newBackTextureRect.y = Screen.height / 2 - newBackTextureRect.height / 2;
        backTexture.pixelInset = newBackTextureRect;

        titleTexture.texture = newTitleTexture;
        Rect newTitleTextureRect = new Rect();
        // Both title dimensions use the width factor. This equals the height factor because the
        // background rect keeps its aspect ratio.
        newTitleTextureRect.width = newTitleTexture.width * (newBackTextureRect.width / newBackTexture.width);
        newTitleTextureRect.height = newTitleTexture.height * (newBackTextureRect.width / newBackTexture.width);
        newTitleTextureRect.x = Screen.width / 2 - newTitleTextureRect.width / 2;
        newTitleTextureRect.y = Screen.height / 2 - newTitleTextureRect.height / 2;
        titleTexture.pixelInset = newTitleTextureRect;
    }

    /// <summary>
    /// Returns a new Instantiate clone of the GUITexture on each call.
    /// </summary>
    public GUITexture CreateBackTexture() {
        return (GUITexture)Instantiate(backTexture);
    }

    public GUITexture CreateTitleTexture() {
        return (GUITexture)Instantiate(titleTexture);
    }

    /// <summary>
    /// All timers are children of this object. Both flash timers get the same name. Their fixed 0→1
    /// and 1→0 ranges are set here, while their durations come from Flash.
    /// </summary>
    void Awake() {
        backAlphaInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
        backAlphaInTime.name = "backAlphaInTime";

        titleAlphaInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
        titleAlphaInTime.name = "titleAlphaInTime";

        titleRectInTime = ProgressOfTime.Instantiate<RectInTime>(transform);
        titleRectInTime.name = "titleRectInTime";

        flashStartAlphaInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
        flashStartAlphaInTime.name = "flashAlphaInTime";
        flashStartAlphaInTime.startValue = 0;
        flashStartAlphaInTime.endValue = 1;

        flashEndAlphaInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
        flashEndAlphaInTime.name = "flashAlphaInTime";
        flashEndAlphaInTime.startValue = 1;
        flashEndAlphaInTime.endValue = 0;
    }

    /// <summary>
    /// The flash alpha is zeroed so it stays invisible until the main loop writes the rising
    /// timer's value. Only the rising timer starts here; the falling one is started by the main
    /// loop once it sees the rising one complete.
    /// </summary>
    public void Flash( float startTime , float endTime , Color newColor ) {
        newColor.a = 0;
        flashTexture.color = newColor;
        flashStartAlphaInTime.totalTime = startTime;
        flashEndAlphaInTime.totalTime = endTime;
        flashStartAlphaInTime.StartProgress();
    }

    public void StartEffect( Texture2D newBackTexture , Texture2D newTitleTexture ) {
        backTexture.texture = newBackTexture;
        titleTexture.texture = newTitleTexture;
        // The flash uses the title image, so the flash has the title's shape.
        flashTexture.texture = newTitleTexture;

        Rect newBackTextureRect = new Rect();
        newBackTextureRect.width = Screen.width;
        newBackTextureRect.height = newBackTexture.height * (newBackTextureRect.width / newBackTexture.width);
        newBackTextureRect.x = Screen.width / 2 - newBackTextureRect.width / 2;
        newBackTextureRect.y = Screen.height / 2 - newBackTextureRect.height / 2;
        backTexture.pixelInset = newBackTextureRect;

        Rect newTitleTextureRect = new Rect();
        newTitleTextureRect.width = newTitleTexture.width * (newBackTextureRect.width / newBackTexture.width);
        newTitleTextureRect.height = newTitleTexture.height * (newBackTextureRect.width / newBackTexture.width);
        newTitleTextureRect.x = Screen.width / 2 - newTitleTextureRect.width / 2;
        newTitleTextureRect.y = Screen.height / 2 - newTitleTextureRect.height / 2;
        titleTexture.pixelInset = newTitleTextureRect;

        titleStartRect = newTitleTextureRect;
        titleStayRect = newTitleTextureRect;
        titleEndRect = newTitleTextureRect;

        // Example: a 640-wide title at x 320 starts at x 960 and leaves toward x -320.
        titleStartRect.x += newTitleTextureRect.width;
        titleEndRect.x -= newTitleTextureRect.width;

        flashTexture.pixelInset = newTitleTextureRect;

        BaseStartEffect();
    }

    /// <summary>
    /// Intro: background and title fade from 0 to 0.5 over one second while the title slides from
    /// the start rect to the stay rect. The flash texture follows the title rect but is held at
    /// alpha 0. The loop ends when both alpha timers stop.
    /// </summary>
    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
        Color flashColor = flashTexture.color;
        flashColor.a = 0;
        flashTexture.color = flashColor;

        float nowTime = 1f;
        backAlphaInTime.StartProgress(0, 0.5f, nowTime);
        titleAlphaInTime.StartProgress(0, 0.5f, nowTime);
        titleRectInTime.StartProgress(titleStartRect, titleStayRect, nowTime);

        while (backAlphaInTime.isRunning || titleAlphaInTime.isRunning) {
            SetAlpha(backTexture, backAlphaInTime.nowValue);
            SetAlpha(titleTexture, titleAlphaInTime.nowValue);
            titleTexture.pixelInset = titleRectInTime.nowRect;
            flashTexture.pixelInset = titleRectInTime.nowRect;
            yield return new WaitForSeconds(0f);
        }

        // This loop never exits on its own and polls the flash timers each frame. While the rising
        // timer runs, its value becomes the flash alpha. On completion it is stopped and the
        // falling timer started; that value is then written until it too completes and is stopped.
        while (true) {
            if (flashStartAlphaInTime.isRunning) {
                SetAlpha(flashTexture, flashStartAlphaInTime.nowValue);
            }
            if (flashStartAlphaInTime.isCompleted) {
                flashStartAlphaInTime.StopProgress();
                flashEndAlphaInTime.StartProgress();
            }

            if (flashEndAlphaInTime.isRunning) {
                SetAlpha(flashTexture, flashEndAlphaInTime.nowValue);
            }
            if (flashEndAlphaInTime.isCompleted) {
                flashEndAlphaInTime.StopProgress();
            }
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// Ending: the background fades 0.5→0 over 1 s and the title over 0.7 s, while the title slides
    /// to the end rect over 1 s. The loop lasts as long as the rect timer runs.
    /// </summary>
    protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
        float nowTime = 1f;
        backAlphaInTime.StartProgress(0.5f, 0, nowTime);
        titleAlphaInTime.StartProgress(0.5f, 0, nowTime*0.7f);
        titleRectInTime.StartProgress(titleStayRect, titleEndRect, nowTime);

        while (titleRectInTime.isRunning) {
            SetAlpha(backTexture, backAlphaInTime.nowValue);
            SetAlpha(titleTexture, titleAlphaInTime.nowValue);

            //titleTextureとflashTextureがdepthの関係で下のほうが濃く映る方法がわからん
            float titleAlpha = titleAlphaInTime.nowValue;
            // The flash alpha is capped at the smaller of the title alpha and the falling flash
            // value, so the flash never shows stronger than the fading title. For example, title
            // 0.2 and flash 0.6 give 0.2.
            float flashAlpha = flashEndAlphaInTime.nowValue;
            if (titleAlpha < flashAlpha) {
                SetAlpha(flashTexture, titleAlpha);
            }
            else {
                SetAlpha(flashTexture, flashAlpha);
            }

            titleTexture.pixelInset = titleRectInTime.nowRect;
            flashTexture.pixelInset = titleRectInTime.nowRect;
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// Color is a struct, so it is read, changed and written back to alter only alpha.
    /// </summary>
    void SetAlpha(GUITexture texture, float newAlpha) {
        Color nowColor = texture.color;
        nowColor.a = newAlpha;
        texture.color = nowColor;
    }
}

/// <summary>
/// Pairs a plane renderer with an emission layer group. SetColor and SetAlpha start timers, and
/// Update applies their current values to both every frame while they run.
/// </summary>
public class Light_Fake : MonoBehaviour {

	public Renderer planeLight;
    public Light_fake_Emission_Objects emissionLightObjects;

    ColorInTime colorInTime;
    ValueInTime alphaInTime;

	void Awake() {
		colorInTime = ProgressOfTime.Instantiate<ColorInTime>(transform);
        alphaInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
	}

    public void Visible(bool visible) {
        emissionLightObjects.Visible(visible);
    }

    /// <summary>
    /// With time &gt; 0 the color tweens from the plane's current color. Otherwise it snaps the
    /// plane and emissions to the new color at once and still starts a zero-length timer. The timer
    /// is returned so callers can poll it.
    /// </summary>
    public ProgressOfTime SetColor(Color newColor, float time) {
        if (time > 0) {
            colorInTime.startColor = planeLight.material.color;
        }
        else {
            colorInTime.startColor = newColor;
            planeLight.material.color = newColor;
            emissionLightObjects.SetColor(newColor);
        }
        colorInTime.endColor = newColor;
        colorInTime.totalTime = time;

        colorInTime.StartProgress();

        return colorInTime;
    }

    /// <summary>
    /// The alpha tween starts from the last value recorded by the emission group's GetAlpha, not
    /// from the plane material.
    /// </summary>
    public ProgressOfTime SetAlpha(float newAlpha, float time) {
        if (time > 0) {
            alphaInTime.startValue = emissionLightObjects.GetAlpha();
        }
        else {
            alphaInTime.startValue = newAlpha;
            emissionLightObjects.SetAlpha(newAlpha);
        }
        alphaInTime.endValue = newAlpha;
        alphaInTime.totalTime = time;

        alphaInTime.StartProgress();

        return alphaInTime;
    }

    void Update() {
        UpdateColor();
        UpdateAlpha();
    }

    void UpdateColor() {
        if (!colorInTime.isRunning) {
            return;
        }
        planeLight.material.color = colorInTime.nowColor;
        emissionLightObjects.SetColor(colorInTime.nowColor);
    }

    void UpdateAlpha() {
        if (!alphaInTime.isRunning) {
            return;
        }
        emissionLightObjects.SetAlpha(alphaInTime.nowValue);
    }
}

/// <summary>
/// A single emission layer that turns to face the main camera every frame. Its alpha is written to
/// the material's "_Alpha" float reduced by the layer's own subtractAlpha.
/// </summary>
public class Light_Fake_Emission : MonoBehaviour {

    public float subtractAlpha {
        get;
        set;
    }

    Material myMaterial;

    void Awake() {
        myMaterial = renderer.material;
    }

    public void SetColor(Color newColor) {
        myMaterial.color = newColor;
    }

    public void SetAlpha(float newAlpha) {
        // Example: alpha 0.5 on a layer with subtractAlpha 0.2 writes 0.3.
        myMaterial.SetFloat("_Alpha", newAlpha - subtractAlpha);
    }

    void Update() {
        UpdateLookAt();
    }

    void UpdateLookAt() {
        transform.LookAt(Effects.CameraEffects.mainCamera.transform);
    }
}

/// <summary>
/// Builds a stack of emission layers in Awake that grow larger and fainter outward; color and alpha
/// calls reach every layer.
/// </summary>
public class Light_fake_Emission_Objects : MonoBehaviour {
    public int lightCount;
    public float addScale;
    public float addPosition;
    public float subtractAlpha;
    public GameObject emissionLightPrefab;

    List<Light_Fake_Emission> emissionLights;

    float nowAlpha;

    void Awake() {
        emissionLights = new List<Light_Fake_Emission>();

        Vector3 nextPos = new Vector3(0, 0, 0);
        Vector3 nextScale = new Vector3(1, 1, 1);
        float nextAlpha = 0;

        // Each layer moves along local z by addPosition times the previous scale, then grows and
        // accumulates subtractAlpha. With addPosition 0.1, addScale 0.5, subtractAlpha 0.1 and
        // three lights: z is 0.1, 0.25, 0.45; scale 1.5, 2.0, 2.5; subtract 0.1, 0.2, 0.3.
        for (int i = 0; i < lightCount; i++) {
            nextPos.z += addPosition * nextScale.x;
            nextScale.x += addScale;
            nextScale.y += addScale;
            nextScale.z += addScale;
            nextAlpha += subtractAlpha;

            GameObject copyObj = (GameObject)Instantiate(emissionLightPrefab);
            // The prefab must carry a Light_Fake_Emission component, since the copy is configured
            // through it.
            Light_Fake_Emission copy = copyObj.GetComponent<Light_Fake_Emission>();
            copy.transform.parent = transform;
            copy.transform.localPosition = nextPos;
            copy.transform.localScale = nextScale;
            copy.subtractAlpha = nextAlpha;
            emissionLights.Add(copy);

            // Every layer made so far is hidden, so the whole stack is hidden after Awake until
            // Visible(true) is called.
            Visible(false);
        }
    }

    public void Visible(bool visible) {
        foreach (Light_Fake_Emission emissionLight in emissionLights) {
            // Disabling the script also stops its camera-facing Update, not just the drawing.
            emissionLight.enabled = visible; //スイッチ
            emissionLight.renderer.enabled = visible; //レンダラー
        }
    }

    public void SetColor(Color newColor) {
        foreach (Light_Fake_Emission emissionLight in emissionLights) {
            emissionLight.SetColor(newColor);
        }
    }

    public void SetAlpha(float newAlpha) {
        foreach (Light_Fake_Emission emissionLight in emissionLights) {
            emissionLight.SetAlpha(newAlpha);
        }
        // Caches the value before each layer's subtraction; GetAlpha returns it as the starting
        // point for alpha tweens.
        nowAlpha = newAlpha;
    }

    public float GetAlpha() {
        return nowAlpha;
    }
}


// ライトエフェクトの実体
public class Lights_BattleStart : EffectBehavior {
    public Light_Fake CeilingLight1;
    public Light_Fake CeilingLight2;
    public Light_Fake FloorLight1;
    public Light_Fake FlootLight2;

    /// <summary>
    /// Shows all four lights. No starting colors are snapped, so the first tween starts from
    /// whatever color each plane already has.
    /// </summary>
    public override  void StartEffect() {
        CeilingLight1.Visible(true);
        CeilingLight2.Visible(true);
        FloorLight1.Visible(true);
        FlootLight2.Visible(true);

        BaseStartEffect();
    }

    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
        // Each step tweens over flashTime and then waits the same time, so each color is reached
        // just as the next tween starts, with the blue/white pairs swapping every second
        // indefinitely.
        float flashTime = 1f;

        while (true) {
            //精度は時間的にここでよしとしましょう！
            CeilingLight1.SetColor(Color.blue, flashTime);
            CeilingLight2.SetColor(Color.white, flashTime);
            FloorLight1.SetColor(Color.blue, flashTime);
            FlootLight2.SetColor(Color.white, flashTime);
            yield return new WaitForSeconds(flashTime);

            CeilingLight1.SetColor(Color.white, flashTime);
            CeilingLight2.SetColor(Color.blue, flashTime);
            FloorLight1.SetColor(Color.white, flashTime);
            FlootLight2.SetColor(Color.blue, flashTime);
            yield return new WaitForSeconds(flashTime);
        }
    }

    /// <summary>
    /// Hides all four lights; the color timers are not stopped here.
    /// </summary>
    protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
        CeilingLight1.Visible(false);
        CeilingLight2.Visible(false);
        FloorLight1.Visible(false);
        FlootLight2.Visible(false);

        yield return new WaitForSeconds(0f);
    }

}

/// <summary>
/// Collects the Light_FakeLights component of each direct child in Awake, in child order, and
/// forwards every call to all of them. A child without the component adds a null entry.
/// </summary>
public class Light_FakeLight_Objects : MonoBehaviour {

    public List<Light_FakeLights> lightObjects {
        get;
        private set;
    }

    void Awake() {
        lightObjects = new List<Light_FakeLights>();

        for (int i = 0; i < transform.childCount; i++) {
            lightObjects.Add(transform.GetChild(i).GetComponent<Light_FakeLights>());
        }
    }

    public void Visible( bool visible ) {
        foreach (Light_FakeLights lightObject in lightObjects) {
            lightObject.Visible(visible);
        }
    }

    public void StopLighting() {
        foreach (Light_FakeLights lightObject in lightObjects) {
            lightObject.StopLighting();
        }
    }

    /// <summary>
    /// Every group starts its own rotation with the same settings, so the groups chase in parallel.
    /// </summary>
    public void RotateLighting(int count, float time, Color baseColor, Color flashColor) {
        foreach (Light_FakeLights lightObject in lightObjects) {
            lightObject.RotateLighting(count,time,baseColor, flashColor);
        }
    }

    public void SetColor(Color newColor , float time) {
        foreach (Light_FakeLights lightObject in lightObjects) {
            lightObject.SetColor(newColor, time);
        }
    }

    public void SetAlpha(float newAlpha, float time) {
        foreach (Light_FakeLights lightObject in lightObjects) {
            lightObject.SetAlpha(newAlpha,time);
        }
    }
}

public class Light_FakeLights : MonoBehaviour {

    /// <summary>
    /// The list order is the order in which the chase lights each lamp.
    /// </summary>
    public List<Light_Fake> fakeLights;

    int rotateCount;
    int rotateValue;
    float rotateFlashTime;
    Color rotateBaseColor;
    Color rotateFlashColor;
    ValueInTime rotateInTime;

    void Awake() {
        rotateInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
    }

    public void Visible(bool visible) {
        foreach (Light_Fake fakeLight in fakeLights) {
            fakeLight.Visible(visible);
        }
    }

    public void SetColor(Color newColor , float time) {
        foreach (Light_Fake fakeLight in fakeLights) {
            fakeLight.SetColor(newColor,time);
        }
    }

    public void SetAlpha(float newAlpha, float time) {
        foreach (Light_Fake fakeLight in fakeLights) {
            fakeLight.SetAlpha(newAlpha,time);
        }
    }

    /// <summary>
    /// Starts a chase: rotateInTime counts 0 → fakeLights.Count over time, so each lamp gets
    /// time/Count per step; with 4 lamps and 2 s, each step is 0.5 s. Lamp 0 snaps to the flash
    /// color while the others tween to base. Returns the timer.
    /// </summary>
    public ProgressOfTime RotateLighting(int count, float time,Color baseColor, Color flashColor) {
        rotateCount = count;
        rotateValue = 0;
        rotateFlashTime = time/fakeLights.Count;
        rotateBaseColor = baseColor;
        rotateFlashColor = flashColor;

        rotateInTime.StartProgress(0, fakeLights.Count, time);

        for(int i=0;i<fakeLights.Count;i++){
            if (i == 0) {
                fakeLights[i].SetColor(rotateFlashColor, 0);
                fakeLights[i].SetAlpha(0.5f, 0);
            }
            else {
                fakeLights[i].SetColor(rotateBaseColor, rotateFlashTime);
                fakeLights[i].SetAlpha(0.5f, rotateFlashTime);
            }
        }

        return rotateInTime;
    }

    /// <summary>
    /// Only the rotation timer stops; color tweens already started on each lamp keep running.
    /// </summary>
    public void StopLighting() {
        rotateInTime.Stop();
    }

    /// <summary>
    /// When a pass completes with rounds left, it decrements and restarts. Setting rotateValue to
    /// -1 lets index 0 fire again, since a value of 0 exceeds -1. A count of 2 gives the first pass
    /// plus up to two restarts.
    /// </summary>
    void Update() {
        if ( rotateCount > 0 && rotateInTime.isCompleted ) {
            rotateCount--;
            rotateValue = -1;
            rotateInTime.StartProgress();
        }

        if (rotateInTime.isRunning) {
            // The timer value is truncated, so 1.7 picks lamp 1. A final value equal to Count
            // matches no index, and every lamp then tweens to base.
            int nowvalue = (int)rotateInTime.nowValue;
            if (nowvalue > rotateValue) {
                rotateValue = nowvalue;
                      
                for (int i = 0; i < fakeLights.Count;i++){
                    if (i == rotateValue ) {
                        fakeLights[i].SetColor(rotateFlashColor,rotateFlashTime);
                        fakeLights[i].SetAlpha(0.5f, rotateFlashTime);
                    }
                    else {
                        fakeLights[i].SetColor(rotateBaseColor, rotateFlashTime);
                        fakeLights[i].SetAlpha(0.5f, rotateFlashTime);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Each frame the object turns toward the camera only around its vertical axis. Zeroing x and z
/// leaves just the height difference, so the look target is the camera's x and z at the object's
/// own height.
/// </summary>
public class Light_Fluorescent : MonoBehaviour {

	void Update () {
        Vector3 diff = Effects.CameraEffects.mainCamera.transform.position - transform.position;
        diff.x = diff.z = 0;
		transform.LookAt(Effects.CameraEffects.mainCamera.transform.position - diff);
	}

}

/// <summary>
/// Runs the same endless blue/white swap as Lights_BattleStart, but StartEffect first snaps the
/// starting colors with zero time so the first tween has a known origin. Visible toggles all four
/// lights.
/// </summary>
public class Light_BattleStart : EffectBehavior{
    public Light_Fake CeilingLight1;
    public Light_Fake CeilingLight2;
    public Light_Fake FloorLight1;
    public Light_Fake FlootLight2;

    public void Visible(bool visible) {
        CeilingLight1.Visible(visible);
        CeilingLight2.Visible(visible);
        FloorLight1.Visible(visible);
        FlootLight2.Visible(visible);
    }

    public override void StartEffect() {
        CeilingLight1.Visible(true);
        CeilingLight2.Visible(true);
        FloorLight1.Visible(true);
        FlootLight2.Visible(true);

        CeilingLight1.SetColor(Color.white, 0);
        CeilingLight2.SetColor(Color.blue, 0);
        FloorLight1.SetColor(Color.white, 0);
        FlootLight2.SetColor(Color.blue, 0);

        BaseStartEffect();
    }

    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
        float flashTime = 1f;

        while (true) {
            //精度は時間的にここでよしとしましょう！
            CeilingLight1.SetColor(Color.blue, flashTime);
            CeilingLight2.SetColor(Color.white, flashTime);
            FloorLight1.SetColor(Color.blue, flashTime);
            FlootLight2.SetColor(Color.white, flashTime);
            yield return new WaitForSeconds(flashTime);

            CeilingLight1.SetColor(Color.white, flashTime);
            CeilingLight2.SetColor(Color.blue, flashTime);
            FloorLight1.SetColor(Color.white, flashTime);
            FlootLight2.SetColor(Color.blue, flashTime);
            yield return new WaitForSeconds(flashTime);
        }
    }

    protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
        CeilingLight1.Visible(false);
        CeilingLight2.Visible(false);
        FloorLight1.Visible(false);
        FlootLight2.Visible(false);

        yield return new WaitForSeconds(0f);
    }
}

public class Sound_Effects : MonoBehaviour {

    public AudioSource BattleStart;
    public AudioSource CardOpen;
    public AudioSource CardRotation;
    public AudioSource Change;
    public AudioSource Double;
    public AudioSource HighAndLow;
    public AudioSource Lose;
    public AudioSource Numer0n;
    public AudioSource Shuffle;
    public AudioSource Slash;
    public AudioSource Target;
    public AudioSource Win;
    
    /// <summary>
    /// Switches all twelve sources between volume 1 and 0; playback itself is not stopped or
    /// paused.
    /// </summary>
    public void EnableSound( bool enable ) {
        float vol;
        if (enable) {
            vol = 1f;
        }
        else {
            vol = 0f;
        }
        BattleStart.volume = vol;
        CardOpen.volume = vol;
        CardRotation.volume = vol;
        Change.volume = vol;
        Double.volume = vol;
        HighAndLow.volume = vol;
        Lose.volume = vol;
        Numer0n.volume = vol;
        Shuffle.volume = vol;
        Slash.volume = vol;
        Target.volume = vol;
        Win.volume = vol;
    }

}

/// <summary>
/// Polls input each frame, using the mouse in the editor or the Windows player and touch elsewhere.
/// It then raycasts for a card under the pointer; the getters return the values from the latest
/// update.
/// </summary>
public class Touch_Effects : MonoBehaviour {

    /// <summary>
    /// Counts consecutive frames the pointer has been held, so 1 means the first frame of a press;
    /// it resets to 0 on release.
    /// </summary>
    int touchCount;
    Vector2 touchPosition;
    Vector2 deltaPosition;

    bool isTouchCard;
    RaycastHit touchCard;

    public int GetTouchCount() {
        return touchCount;
    }

    public Vector2 GetTouchPosition() {
        return touchPosition;
    }

    public Vector2 GetDeltaPosition() {
        return deltaPosition;
    }

    /// <summary>
    /// Strict inequalities, so a point on an edge is outside. The comparison is in screen
    /// coordinates with a bottom-left origin.
    /// </summary>
    public bool GetRectConf( Rect collision ) {
        return (collision.xMin < touchPosition.x && touchPosition.x < collision.xMax && collision.yMin < touchPosition.y && touchPosition.y < collision.yMax);
    }

    /// <summary>
    /// The GUI rect uses a top-left origin, so y is flipped first: with Screen.height 800, a touch
    /// at y 100 is tested as 700.
    /// </summary>
    public bool GetGUIRectConf( Rect collision ) {
        return (collision.xMin < touchPosition.x && touchPosition.x < collision.xMax && collision.yMin < Screen.height - touchPosition.y && Screen.height - touchPosition.y < collision.yMax);
    }

    
    /// <summary>
    /// Returns the card held by the Card_Object_Collider on the last hit collider, or null when the
    /// last raycast missed.
    /// </summary>
    public Card_Object GetTouchCard() {
        if (isTouchCard) {
            return touchCard.collider.gameObject.GetComponent<Card_Object_Collider>().card;
        }

        return null;
    }

    void Update() {
        if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
            MouseUpdate();
        }
        else {
            TouchUpdate();
        }

        CardTouchUpdate();
    }

    void TouchUpdate() {
        if (Input.touchCount > 0) {
            touchCount++;
            // The delta is taken before touchPosition is updated. touchPosition is not reset on
            // release, so the first frame of a new press measures from where the previous press
            // ended.
            deltaPosition = Input.GetTouch(0).position - touchPosition;
            touchPosition = Input.GetTouch(0).position;
        }
        else {
            touchCount = 0;
        }
    }

    void MouseUpdate() {
        if (Input.GetMouseButton(0)) {
            touchCount++;
            // The stored Vector2 is cast to Vector3 to subtract from mousePosition; assigning the
            // result to a Vector2 drops z.
            deltaPosition = Input.mousePosition - (Vector3)touchPosition;
            touchPosition = Input.mousePosition;
        }
        else {
            touchCount = 0;
        }

    }

    void CardTouchUpdate() {
        // The ray always comes from Input.mousePosition on every platform. It reaches 10 units and
        // only hits colliders on layer 12.
        Ray camerapos = Effects.CameraEffects.mainCamera.ScreenPointToRay( Input.mousePosition );
        RaycastHit hit;

        isTouchCard = Physics.Raycast(camerapos, out hit, 10f, 1<<12);
        if (isTouchCard) {
            touchCard = hit;
        }
    }
}
