/*
 * Runs a scripted tutorial level as coroutines: RunTutorialLevel sets the player's icon and cards,
 * plays the battle-start effect, fades in and shows an intro text before handing off to
 * HighAndLowTutorial. That coroutine fills the opponent numbers and log, explains them, then waits
 * for a stamp item to be used. Most waits check isExit so leaving ends the sequence early.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Level_08_Stamp : UserJoinTutorialLevelButtonEventBase
{

	private void Awake()
	{
		SetButtonInfo(TutorialLevel.Seven);
	}



	IEnumerator HighAndLowTutorial()
	{
		Effect.Card.SetEnemyNumbers("570");
		SetOpponentNumber("570");
		ClearLog();
		AddLog("345");
		AddLog("712");
		AddLog("561");
		AddLog("980");
		AddLog("057");
		AddText(LangManager.GetWording(LangMsg.TUTORIAL_07_07));
		yield return StartCoroutine(StartTextWindow());
		if (isExit)	yield break;

		
		while (true)
		{
			//UI表示
			VisibleKeybord();
			EnableCallKeybord();
			VisibleLog();
			VisibleItemArrow(127);
			
			yield return StartCoroutine(StartSelectStamp());
			if (isExit)	yield break;
			
			// Only a positive useItem ends the loop; any other selection shows the UI and prompt
			// again.
			if (stampPopup.useItem > 0)
			{
				break;
			}
		}
		InvisibleKeybord();
		InvisibleLog();
		AddText(LangManager.GetWording(LangMsg.TUTORIAL_07_08), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}
	protected override IEnumerator RunTutorialLevel()
	{
		//自分のアイコン
		SetIcon("999");
		
		//自分のカードの数字
		Effect.Card.SetMyNumbers("123");
		
		SetMenuButtonEnabled(false);
		
		Effect.BattleStart.LightingAndCamerawork.StartEffect();
		
		yield return StartCoroutine(FadeIn());
		// Polls once per frame so the card effects start only after the camera work has finished.
		while (Effect.BattleStart.LightingAndCamerawork.isRunning) {yield return 0;}
		Effects.CardEffects.EffectStart();
		
		AddText(LangManager.GetWording(LangMsg.TUTORIAL_02_01));
		yield return StartCoroutine(StartTextWindow());
		if (isExit)	yield break;
		
		yield return StartCoroutine(HighAndLowTutorial());
		if (isExit)	yield break;

		
	}
	
}
