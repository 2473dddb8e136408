/*
 * Flashes four fake lights in alternating blue and white. StartEffect stores the period, and the
 * main coroutine sets the starting colors at alpha 0.4, then swaps every light's color each
 * flashTime seconds without end. The ending coroutine hides the lights and snaps them back to
 * white.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 常時点滅する照明です。
/// メインオブジェクトに紐づけた照明達が点滅します。
/// </summary>
public class BattleStart_FlashLight : EffectBehavior
{
	private float flashTime;
	
	public Light_Fake CeilingLight1;
	public Light_Fake CeilingLight2;
	public Light_Fake FloorLight1;
	public Light_Fake FloorLight2;
	
	public void StartEffect(float time)
	{
		// Must be stored before BaseStartEffect because the coroutine reads it;
		// LightingAndCamerawork passes 0.4.
		flashTime = time;
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{		
		CeilingLight1.Visible(true);
		CeilingLight1.SetAlpha(0.4f, 0);
		CeilingLight1.SetColor(Color.white, 0);
		CeilingLight2.Visible(true);
		CeilingLight2.SetAlpha(0.4f, 0);
		CeilingLight2.SetColor(Color.blue, 0);
		FloorLight1.Visible(true);
		FloorLight1.SetAlpha(0.4f, 0);
		FloorLight1.SetColor(Color.blue, 0);
		FloorLight2.Visible(true);
		FloorLight2.SetAlpha(0.4f, 0);
		FloorLight2.SetColor(Color.white, 0);
		
		while(true)
		{
			// The color transition takes the same flashTime as the wait, so each light keeps
			// fading toward its next color, for example over 0.4 seconds per swap.
			CeilingLight1.SetColor(Color.blue, flashTime);
			CeilingLight2.SetColor(Color.white, flashTime);
			FloorLight1.SetColor(Color.white, flashTime);
			FloorLight2.SetColor(Color.blue, flashTime);
			
			yield return new WaitForSeconds(flashTime);
			
			CeilingLight1.SetColor(Color.white, flashTime);
			CeilingLight2.SetColor(Color.blue, flashTime);
			FloorLight1.SetColor(Color.blue, flashTime);
			FloorLight2.SetColor(Color.white, flashTime);
			
			yield return new WaitForSeconds(flashTime);
		}
	}
	
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine()
	{
		CeilingLight1.Visible(false);
		CeilingLight2.Visible(false);
		FloorLight1.Visible(false);
		FloorLight2.Visible(false);
			
		float endTime = 0;
		CeilingLight1.SetColor(Color.white, endTime);
		CeilingLight2.SetColor(Color.white, endTime);
		FloorLight1.SetColor(Color.white, endTime);
		FloorLight2.SetColor(Color.white, endTime);
		yield return new WaitForSeconds(endTime);
	}
}
