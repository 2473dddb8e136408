/*
 * Base for coroutine effects with a main phase from InternalMainCoroutine and an ending phase from
 * InternalEndingCoroutine, exposing flags that callers poll through Starting, Running and Ending.
 * StartEffect runs both phases in turn, EndEffect cuts the main phase short and runs only the
 * ending, and StopEffect aborts with no ending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class EffectBehavior : MonoBehaviour
{
	// 実行中の可否を指します。true:実行中
	public bool isRunning { get; private set; }
	// 待ち中の可否を指します。true:待ち中
	public bool isWaiting { get; protected set; }
	// コルーチンが完了した段階での可否を指します true:完了済み
	public bool isCompleted { get; private set; }
	// 終了中の可否を指します。true:終了中
	public bool isEnding { get; private set; }

	bool runningCompleted = false;

	void Start()
	{
		InternalInitialize();
	}
	protected virtual void InternalInitialize()
	{
	}
	/// <summary>
	/// 生成
	/// </summary>
	public static T Instantiate<T>(Transform parent) where T : EffectBehavior
	{
		T instance = new GameObject().AddComponent<T>();
		instance.transform.parent = parent;
		return instance;
	}

	// エフェクトメインメソッド
	public virtual void StartEffect()
	{
		BaseStartEffect();
	}
	/// <summary>
	/// エフェクトスタート
	/// </summary>
	protected void BaseStartEffect()
	{
		StartCoroutine(StartEffectCoroutine());
	}

	/// <summary>
	/// エフェクトの開始処理中の更新。true:開始完了
	/// </summary>
	public virtual bool Starting()
	{
		if (!isRunning && !isCompleted)
			BaseStartEffect();

		// isWaiting is set only by subclasses, which can hold Starting at false until they are
		// ready.
		if (isWaiting)
			return false;

		return true;
	}

	/// <summary>
	/// エフェクトの実行中更新。true:実行中
	/// </summary>
	public virtual bool Running()
	{
		// Polled each frame, this loops the effect: after a run finishes, the first call latches
		// runningCompleted and returns false, and the next clears it and restarts; StartCoroutine
		// runs up to the first yield, so isRunning is already true on return.
		if (runningCompleted)
		{
			runningCompleted = false;
			isCompleted = false;
		}

		if (isCompleted)
			runningCompleted = true;

		if (!isRunning && !runningCompleted)
			StartEffect();

		return isRunning;
	}

	public void StopEffect()
	{
		StopAllCoroutines();
		isCompleted = false;
		isRunning = false;
		isEnding = false;
		InternalStopEffect();
	}
	protected virtual void InternalStopEffect()
	{
	}

	/// <summary>
	/// エフェクトの終了処理中の更新。true:終了完了
	/// </summary>
	public virtual bool Ending()
	{
		if (!isEnding && !isCompleted)
			EndEffect();

		if (isCompleted)
			isCompleted = false;

		return isEnding;
	}

	public void EndEffect()
	{
		if (!isRunning) return;
		if (isEnding) return;
		// Also stops the nested main coroutine, since it was started on this component.
		StopAllCoroutines();
		InternalStopEffect();
		StartCoroutine(EndEffectCoroutine());
	}
	IEnumerator<Coroutine> StartEffectCoroutine()
	{
		isRunning = true;
		isCompleted = false;
		isEnding = false;

		// Waits for the nested coroutine to finish before moving to the ending phase.
		yield return StartCoroutine(InternalMainCoroutine());

		isEnding = true;

		yield return StartCoroutine(InternalEndingCoroutine());

		isEnding = false;
		isCompleted = true;
		isRunning = false;
	}
	IEnumerator<Coroutine> EndEffectCoroutine()
	{
		isRunning = true;
		isCompleted = false;
		isEnding = true;

		yield return StartCoroutine(InternalEndingCoroutine());

		isEnding = false;
		isCompleted = true;
		runningCompleted = true;
		isRunning = false;
	}

	// 継承先で、エフェクトメインとなるコルーチンを作成する。
	protected abstract IEnumerator<WaitForSeconds> InternalMainCoroutine();

	// エフェクトメインの完了処理を作成する。
	protected virtual IEnumerator<WaitForSeconds> InternalEndingCoroutine()
	{
		yield return new WaitForSeconds(0.0f);
	}

	//保存してあるテクスチャを特定のやり方で取ってくる
	protected static Texture2D GetTexture(string texturePath)
	{
		// The Resources path is prefixed with Effect.GetLanguage() and a slash.
		return Resources.Load(Effect.GetLanguage() + "/" + texturePath) as Texture2D;
	}
}
