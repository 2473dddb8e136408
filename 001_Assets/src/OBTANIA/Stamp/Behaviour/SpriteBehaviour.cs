/*
 * Per-sprite component that caches its material and transform and maps percent-based position and
 * size onto them. A texture sets baseSize through SpriteScreenBehaviour.ConvertTextureSize, and
 * UpdateScale sets localScale to baseSize times the scale factor, so the size and scale setters
 * all end there. UV, overlay, alpha and add-color values go to shader properties by name.
 */
using UnityEngine;

public class SpriteBehaviour : MonoBehaviour {

    private float _scale = 1;
    private Material myMaterial;
    private Transform myTransform;
    private Vector2 baseTexSize;
    private Vector2 baseSize;
    private int depth;

    // 初期化
    private void Awake() {
        // Reading renderer.material gives this renderer its own material instance, so property
        // changes here affect only this sprite.
        this.myMaterial = renderer.material;
        this.myTransform = transform;
    }

    // スクリーン座標を取得
    public Rect GetScreenRect() {
        throw new UnityException("This Function Is Not Supported");
    }

    // ベースのサイズを%で取得
    public Vector2 GetBaseSize() {
        // baseSize is held in screen units and converted back to percent here.
        return SpriteScreenBehaviour.ScreenToParcentPosition(baseSize);
    }

    // テクスチャの変更
    public virtual void SetTexture(Texture texture) {
        myMaterial.mainTexture = texture;
        baseTexSize = new Vector2(texture.width, texture.height);
        // The pixel size is converted to screen units with the default fit, and then the scale is
        // reapplied.
        baseSize = SpriteScreenBehaviour.ConvertTextureSize(baseTexSize);
        UpdateScale();
    }

    // UVのオフセット
    public virtual void SetUVOffset(Vector2 offset) {
        myMaterial.SetFloat("_MainTexOffsetX", offset.x);
        myMaterial.SetFloat("_MainTexOffsetY", offset.y);
    }

    // UVのサイズ
    public virtual void SetUVSize(Vector2 uvSize) {
        myMaterial.SetFloat("_MainTexSizeU", uvSize.x);
        myMaterial.SetFloat("_MainTexSizeV", uvSize.y);
    }

    // オーバーレイテクスチャの変更
    public virtual void SetOverTexture(Texture texture) {
        myMaterial.SetTexture("_AddTex", texture);
    }

    // オーバーレイテクスチャのオフセット
    public virtual void SetOverOffset(Vector2 offset) {
        myMaterial.SetFloat("_AddTexOffsetX", offset.x);
        myMaterial.SetFloat("_AddTexOffsetY", offset.y);
    }

    // 位置の変更
    public virtual void SetPosition(Vector2 position) {
        // depth becomes the z coordinate, so AddDepth only takes effect on the next call here.
        myTransform.localPosition = SpriteScreenBehaviour.ParcentToScreenPosition(position, depth);
    }

    // サイズの変更
    public virtual void SetBaseSize(Vector2 baseSize) {
        this.baseSize = (Vector2) SpriteScreenBehaviour.ParcentToScreenPosition(baseSize);
        UpdateScale();
    }

    // 幅のみの変更
    public virtual void SetBaseWidth(float newWidth) {
        Vector2 ratio = (Vector2) SpriteScreenBehaviour.ParcentToScreenPosition(new Vector2(newWidth, 0));
        // Keeps the aspect ratio: a 200x100 base given a width that converts to 400 becomes
        // 400x200.
        this.baseSize.y = this.baseSize.y / this.baseSize.x * ratio.x;
        this.baseSize.x = ratio.x;
        UpdateScale();
    }

    // 高さのみの変更
    public virtual void SetBaseHeight(float newHeight) {
        Vector2 ratio = (Vector2) SpriteScreenBehaviour.ParcentToScreenPosition(new Vector2(0, newHeight));
        // Keeps the aspect ratio, scaling the width by the change in height.
        this.baseSize.x = this.baseSize.x / this.baseSize.y * ratio.y;
        this.baseSize.y = ratio.y;
        UpdateScale();
    }

    // スケールの変更
    public virtual void SetScale(float scale) {
        this._scale = scale;
        UpdateScale();
    }

    // 透明度の変更
    public virtual void SetAlpha(float alpha) {
        myMaterial.SetFloat("_Alpha", alpha);
    }

    // 基本色の変更
    public virtual void SetBaseColor(Color color) {
        myMaterial.color = color;
    }

    // 乗算色の変更
    public virtual void SetAddColor(Color color) {
        myMaterial.SetColor("_AddColor", color);
    }

    // 深度を足す
    public void AddDepth() {
        depth++;
    }

    // スケールの更新
    private void UpdateScale() {
        // The scale multiplies both axes, e.g. a 100x50 base at scale 1.5 gives 150x75.
        myTransform.localScale = new Vector3(baseSize.x * _scale, baseSize.y * _scale, 1);
    }

}
