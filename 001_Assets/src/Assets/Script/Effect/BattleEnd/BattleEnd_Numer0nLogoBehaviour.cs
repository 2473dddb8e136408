/*
 * Drives the logo's material directly. Awake builds five time trackers, Start launches
 * MainRoutine, and Update writes the current alpha, scale and flash-texture offset every frame.
 * MainRoutine runs the fade-in and scale-in together, then the long scale and offset sweeps,
 * starts the fade-out once the scale tracker's nowProgress reaches 0.8, and destroys the object
 * after every remaining tracker stops.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Numer0nロゴのスクリプトです。
/// </summary>
public class BattleEnd_Numer0nLogoBehaviour : MonoBehaviour
{
	private ValueInTime fadeinInTime;
	private VectorInTime fadeinScaleInTime;
	private VectorInTime offsetInTime;
	private VectorInTime scaleInTime;
	private ValueInTime fadeoutInTime;
	/// <summary>
	/// These hold the last written values, so alpha stays at -1 and scale at zero until the fade-in
	/// trackers run, and both keep their final values between phases.
	/// </summary>
	private float nowAlpha = -1;
	private Vector3 nowScale = Vector3.zero;
		
	void Awake()
	{
		fadeinInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		fadeinInTime.totalTime = 0.5f;
		fadeinInTime.startValue = -1f;
		fadeinInTime.endValue = 0;
		
		fadeinScaleInTime = ProgressOfTime.Instantiate<VectorInTime>(transform);
		fadeinScaleInTime.totalTime = 0.5f;
		fadeinScaleInTime.endVector = new Vector3(0.1764706f, 0.05f, 0);
		// The scale starts at a tenth of its final size: (0.01764706, 0.005, 0).
		fadeinScaleInTime.startVector = fadeinScaleInTime.endVector * 0.1f;
		
		offsetInTime = ProgressOfTime.Instantiate<VectorInTime>(transform);
		offsetInTime.totalTime = 1.5f;
		
		offsetInTime.startVector = (Vector3)new Vector2(0.5f, 0);
		offsetInTime.endVector = (Vector3)new Vector2(-1, 0);
		
		scaleInTime = ProgressOfTime.Instantiate<VectorInTime>(transform);
		scaleInTime.totalTime = 5f;
		// Continues from where the fade-in scale ends and grows it by 20% over 5.
		scaleInTime.startVector = fadeinScaleInTime.endVector;
		scaleInTime.endVector = scaleInTime.startVector * 1.2f;
		
		fadeoutInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		fadeoutInTime.totalTime = 0.3f;
		fadeoutInTime.startValue = 0;
		fadeoutInTime.endValue = -1f;
	}
	
	void Start()
	{
		StartCoroutine(MainRoutine());
	}
	
	IEnumerator MainRoutine()
	{
		fadeinInTime.StartProgress();
		fadeinScaleInTime.StartProgress();
		while(fadeinInTime.isRunning || fadeinScaleInTime.isRunning) yield return 0;
		
		scaleInTime.StartProgress();
		offsetInTime.StartProgress();
		
		while(scaleInTime.nowProgress < 0.8f) yield return 0;
		
		fadeoutInTime.StartProgress();
		while(scaleInTime.isRunning || offsetInTime.isRunning || fadeoutInTime.isRunning) yield return 0;
		
		Destroy(gameObject);
	}
	
	void Update()
	{
		if(fadeinInTime.isRunning){
			nowAlpha = fadeinInTime.nowValue;
		}
		
		// Checked after the fade-in, so the fade-out value wins if both are running.
		if(fadeoutInTime.isRunning){
			nowAlpha = fadeoutInTime.nowValue;
		}
		
		renderer.material.SetFloat("_Alpha", nowAlpha);
		
		
		if(fadeinScaleInTime.isRunning){
			nowScale = fadeinScaleInTime.nowVector;
		}
		
		if(scaleInTime.isRunning){
			nowScale = scaleInTime.nowVector;
		}
		
		transform.localScale = nowScale;
		renderer.material.SetTextureOffset("_FlashTexture", offsetInTime.nowVector);
	}
}
