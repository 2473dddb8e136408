using UnityEngine;

/// <summary>
/// 経過時間を 0～1 の進行度に変換するタイマー（生成時に開始する）
/// </summary>
public class Time2Progress
{
	float startTime = 0;
	float totalTime = 0;

	public Time2Progress(float time)
	{
		StartTime(time);
	}

	/// <summary>
	/// 指定の時間で計測を始め直す
	/// </summary>
	public void StartTime(float time)
	{
		totalTime = time;
		startTime = Time.time;
	}

	/// <summary>
	/// 進行度（0～1）
	/// </summary>
	public float progress
	{
		get
		{
			if (totalTime <= 0)
				return 1;
			return Mathf.Clamp01((Time.time - startTime) / totalTime);
		}
	}

	/// <summary>
	/// 時間内ならtrue
	/// </summary>
	public bool isRunning
	{
		get { return progress < 1; }
	}
}
