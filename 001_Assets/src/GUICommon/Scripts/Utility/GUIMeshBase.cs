/*
 * A textured mesh GUI part whose texture and alpha read and write the renderer's material. Alpha
 * goes through the shader float named _Alpha, so it only has an effect when the material's shader
 * defines that property.
 */
using UnityEngine;

/// <summary>
/// テクスチャを貼った板（メッシュ）のGUI部品
/// </summary>
[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(MeshFilter))]
public class GUIMeshBase : GUIObjectBase
{
	/// <summary>
	/// マテリアル
	/// </summary>
	public Material material
	{
		get
		{
			return base.renderer.material;
		}
		set
		{
			base.renderer.material = value;
		}
	}

	/// <summary>
	/// テクスチャ
	/// </summary>
	public Texture texture
	{
		get
		{
			return this.material.mainTexture;
		}
		set
		{
			this.material.mainTexture = value;
		}
	}

	/// <summary>
	/// 透明度（0～1）
	/// </summary>
	public float alpha
	{
		get
		{
			return this.material.GetFloat("_Alpha");
		}
		set
		{
			this.material.SetFloat("_Alpha", value);
		}
	}
}
