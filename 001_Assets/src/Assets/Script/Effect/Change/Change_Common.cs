using UnityEngine;

/// <summary>
/// チェンジ・スキャンチェンジ共有のエフェクトです
/// </summary>
public class Change_Common : MonoBehaviour
{
	/// <summary>
	/// Logo effect shared by change and scan change.
	/// </summary>
	public Change_Common_DispLogo DispLogo;
}
