/*
 * Moves and resizes a Rect linearly over time, treating x, y, width and height as four independent
 * values.
 */
using UnityEngine;

public class RectInTime : ProgressOfTime
{
	public Rect startRect;
	public Rect endRect;

	protected Rect DifferenceRect;

	public Rect nowRect { get; protected set; }

	public void StartProgress(Rect startRect, Rect endRect, float time)
	{
		this.startRect = startRect;
		this.endRect = endRect;
		totalTime = time;

		StartProgress();
	}

	protected override void StartValue()
	{
		// DifferenceRect is not a real rectangle: each field holds end minus start for that field.
		DifferenceRect = endRect;
		DifferenceRect.x -= startRect.x;
		DifferenceRect.y -= startRect.y;
		DifferenceRect.width -= startRect.width;
		DifferenceRect.height -= startRect.height;

		nowRect = startRect;
	}
	protected override void UpdateValue()
	{
		Rect navi = startRect;
		// x from 0 to 100 at progress 0.3 gives 30.
		navi.x += DifferenceRect.x * nowProgress;
		navi.y += DifferenceRect.y * nowProgress;
		navi.width += DifferenceRect.width * nowProgress;
		navi.height += DifferenceRect.height * nowProgress;

		nowRect = navi;
	}
}
