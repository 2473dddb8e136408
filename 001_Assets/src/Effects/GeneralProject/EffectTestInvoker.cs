/*
 * Abstract base for an effect under test. Subclasses override the four coroutines for attack and
 * defence in the normal and time-over cases. DispOnGUI draws one button per case, each passing its
 * EffectType and label to effectTest, which must therefore be assigned.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクトテストの対象。攻撃・守備の各演出をコルーチンで実行し、実行ボタンを表示する
/// </summary>
public abstract class EffectTestInvoker : MonoBehaviour
{
	// テストの実行役（同じシーンに置く）
	public EffectTest effectTest;

	// 実行ボタンの位置
	protected Rect buttonsize_Attack_Nomal = new Rect(20f, 100f, 290f, 80f);
	/// <summary>
	/// The buttons form a two by two grid: normal cases at x 20 and time-over cases at x 330, with
	/// attack on the row at y 100 and defence on the row at y 200.
	/// </summary>
	protected Rect buttonsize_Attack_TimeOver = new Rect(330f, 100f, 290f, 80f);
	protected Rect buttonsize_Defence_Nomal = new Rect(20f, 200f, 290f, 80f);
	protected Rect buttonsize_Defence_TimeOver = new Rect(330f, 200f, 290f, 80f);

	/// <summary>
	/// エフェクト名
	/// </summary>
	public abstract string GetEffectName();

	/// <summary>
	/// 攻撃（通常）
	/// </summary>
	public virtual IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		// An effect that is not overridden ends at once, so its test finishes immediately.
		yield break;
	}

	/// <summary>
	/// 攻撃（時間切れ）
	/// </summary>
	public virtual IEnumerator<WaitForSeconds> Attack_TimeOver()
	{
		yield break;
	}

	/// <summary>
	/// 守備（通常）
	/// </summary>
	public virtual IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		yield break;
	}

	/// <summary>
	/// 守備（時間切れ）
	/// </summary>
	public virtual IEnumerator<WaitForSeconds> Defence_TimeOver()
	{
		yield break;
	}

	/// <summary>
	/// 実行ボタンを表示する（押されたエフェクトをテストの実行役に渡す）
	/// </summary>
	public virtual void DispOnGUI()
	{
		if (GUI.Button(buttonsize_Attack_Nomal, "攻撃 通常"))
		{
			effectTest.SetEffectType(EffectType.Attack_Nomal, "攻撃 通常");
		}
		if (GUI.Button(buttonsize_Attack_TimeOver, "攻撃 時間切れ"))
		{
			effectTest.SetEffectType(EffectType.Attack_TimeOver, "攻撃 時間切れ");
		}
		if (GUI.Button(buttonsize_Defence_Nomal, "守備 通常"))
		{
			effectTest.SetEffectType(EffectType.Defence_Nomal, "守備 通常");
		}
		if (GUI.Button(buttonsize_Defence_TimeOver, "守備 時間切れ"))
		{
			effectTest.SetEffectType(EffectType.Defence_TimeOver, "守備 時間切れ");
		}
	}
}
