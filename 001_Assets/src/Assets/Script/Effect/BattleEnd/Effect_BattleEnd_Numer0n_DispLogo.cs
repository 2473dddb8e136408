using UnityEngine;

/// <summary>
/// 「Numer0n」（3EAT勝利）のロゴを表示するエフェクトです。
/// BattleEnd_Numer0nLogoAnimation を生成し、終わって消えるまでを実行中とします。
/// </summary>
public class Effect_BattleEnd_Numer0n_DispLogo
{
	private BattleEnd_Numer0nLogoAnimation logoAnimation;

	/// <summary>
	/// エフェクトを開始する
	/// </summary>
	public void StartEffect()
	{
		logoAnimation = new GameObject("BattleEnd_Numer0nLogoAnimation").AddComponent<BattleEnd_Numer0nLogoAnimation>();
	}

	/// <summary>
	/// 実行中であるか
	/// </summary>
	public bool isRunning
	{
		get { return logoAnimation != null; }
	}
}
