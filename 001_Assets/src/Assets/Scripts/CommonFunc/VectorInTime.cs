/*
 * Interpolates a Vector3 linearly over time, each axis on its own; e.g. (0, 0, 0) to (10, 0, 4) at
 * progress 0.5 gives (5, 0, 2).
 */
using UnityEngine;

public class VectorInTime : ProgressOfTime
{
	public Vector3 endVector;

	protected Vector3 DifferenceVector;

	private Vector3 _startVector;
	public Vector3 startVector 
	{
		get
		{
			return _startVector;
		}
		set
		{
			_startVector = value;
			// Setting the start also sets nowVector, so it is readable before the first update.
			nowVector = value;
		}
	}
	
	public Vector3 nowVector { get; protected set; }

	public void StartProgress(Vector3 startVector, Vector3 endVector, float time)
	{
		this.startVector = startVector;
		this.endVector = endVector;
		totalTime = time;
		
		StartProgress();
	}

	protected override void StartValue()
	{
		DifferenceVector = endVector - startVector;

		nowVector = startVector;
	}
	protected override void UpdateValue()
	{
		nowVector = startVector + (DifferenceVector * nowProgress);
	}
}
