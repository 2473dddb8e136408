/*
 * Reads and sets the text of the TextMesh on this object, and its local x and y position as a
 * single Vector2.
 */
using UnityEngine;

/// <summary>
/// TextMeshで文字を表示するGUI部品
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class GUITextScript : GUIObjectBase
{
	/// <summary>
	/// 表示する文字列
	/// </summary>
	public string text
	{
		get
		{
			// The TextMesh is looked up by name on every access.
			return ((TextMesh)base.GetComponent("TextMesh")).text;
		}
		set
		{
			((TextMesh)base.GetComponent("TextMesh")).text = value;
		}
	}

	/// <summary>
	/// 表示位置（GUIカメラ上のローカル座標）
	/// </summary>
	public Vector2 position
	{
		get
		{
			return new Vector2(base.positionX, base.positionY);
		}
		set
		{
			base.positionX = value.x;
			base.positionY = value.y;
		}
	}
}
