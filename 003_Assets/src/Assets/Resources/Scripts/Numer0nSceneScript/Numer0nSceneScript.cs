using UnityEngine;

/// <summary>
/// シーンスクリプトの基底クラス.
/// 同じオブジェクトのSceneChangerとNumer0nSettingを取得する.
/// </summary>
public class Numer0nSceneScript : MonoBehaviour
{
	/// <summary>
	/// シーン切り替え.
	/// </summary>
	protected SceneChanger sceneChanger;

	/// <summary>
	/// Numer0nの設定.
	/// </summary>
	protected Numer0nSetting numer0nSetting;

	/// <summary>
	/// 初期化.
	/// </summary>
	protected virtual void Awake()
	{
		sceneChanger = (SceneChanger)this.GetComponent("SceneChanger");
		numer0nSetting = (Numer0nSetting)this.GetComponent("Numer0nSetting");
	}
}
