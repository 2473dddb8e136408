/*
 * Interpolates position, Euler angles and scale between two Transforms over time, writing the
 * result into a child object created on Awake that other components copy from.
 */
using UnityEngine;

public class TransformInTime : ProgressOfTime
{
	public Transform startTransform;
	public Transform endTransform;
	
	Vector3 DistancePosition;
	Vector3 DistanceEulerAngles;
	Vector3 DistanceLocalScale;
	
	public Transform nowTransform { get; protected set; }

	public void StartProgress(Transform startTransform, Transform endTransform, float time)
	{
		this.startTransform = startTransform;
		this.endTransform = endTransform;
		totalTime = time;
		
		StartProgress();
	}

	void Awake()
	{
		nowTransform = new GameObject().transform;
		nowTransform.name = "nowTransform";
		nowTransform.parent = transform;
	}

	protected override void StartValue()
	{
		// Differences are fixed at start, but UpdateValue reads the start Transform live, so
		// moving it shifts the whole path. Euler angles subtract per component, so 350 to 10
		// degrees gives -340.
		DistancePosition = endTransform.position - startTransform.position;
		DistanceEulerAngles = endTransform.eulerAngles - startTransform.eulerAngles;
		DistanceLocalScale = endTransform.localScale - startTransform.localScale;

		nowTransform.position = startTransform.position;
		nowTransform.eulerAngles = startTransform.eulerAngles;
		nowTransform.localScale = startTransform.lossyScale;
	}
	protected override void UpdateValue()
	{
		nowTransform.position = startTransform.position + DistancePosition * nowProgress;
		nowTransform.eulerAngles = startTransform.eulerAngles + DistanceEulerAngles * nowProgress;
		nowTransform.localScale = startTransform.localScale + DistanceLocalScale * nowProgress;
	}
}
