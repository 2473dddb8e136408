/*
 * Sets up a horizontal page scroller ten screens wide and one screen high. On each GUI pass it
 * copies the current scroll rect into a texture's pixel inset and labels the current page number.
 */
using UnityEngine;

public class PageScrollManagerTest : MonoBehaviour
{
	public GUITexture tex;

	private PageScrollManagerScript spm;

	private void Start()
	{
		Rect totalSize = new Rect(0f, 0f, Screen.width * 10, Screen.height * 1);
		Rect pageSize = new Rect(0f, 0f, Screen.width, Screen.height);
		spm = PageScrollManagerScript.Create(totalSize, pageSize, ScrollDirection.Horizontal);
	}

	private void OnGUI()
	{
		tex.pixelInset = spm.nowScrollRect;
		GUI.Label(new Rect(0f, 0f, 100f, 100f), spm.nowPageNumber.ToString());
	}
}
