/*
 * Creates a quad with a SpriteBehaviour added; Dispose destroys that component and leaves the quad
 * GameObject.
 */
using System;
using UnityEngine;

public class Sprite : IDisposable {

    private SpriteBehaviour myBehaviour;

    // コンストラクタ
    public Sprite() {
        this.myBehaviour = GameObject.CreatePrimitive(PrimitiveType.Quad).AddComponent<SpriteBehaviour>();
    }

    // 破棄
    public void Dispose() {
        UnityEngine.Object.Destroy(this.myBehaviour);
    }

}
