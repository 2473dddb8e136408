using UnityEngine;

/// <summary>
/// 「ギブアップ」のロゴを、ギブアップしたプレイヤーのアイコンと共に表示するエフェクトです。
/// BattleEnd_GiveUpLogoAnimation を生成し、終わって消えるまでを実行中とします。
/// </summary>
public class Effect_BattleEnd_GiveUp_DispLogo
{
	/// <summary>
	/// 表示する側から見た勝敗（相手がギブアップ：Win、自分がギブアップ：Lose）
	/// </summary>
	public enum WinOrLose
	{
		Win = 0,
		Lose = 1
	}

	private BattleEnd_GiveUpLogoAnimation logoAnimation;

	/// <summary>
	/// エフェクトを開始する
	/// </summary>
	/// <param name="icon">ギブアップしたプレイヤーのアイコン</param>
	/// <param name="winOrLose">勝敗（ロゴはどちらも同じ）</param>
	public void StartEffect(Texture2D icon, WinOrLose winOrLose)
	{
		BattleEnd_GiveUpLogoAnimation.iconTexture = icon;
		logoAnimation = new GameObject("BattleEnd_GiveUpLogoAnimation").AddComponent<BattleEnd_GiveUpLogoAnimation>();
	}

	/// <summary>
	/// 実行中であるか
	/// </summary>
	public bool isRunning
	{
		get { return logoAnimation != null; }
	}
}
