/*
 * Plays the Change logo. Start creates the back, afterimage, title and flash textures, which must
 * exist before the effect runs. The coroutine then chains timed stages, each waiting on its
 * trackers' isRunning: the back dims, the title scales in from 3x, flashes, jolts, pauses and
 * shoots off, then settles at logoDefaultY while the afterimage and flash shock and the title
 * fades out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Changeのロゴを表示するクラスです。
/// </summary>
public class Change_Common_DispLogo : ItemLogo_Behavior
{
	private BaseGUITexture backGUITexture;
	private BaseGUITexture afterimageGUITexture;
	private BaseGUITexture changeTitleGUITexture;
	private BaseGUITexture flashTitle1GUITexture;
	

	void Start(){
		backGUITexture = CreateNewBackTexture();
		
		afterimageGUITexture = CreateNewTitleTexture();
		
		changeTitleGUITexture = CreateNewTitleTexture();
		
		flashTitle1GUITexture = CreateNewTitleTexture();
	}

	public override void StartEffect(){
		Effects.SoundEffects.Change.Play();
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		TextureEnable(true);
		
		Effects.SoundEffects.Change.Play();
		
		float nowTime = 1.4f;
		
		backGUITexture.colorInTime.StartProgress(new Color(0, 0, 0, 0), new Color(0.5f, 0.5f, 0.5f, 0.5f), nowTime);
		

		while(backGUITexture.colorInTime.isRunning){
			yield return new WaitForSeconds(0);
		}
		
		
		//ChangeTitleFadeIn
		nowTime = 0.1f;
		
		changeTitleGUITexture.StartScaling(3, 1, nowTime);
		changeTitleGUITexture.colorInTime.StartProgress(new Color(1f, 1f, 1f, 0), new Color(0.5f, 0.5f, 0.5f, 0.5f), nowTime);
		
		while(changeTitleGUITexture.rectInTime.isRunning || changeTitleGUITexture.colorInTime.isRunning){
			yield return new WaitForSeconds(0);
		}
		
		
		//decided
		nowTime = 0.3f;
		
		changeTitleGUITexture.StartFlash(new Color(1f, 1f, 1f, 1f), nowTime);
		flashTitle1GUITexture.StartShock(2, 1, nowTime);
		
		while(changeTitleGUITexture.flashInTime.isRunning || flashTitle1GUITexture.shockInTime.isRunning){
			yield return new WaitForSeconds(0);
		}


		nowTime = 0.1f;
		changeTitleGUITexture.StartMoveAs(0, -1, nowTime);
		// Reads the title's endRect right after StartMoveAs, so the afterimage heads to where the
		// title will end; this line must follow that call.
		afterimageGUITexture.rectInTime.StartProgress(afterimageGUITexture.baseRect, changeTitleGUITexture.rectInTime.endRect, nowTime);
		afterimageGUITexture.colorInTime.StartProgress(new Color(0.5f, 0.5f, 0.5f, 0), new Color(1, 1, 1, 0.4f), nowTime);
		while(changeTitleGUITexture.rectInTime.isRunning){
			yield return new WaitForSeconds(0);
		}
		
		nowTime = 0.5f;
		yield return new WaitForSeconds(nowTime);
		
		nowTime = 0.1f;
		
		// The shock and flash take 0.2, but the loop waits only for the 0.1 move, so both run on
		// into the 0.35 pause.
		flashTitle1GUITexture.StartShock(1.5f, 0.5f, 0.2f);
		
		changeTitleGUITexture.StartFlash(new Color(1, 1, 1, 1), 0.2f);
		changeTitleGUITexture.StartMoveAs(0, 50, nowTime);
		
		while(changeTitleGUITexture.rectInTime.isRunning){
			yield return new WaitForSeconds(0);
		}
		
		nowTime = 0.35f;
		yield return new WaitForSeconds(nowTime);
		
		
		nowTime = 0.1f;
		
		changeTitleGUITexture.StartMoveTo(50, logoDefaultY-1, nowTime);
		while(changeTitleGUITexture.rectInTime.isRunning){
			yield return new WaitForSeconds(0);
		}


		
		// The move and the fade take 0.05 while the loop waits on the 0.3 afterimage shock, which
		// also covers the equally long flash shock.
		nowTime = 0.05f;
		afterimageGUITexture.StartShock(3, 0.5f, 0.3f);
		flashTitle1GUITexture.StartShock(3, 0.3f, 0.3f);
		
		changeTitleGUITexture.StartMoveTo(50, logoDefaultY, nowTime);
		changeTitleGUITexture.StartColorTo(new Color(0, 0, 0, 0), nowTime);


		while(afterimageGUITexture.shockInTime.isRunning){
			yield return new WaitForSeconds(0);
		}
	}
}
