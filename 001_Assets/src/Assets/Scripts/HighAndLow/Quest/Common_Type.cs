using UnityEngine;

/// <summary>
/// ステージによる動きのクエスト
/// </summary>
public class Common_Type : MonoBehaviour {

	public Common_MoveFrames Move;			//カードを上部に動かす
	public Common_ViewFrames View;			//カードを回転させてめくる

}
