/*
 * Base for mesh GUI parts that exposes the x and y of the local position as separate properties.
 */
using UnityEngine;

/// <summary>
/// メッシュGUI部品の基底クラス（位置はGUIカメラ上のローカル座標）
/// </summary>
public class GUIObjectBase : MonoBehaviour
{
	public float positionX
	{
		get
		{
			return base.transform.localPosition.x;
		}
		set
		{
			// Vector3 is a struct, so a copy is edited and assigned back, leaving z unchanged.
			Vector3 position = base.transform.localPosition;
			position.x = value;
			base.transform.localPosition = position;
		}
	}

	public float positionY
	{
		get
		{
			return base.transform.localPosition.y;
		}
		set
		{
			Vector3 position = base.transform.localPosition;
			position.y = value;
			base.transform.localPosition = position;
		}
	}
}
