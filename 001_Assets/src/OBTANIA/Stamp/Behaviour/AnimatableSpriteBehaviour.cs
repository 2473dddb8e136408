/*
 * Drives a SpriteBehaviour on the same GameObject through eight KeyframeAnimation tracks:
 * position, scale, alpha, base color, add color, UV offset, UV size and overlay offset. Awake
 * hides the renderer and creates the tracks, and SetCommonKeyframe hands one CommonKeyframe to all
 * of them. Run starts every track, applies their current values once and only then shows the
 * renderer. After that, Unity's per-frame Update copies the value of each track whose isAnimated
 * is true into the matching sprite setter.
 */
using UnityEngine;

public class AnimatableSpriteBehaviour : MonoBehaviour {

    public SpriteBehaviour sprite { get; private set; }
    public KeyframeAnimation<Vector2> positionAnimation { get; private set; }
    public KeyframeAnimation<float> scaleAnimation { get; private set; }
    public KeyframeAnimation<float> alphaAnimation { get; private set; }
    public KeyframeAnimation<Color> baseColorAnimation { get; private set; }
    public KeyframeAnimation<Color> addColorAnimation { get; private set; }
    public KeyframeAnimation<Vector2> uvOffsetAnimation { get; private set; }
    public KeyframeAnimation<Vector2> uvSizeAnimation { get; private set; }
    public KeyframeAnimation<Vector2> overOffsetAnimation { get; private set; }

    // アニメーション中である事
    public bool isRunning {
        // Only the position, scale and alpha tracks count here, so color or UV tracks that are
        // still animating do not keep this true.
        get { return positionAnimation.isRunning || scaleAnimation.isRunning || alphaAnimation.isRunning; }
    }

    // 初期化
    protected void Awake() {
        this.sprite = GetComponent<SpriteBehaviour>();
        // Stays hidden until Run, so the sprite is not drawn before its first animated values are
        // applied.
        sprite.renderer.enabled = false;
        positionAnimation = new KeyframeAnimation<Vector2>();
        scaleAnimation = new KeyframeAnimation<float>();
        alphaAnimation = new KeyframeAnimation<float>();
        baseColorAnimation = new KeyframeAnimation<Color>();
        addColorAnimation = new KeyframeAnimation<Color>();
        uvOffsetAnimation = new KeyframeAnimation<Vector2>();
        uvSizeAnimation = new KeyframeAnimation<Vector2>();
        overOffsetAnimation = new KeyframeAnimation<Vector2>();
    }

    // 共通のキーフレーム情報をセットする
    public void SetCommonKeyframe(CommonKeyframe commonFrame) {
        // SpriteAnimeBehaviour passes its single CommonKeyframe to every sprite through this
        // method.
        positionAnimation.commonFrame = commonFrame;
        scaleAnimation.commonFrame = commonFrame;
        alphaAnimation.commonFrame = commonFrame;
        baseColorAnimation.commonFrame = commonFrame;
        addColorAnimation.commonFrame = commonFrame;
        uvOffsetAnimation.commonFrame = commonFrame;
        uvSizeAnimation.commonFrame = commonFrame;
        overOffsetAnimation.commonFrame = commonFrame;
    }

    // アニメーションの実行
    public void Run() {
        positionAnimation.Run();
        scaleAnimation.Run();
        alphaAnimation.Run();
        baseColorAnimation.Run();
        addColorAnimation.Run();
        uvOffsetAnimation.Run();
        uvSizeAnimation.Run();
        overOffsetAnimation.Run();
        // Update is called directly so the first frame's values are applied before the renderer is
        // switched on.
        Update();
        sprite.renderer.enabled = true;
    }

    // 更新
    private void Update() {
        // A track whose isAnimated is false leaves the sprite's current value untouched.
        if (positionAnimation.isAnimated) {
            sprite.SetPosition(positionAnimation.GetNowValue());
        }
        if (scaleAnimation.isAnimated) {
            sprite.SetScale(scaleAnimation.GetNowValue());
        }
        if (alphaAnimation.isAnimated) {
            sprite.SetAlpha(alphaAnimation.GetNowValue());
        }
        if (baseColorAnimation.isAnimated) {
            sprite.SetBaseColor(baseColorAnimation.GetNowValue());
        }
        if (addColorAnimation.isAnimated) {
            sprite.SetAddColor(addColorAnimation.GetNowValue());
        }
        if (uvOffsetAnimation.isAnimated) {
            sprite.SetUVOffset(uvOffsetAnimation.GetNowValue());
        }
        if (uvSizeAnimation.isAnimated) {
            sprite.SetUVSize(uvSizeAnimation.GetNowValue());
        }
        if (overOffsetAnimation.isAnimated) {
            sprite.SetOverOffset(overOffsetAnimation.GetNowValue());
        }
    }

}
