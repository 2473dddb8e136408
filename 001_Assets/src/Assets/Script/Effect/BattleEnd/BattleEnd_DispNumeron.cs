/*
 * Plays the Numer0n sound, spawns a new GameObject carrying the logo animation, and keeps this
 * effect running until that animation's isRunning turns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Numer0nの表示エフェクトクラスです。
/// </summary>
public class BattleEnd_DispNumeron : EffectBehavior
{
	/// <summary>
	/// エフェクトを開始する
	/// </summary>
	public override void StartEffect(){
		BaseStartEffect();
	}
	
	/// <summary>
	/// エフェクトのメイン処理を担当するコルーチン
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		Effects.SoundEffects.Numer0n.Play();
		SpriteAnimeBehaviour anim = new GameObject().AddComponent<BattleEnd_Numer0nLogoAnimation>();
		
		while(anim.isRunning) yield return new WaitForSeconds(0);
	}
}
