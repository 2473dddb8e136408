/*
 * Draws a 64 by 64 arrow at vctArrowDrawPosition in client coordinates. It draws only while this
 * object's renderer exists and is enabled, so enabling or disabling that renderer shows or hides
 * the arrow.
 */
using UnityEngine;

/// <summary>
/// チュートリアルで押す場所を指す矢印（描画が有効な間 vctArrowDrawPosition に表示する）
/// </summary>
public class ItemArrowScript : MonoBehaviour
{
	/// <summary>
	/// 矢印の表示位置
	/// </summary>
	public Vector2 vctArrowDrawPosition;

	private Texture2D texArrow;

	void Start()
	{
		texArrow = (Texture2D)Resources.Load("tutorial/UserJoinTutorial/itemArrow");
	}

	void OnGUI()
	{
		if (base.renderer == null || !base.renderer.enabled)
		{
			return;
		}
		GUI.matrix = CommonFunc.GetClientMatrix();
		GUI.DrawTexture(new Rect(vctArrowDrawPosition.x, vctArrowDrawPosition.y, 64, 64), texArrow);
	}
}
