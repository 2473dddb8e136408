/*
 * A mesh label that shows a texture loaded by path through the ResourceManager cache; Create
 * builds a new GameObject named GUILabel carrying this component.
 */
using UnityEngine;

/// <summary>
/// テクスチャで文字を表示するラベル
/// </summary>
public class GUILabelScript : GUIMeshBase
{
	private string _texturePath;

	/// <summary>
	/// テクスチャのパス（設定するとResourcesから読み込む）
	/// </summary>
	public string texturePath
	{
		get
		{
			return _texturePath;
		}
		set
		{
			_texturePath = value;
			base.texture = ResourceManager.Load<Texture>(value);
		}
	}

	/// <summary>
	/// 新しいゲームオブジェクトにラベルを作る
	/// </summary>
	public static GUILabelScript Create()
	{
		return new GameObject("GUILabel").AddComponent<GUILabelScript>();
	}
}
