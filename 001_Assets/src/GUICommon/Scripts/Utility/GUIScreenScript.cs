using UnityEngine;

/// <summary>
/// 専用のGUIカメラで映す画面（子のGUI部品のグループ）
/// </summary>
[RequireComponent(typeof(Camera))]
public class GUIScreenScript : GUIGroupScript
{
}
