/*
 * Blends a color linearly over time; Unity color arithmetic works per channel, so alpha blends
 * too.
 */
using UnityEngine;

public class ColorInTime : ProgressOfTime
{
	public Color startColor;
	public Color endColor;

	protected Color DifferenceColor;
	
	public Color nowColor { get; protected set; }

	public void StartProgress(Color startColor, Color endColor, float time)
	{
		this.startColor = startColor;
		this.endColor = endColor;
		totalTime = time;
		
		StartProgress();
	}

	protected override void StartValue()
	{
		DifferenceColor = endColor - startColor;

		nowColor = startColor;
	}
	protected override void UpdateValue()
	{		
		// Black to white at progress 0.25 gives (0.25, 0.25, 0.25, 1) when both alphas are 1.
		nowColor = startColor + (DifferenceColor * nowProgress);
	}
}
