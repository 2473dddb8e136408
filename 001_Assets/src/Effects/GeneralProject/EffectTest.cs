/*
 * Runs one effect at a time from the EffectTestInvoker on the same object. The invoker's buttons
 * call SetEffectType, which starts RunEffect. effectType stays set until the chosen coroutine
 * finishes, which hides the buttons and refuses new requests in the meantime.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクトテストの実行役。同じオブジェクトのテスト対象（EffectTestInvoker）のボタンを表示し、選ばれたエフェクトを最後まで実行する
/// </summary>
public class EffectTest : MonoBehaviour
{
	// テスト対象
	private EffectTestInvoker invoker;
	// 実行中のエフェクト（None:待機中）
	private EffectType effectType = EffectType.None;
	// 表示する状態
	private string status = string.Empty;

	void Awake()
	{
		invoker = GetComponent<EffectTestInvoker>();
	}

	void Start()
	{
		// 対戦中と同じく３桁のカードを並べる
		Effect.Card.SetDigitCount(3);
		// Sets fixed sample numbers for both sides, matching the three-digit count set just above.
		Effect.Card.SetMyNumbers("123");
		Effect.Card.SetEnemyNumbers("456");
	}

	/// <summary>
	/// 実行するエフェクトを設定して開始する（実行中は受け付けない）
	/// </summary>
	public void SetEffectType(EffectType type, string label)
	{
		if (effectType != EffectType.None)
		{
			return;
		}
		effectType = type;
		StartCoroutine(RunEffect(label));
	}

	private IEnumerator<Coroutine> RunEffect(string label)
	{
		status = label + " 実行中";
		print(invoker.GetEffectName() + " " + status);
		// The effect coroutine runs on the invoker, so it stops if the invoker is destroyed or its
		// object is deactivated.
		yield return invoker.StartCoroutine(GetEffect(effectType));
		status = label + " 終了";
		print(invoker.GetEffectName() + " " + status);
		effectType = EffectType.None;
	}

	private IEnumerator<WaitForSeconds> GetEffect(EffectType type)
	{
		switch (type)
		{
		case EffectType.Attack_Nomal:
			return invoker.Attack_Nomal();
		case EffectType.Attack_TimeOver:
			return invoker.Attack_TimeOver();
		case EffectType.Defence_Nomal:
			return invoker.Defence_Nomal();
		default:
			// Any type not listed above, None included, falls through to the defence time-over
			// effect.
			return invoker.Defence_TimeOver();
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(20f, 20f, 600f, 30f), invoker.GetEffectName());
		GUI.Label(new Rect(20f, 50f, 600f, 30f), status);
		if (effectType == EffectType.None)
		{
			invoker.DispOnGUI();
		}
	}
}
