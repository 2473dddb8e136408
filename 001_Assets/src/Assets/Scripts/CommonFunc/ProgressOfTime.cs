/*
 * Base timer for the tween classes: StartProgress records the start time and calls StartValue,
 * then each LateUpdate turns elapsed time into nowProgress from 0 to 1 and calls UpdateValue,
 * where subclasses compute their current value; e.g. totalTime 2 started at time 10 gives 0.5 at
 * time 11.
 */
using UnityEngine;

public class ProgressOfTime : MonoBehaviour
{
	public float totalTime = 0;

	float startTime = 0;
	
	public float nowTime { get; protected set; }
	public float nowProgress { get; protected set; }

	public bool isRunning { get; private set; }
	public bool isCompleted { get; private set; }

	public static T Instantiate<T>(Transform parentObject) where T : ProgressOfTime
	{
		GameObject go = new GameObject();
		ProgressOfTime ps = go.AddComponent<T>();
		ps.transform.parent = parentObject;
		return ps as T;
	}
	
	public virtual void StartProgress()
	{

		nowTime = 0;
		nowProgress = 0;

		isRunning = true;
		isCompleted = false;
		startTime = Time.time;

		if (totalTime == 0)
		{
			nowProgress = 1;
		}

		StartValue();

	}

	public virtual void StartProgress(float time)
	{
		totalTime = time;
		StartProgress();
	}

	public void Stop()
	{
		StopProgress();
	}
	public void StopProgress()
	{
		isRunning = false;
		isCompleted = false;

	}

	void LateUpdate()
	{
		if (!isRunning)
			return;

		// Completion lags: isCompleted is set on the frame after progress reaches 1 and isRunning
		// drops on the frame after that, with UpdateValue still running on both, so readers
		// polling isRunning see the final value.
		if (isCompleted)
		{
			isRunning = false;
		}

		if (nowProgress >= 1)
		{
			isCompleted = true;
		}

		nowTime = (Time.time - startTime); // 経過時間を取得

		if (totalTime > 0)
		{
			nowProgress = (nowTime / totalTime);
		}
		else
		{
			nowProgress = 1;
		}

		if (nowProgress >= 1)
			nowProgress = 1;

		UpdateValue();
	}
	
	protected virtual void StartValue(){}
	protected virtual void UpdateValue(){}
}
