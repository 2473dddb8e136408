/*
 * Fades only the alpha channel over time: StartValue keeps the RGB of startColor and sets alpha to
 * startAlpha, then each UpdateValue moves alpha linearly toward endAlpha using the shared
 * progress; e.g. 0.2 to 1 at progress 0.5 gives 0.6.
 */
using UnityEngine;

public class AlphaInTime : ProgressOfTime
{
	public Color startColor;
	public float startAlpha;
	public float endAlpha;
	
	protected float DifferenceAlpha;
	
	private Color _nowColor;
	public Color nowColor 
	{
		get
		{
			return _nowColor;
		}
		protected set
		{
			_nowColor = value;
		}
	}
	
	public float nowAlpha { get; set; }

	public void StartProgress(Color startColor, float startAlpha, float endAlpha, float time)
	{
		this.startColor = startColor;
		this.startAlpha = startAlpha;
		this.endAlpha = endAlpha;
		totalTime = time;

		StartProgress();
	}
	/// <summary>
	/// Keeps the current startColor and totalTime, so an earlier call or the Inspector must have
	/// set them.
	/// </summary>
	public void StartProgress(float startAlpha, float endAlpha)
	{
		this.startAlpha = startAlpha;
		this.endAlpha = endAlpha;
		
		StartProgress();
	}

	protected override void StartValue()
	{
		DifferenceAlpha = endAlpha - startAlpha;
	
		_nowColor = startColor;
		_nowColor.a = startAlpha;
	}
	protected override void UpdateValue()
	{		
		nowAlpha = startAlpha + (DifferenceAlpha * nowProgress);
		_nowColor.a = nowAlpha;
	}
}
