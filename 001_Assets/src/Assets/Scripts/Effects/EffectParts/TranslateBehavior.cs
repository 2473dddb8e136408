/*
 * Moves TargetObject along a TransformInTime tween it owns, copying the selected parts of the
 * tween's current pose each Update while it runs.
 */
using UnityEngine;

public class TranslateBehavior : MonoBehaviour
{
	public Transform TargetObject;    // 移動させるオブジェクト
	private TransformInTime moveTransformInTime;

	public bool isTranslatePosition = true;// 座標を移動するか
	public bool isTranslateEulerAngles = true;// 角度を移動するか
	public bool isTranslateLocalScale = true;// 拡大率を移動するか

	// 移動中か
	public bool isRunning { get { return moveTransformInTime.isRunning; } }
	// 移動完了しているか
	public bool isCompleted { get { return moveTransformInTime.isCompleted; } }

	// 総移動時間
	public float totalTime { get { return moveTransformInTime.totalTime; } }
	// 移動の経過時間
	public float nowTime { get { return moveTransformInTime.nowTime; } }

	void Awake()
	{
		moveTransformInTime = ProgressOfTime.Instantiate<TransformInTime>(transform);
	}

	/// <summary>
	/// Restarts with the start, end and time already on the tween; both Transforms must be set,
	/// since StartValue reads them.
	/// </summary>
	public void StartTranslate()
	{
		moveTransformInTime.StartProgress();
	}

	public void StartTranslate(Transform start, Transform end, float time)
	{
		moveTransformInTime.startTransform = start;
		moveTransformInTime.endTransform = end;
		moveTransformInTime.totalTime = time;

		StartTranslate();
	}
	public void StopTranslate()
	{
		moveTransformInTime.StopProgress();
	}

	void Update()
	{
		// Update runs before the tween's LateUpdate, so the copied pose is one frame behind; the
		// tween stays running for two frames after finishing, so the end pose is still applied.
		if (!moveTransformInTime.isRunning)
			return;

		if (isTranslatePosition)
			TargetObject.transform.position = moveTransformInTime.nowTransform.position;

		if (isTranslateEulerAngles)
			TargetObject.transform.eulerAngles = moveTransformInTime.nowTransform.eulerAngles;

		if (isTranslateLocalScale)
			TargetObject.transform.localScale = moveTransformInTime.nowTransform.localScale;
	}
}
