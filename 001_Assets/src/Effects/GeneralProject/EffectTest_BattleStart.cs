/*
 * Drives a test bench for the battle-start effect. Each override is a coroutine that plays one
 * variant, and the two attack variants hold until Space is pressed. StartCameraRotate and
 * EndCameraRotate must be paired. The first saves both players' card numbers and zeroes the digit
 * count; the second starts the lighting-and-camerawork stage and then restores the count and the
 * numbers. Attack_TimeOver also runs the Lighting coroutine beside it. The two share the
 * isLighting flag, and Lighting winds down within a frame of that flag being cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_BattleStart : EffectTestInvoker
{
	public Light_FakeLight_Objects fakeLights;

	/// <summary>
	/// Set by Attack_TimeOver before it starts Lighting and cleared after Space is pressed;
	/// Lighting keeps cycling colours only while it is true.
	/// </summary>
	private bool isLighting;

	private string beforeMyNumber;

	private string beforeEnemyNumber;

	public override string GetEffectName()
	{
		return "試合開始エフェクト";
	}

	private void StartCameraRotate()
	{
		// The numbers are read before SetDigitCount(0), so EndCameraRotate can put back what was
		// shown before the rotation.
		beforeMyNumber = Effect.Card.GetMyNumbers();
		beforeEnemyNumber = Effect.Card.GetEnemyNumbers();
		Effect.Card.SetDigitCount(0);
		Effect.BattleStart.CameraRotate.StartEffect();
	}

	private void EndCameraRotate()
	{
		// The flag is raised only for the duration of this one StartEffect call and lowered
		// straight after it.
		Effect.SkipBattleStartEffect = true;
		Effect.BattleStart.LightingAndCamerawork.StartEffect();
		Effect.SkipBattleStartEffect = false;
		Effect.BattleStart.CameraRotate.StopEffect();
		// The digit count is set back to 3 whatever it was before, and then the saved numbers are
		// written over it.
		Effect.Card.SetDigitCount(3);
		Effect.Card.SetMyNumbers(beforeMyNumber);
		Effect.Card.SetEnemyNumbers(beforeEnemyNumber);
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		StartCameraRotate();
		while (true)
		{
			yield return new WaitForSeconds(0f);
			// GetKeyDown is true only in the frame Space goes down, so the loop checks it once
			// after each frame's yield.
			if (Input.GetKeyDown(KeyCode.Space))
			{
				break;
			}
		}
		EndCameraRotate();
	}

	public override IEnumerator<WaitForSeconds> Attack_TimeOver()
	{
		StartCameraRotate();
		fakeLights.Visible(visible: true);
		// This must be true before StartCoroutine. The coroutine runs synchronously up to its
		// first yield, and with the flag false it would skip straight to the reset loop and hide
		// the lights.
		isLighting = true;
		Effects.CameraEffects.mainCamera.transform.localPosition = new Vector3(0f, 0f, 0.3f);
		Effects.CameraEffects.mainCamera.fieldOfView = 100f;
		Effects.CameraEffects.mainCamera.nearClipPlane = 0.01f;
		StartCoroutine(Lighting());
		while (true)
		{
			yield return new WaitForSeconds(0f);
			if (Input.GetKeyDown(KeyCode.Space))
			{
				break;
			}
		}
		isLighting = false;
		EndCameraRotate();
	}

	private IEnumerator<WaitForSeconds> Lighting()
	{
		while (isLighting)
		{
			for (int i = 0; i < fakeLights.lightObjects.Count; i++)
			{
				Light_FakeLights tmpLights = fakeLights.lightObjects[i];
				for (int j = 0; j < tmpLights.fakeLights.Count; j++)
				{
					Light_Fake fakelight = tmpLights.fakeLights[j];
					fakelight.SetAlpha(0.5f, 1f);
					fakelight.SetColor(new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f)), 1f);
				}
			}
			float startTime = Time.time;
			// Polling every frame, instead of one single one-second wait, lets the colour cycle
			// stop within a frame of isLighting going false.
			while (isLighting && Time.time < startTime + 1f)
			{
				yield return new WaitForSeconds(0f);
			}
		}
		// Once the flag drops, every fake light is set back to white, with 0 as the second
		// argument, and hidden.
		for (int i = 0; i < fakeLights.lightObjects.Count; i++)
		{
			Light_FakeLights tmpLights = fakeLights.lightObjects[i];
			for (int j = 0; j < tmpLights.fakeLights.Count; j++)
			{
				Light_Fake fakelight = tmpLights.fakeLights[j];
				fakelight.SetAlpha(0.5f, 0f);
				fakelight.SetColor(Color.white, 0f);
				fakelight.Visible(visible: false);
			}
		}
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		Effect.BattleStart.LightingAndCamerawork.StartEffect();
		while (Effect.BattleStart.LightingAndCamerawork.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
	}

	public override IEnumerator<WaitForSeconds> Defence_TimeOver()
	{
		Effect.BattleEnd.Numer0n.DispLogo.StartEffect();
		while (Effect.BattleEnd.Numer0n.DispLogo.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
	}

	public override void DispOnGUI()
	{
		if (GUI.Button(buttonsize_Attack_Nomal, "攻撃カメラワーク"))
		{
			effectTest.SetEffectType(EffectType.Attack_Nomal, "攻撃カメラワーク");
		}
		if (GUI.Button(buttonsize_Attack_TimeOver, "攻撃光演出"))
		{
			effectTest.SetEffectType(EffectType.Attack_TimeOver, "攻撃光演出");
		}
		if (GUI.Button(buttonsize_Defence_Nomal, "守備演出"))
		{
			effectTest.SetEffectType(EffectType.Defence_Nomal, "守備演出");
		}
		if (GUI.Button(buttonsize_Defence_TimeOver, "Numer0n"))
		{
			effectTest.SetEffectType(EffectType.Defence_TimeOver, "Numer0n");
		}
	}
}
