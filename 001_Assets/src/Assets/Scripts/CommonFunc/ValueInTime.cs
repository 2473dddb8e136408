/*
 * Interpolates a float linearly over time; e.g. 10 to 20 at progress 0.3 gives 13.
 */
using UnityEngine;

public class ValueInTime : ProgressOfTime
{
	public float endValue;

	protected float Differencevalue;

	private float _startValue;
	public float startValue 
	{
		get
		{
			return _startValue;
		}
		set
		{
			_startValue = value;
			// Setting the start also sets nowValue, so it is readable before the first update.
			nowValue = value;
		}
	}
	
	public float nowValue { get; protected set; }

	public void StartProgress(float startValue, float endValue, float time)
	{
		this.startValue = startValue;
		this.endValue = endValue;
		totalTime = time;
		
		StartProgress();
	}

	protected override void StartValue()
	{
		Differencevalue = endValue - startValue;
		
		nowValue = startValue;		
	}
	protected override void UpdateValue()
	{
		nowValue = startValue + (Differencevalue * nowProgress);
	}
}
