/*
 * Sets the two sizes the base class scales sprites between: the fixed development client size and
 * the device screen in pixels.
 */
using UnityEngine;

// スプライトを表示する画面（正射影カメラに付ける）
// 開発時の画面サイズ（クライアントサイズ）に対して、端末の画面サイズでスプライトの位置と大きさを決める
[RequireComponent(typeof(Camera))]
public class SpriteScreen : SpriteScreenBehaviour {

    // スクリーンサイズの初期化
    protected override void InitializeScreenSize() {
        developSize = new Vector2(CommonFunc.ClientWidth, CommonFunc.ClientHeight);
        clientSize = new Vector2(Screen.width, Screen.height);
    }

}
