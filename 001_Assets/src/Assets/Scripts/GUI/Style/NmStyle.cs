using UnityEngine;

/// <summary>
/// 読み込み済みのスタイル
/// MngStyle.GetStyleが返す(StyleFormatから画像を読み込んだ結果)
/// </summary>
public class NmStyle
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NmStyle()
	{
		GUIStyle = new GUIStyle();
	}

	/// <summary>
	/// GUIスタイル(normal/activeの背景に画像が入る)
	/// </summary>
	public GUIStyle GUIStyle { get; set; }

	/// <summary>
	/// 幅
	/// </summary>
	public int Width { get; set; }

	/// <summary>
	/// 高さ
	/// </summary>
	public int Height { get; set; }

	/// <summary>
	/// 通常時の画像
	/// </summary>
	public Texture2D NormalTexture
	{
		get { return GUIStyle == null ? null : GUIStyle.normal.background; }
	}

	/// <summary>
	/// 押下時の画像
	/// </summary>
	public Texture2D ActiveTexture
	{
		get { return GUIStyle == null ? null : GUIStyle.active.background; }
	}
}
