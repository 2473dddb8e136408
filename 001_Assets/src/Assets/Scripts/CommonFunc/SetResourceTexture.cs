/*
 * On Awake, loads a Texture2D from Resources and sets it as the material's _Texture property.
 */
using UnityEngine;

public class SetResourceTexture : MonoBehaviour
{
	public string texturePath;

	// 初期化
	void Awake()
	{
		renderer.material.SetTexture("_Texture", Resources.Load(texturePath) as Texture2D);
	}
}
