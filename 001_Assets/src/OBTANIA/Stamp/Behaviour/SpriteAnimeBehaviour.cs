/*
 * Drives a group of animated sprites as one activity. Awake sets up empty lists and a shared
 * keyframe, then calls Run, after which the Starting, Running and Ending coroutines take over.
 * Starting calls the subclass's Initialize, where sprites can be added through AddSprite, waits
 * one frame and starts every sprite. Running waits until no sprite is running, and Ending waits
 * one frame, destroys the sprites and then this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public abstract class SpriteAnimeBehaviour : ActivityBehaviour {

    private List<SpriteBehaviour> sprites;
    private List<AnimatableSpriteBehaviour> spriteAnimes;
    
    /// <summary>
    /// Created once in Awake and passed to every sprite by AddSprite, so all sprites hold the same
    /// instance.
    /// </summary>
    protected CommonKeyframe commonFrame { get; private set; }

    // 初期化
    protected abstract void Initialize();

    // 実行中であるか
    public bool isRunning {
        get {
            // True if any sprite is running; with no sprites it is false, so Running ends at once.
            foreach (AnimatableSpriteBehaviour sprite in spriteAnimes) {
                if (sprite.isRunning) {
                    return true;
                }
            }
            return false;
        }
    }

    // 初期化処理
    private void Awake() {
        sprites = new List<SpriteBehaviour>();
        spriteAnimes = new List<AnimatableSpriteBehaviour>();
        commonFrame = new CommonKeyframe();
        // Called only after the lists and keyframe exist, since the coroutines use them.
        Run();
    }

    // スプライトの作成
    protected AnimatableSpriteBehaviour AddSprite(Texture mainTexture = null, Texture overTexture = null) {

        // 既出のスプライトを奥に配置する
        foreach (SpriteBehaviour sprite in sprites) {
            // Each earlier sprite moves back one step, so the newest is in front; after three
            // calls, the first sprite has moved back twice.
            sprite.AddDepth();
        }

        // スプライトの作成
        SpriteBehaviour newSprite = (mainTexture != null) ? SpriteScreenBehaviour.CreateNewSprite(mainTexture) : SpriteScreenBehaviour.CreateNewSprite();
        AnimatableSpriteBehaviour newSpriteAnime = newSprite.gameObject.AddComponent<AnimatableSpriteBehaviour>();

        // オーバーテクスチャのセット
        if (overTexture != null) {
            newSprite.SetOverTexture(overTexture);
        }

        // スプライトのリストへの格納
        sprites.Add(newSprite);
        spriteAnimes.Add(newSpriteAnime);

        // 共通フレーム情報をスプライトに渡す
        newSpriteAnime.SetCommonKeyframe(commonFrame);

        // スプライトアニメを返却
        return newSpriteAnime;

    }

    // スプライトの作成
    protected AnimatableSpriteBehaviour AddSprite(String mainTexturePath = "", String overTexturePath = "") {
        Texture mainTexture = null;
        Texture overTexture = null;
        // A null or empty path leaves the texture null, which the Texture overload treats as no
        // texture.
        if (!String.IsNullOrEmpty(mainTexturePath)) {
            mainTexture = (Texture) Resources.Load(mainTexturePath);
        }
        if (!String.IsNullOrEmpty(overTexturePath)) {
            overTexture = (Texture) Resources.Load(overTexturePath);
        }
        return AddSprite(mainTexture, overTexture);
    }

    // スプライトの作成
    protected AnimatableSpriteBehaviour AddSprite() {
        return AddSprite(String.Empty, String.Empty);
    }

    // スプライトの実行
    protected void RunSprites() {
        foreach (AnimatableSpriteBehaviour sprite in spriteAnimes) {
            sprite.Run();
        }
    }

    // スプライトの削除
    protected void DeleteSprites() {
        foreach (SpriteBehaviour sprite in sprites) {
            UnityEngine.Object.Destroy(sprite.gameObject);
        }
        // Fresh lists keep isRunning and later calls from touching destroyed sprites.
        sprites = new List<SpriteBehaviour>();
        spriteAnimes = new List<AnimatableSpriteBehaviour>();
    }

    // Starting中
    protected sealed override IEnumerator Starting() {
        Initialize();
        yield return 0;
        RunSprites();
    }

    // Running中
    protected sealed override IEnumerator Running() {
        while (isRunning) {
            yield return 0;
        }
    }

    // Ending中
    protected sealed override IEnumerator Ending() {
        yield return 0;
        DeleteSprites();
        UnityEngine.Object.Destroy(gameObject);
    }

}
