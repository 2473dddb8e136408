/*
 * Interpolates linearly from a start value to an end value by a progress number for float and
 * Vector3; any other type jumps from start to end when progress reaches 1.
 */
using UnityEngine;

/// <summary>
/// 進行度（0～1）に応じて開始値から終了値までを補間する（float と Vector3）
/// </summary>
public class Progress2Value<T>
{
	T startValue;
	T endValue;

	public Progress2Value(T value)
	{
		startValue = value;
		endValue = value;
	}

	public Progress2Value(T start, T end)
	{
		startValue = start;
		endValue = end;
	}

	public void SetStartValue(T value)
	{
		startValue = value;
	}

	public void SetEndValue(T value)
	{
		endValue = value;
	}

	/// <summary>
	/// 進行度に応じた現在の値
	/// </summary>
	public T GetNowValue(float progress)
	{
		if (startValue is float && endValue is float)
		{
			float s = (float)(object)startValue;
			float e = (float)(object)endValue;
			// Progress is not clamped, so with start 2, end 4 and progress 1.5 the result is 5.
			return (T)(object)(s + (e - s) * progress);
		}
		if (startValue is Vector3 && endValue is Vector3)
		{
			Vector3 s = (Vector3)(object)startValue;
			Vector3 e = (Vector3)(object)endValue;
			return (T)(object)(s + (e - s) * progress);
		}
		return progress < 1 ? startValue : endValue;
	}
}
