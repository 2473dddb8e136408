/*
 * On Awake, loads the Texture2D at texturePath from Resources into this object's GUITexture.
 */
using UnityEngine;

public class SetResourceGUITexture : MonoBehaviour
{
	public string texturePath;

	// 初期化
	void Awake()
	{
		guiTexture.texture = Resources.Load(texturePath) as Texture2D;
	}
}
