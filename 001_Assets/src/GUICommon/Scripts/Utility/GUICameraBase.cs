/*
 * Sizes an orthographic camera to the playing resolution so the whole play area stays visible on
 * any screen shape, and exposes the camera's depth as a property.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class GUICameraBase : GUIObjectBase
{
	public float depth
	{
		get
		{
			return base.camera.depth;
		}
		set
		{
			base.camera.depth = value;
		}
	}

	protected void CameraSizeUpdate()
	{
		base.camera.orthographic = true;
		base.camera.near = -1f;
		float orthographicSize = GUICommon.PlayingResolution.Height / 2f;
		float screenAspectRatio = (float)Screen.width / (float)Screen.height;
		// On a narrower screen the size grows to keep the full width in view. A 640x960 area
		// (aspect 0.667) on a 0.4615 screen gives 480 × 1.444 ≈ 693.3, and 2 × 693.3 × 0.4615 ≈
		// 640 units across.
		if (screenAspectRatio < GUICommon.PlayingResolution.AspectRatio)
		{
			orthographicSize *= GUICommon.PlayingResolution.AspectRatio / screenAspectRatio;
		}
		base.camera.orthographicSize = orthographicSize;
	}
}
