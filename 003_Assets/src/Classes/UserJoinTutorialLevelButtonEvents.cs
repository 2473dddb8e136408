/*
 * Seven tutorial levels share one pattern: each class ties itself to a TutorialLevel value in
 * Awake and overrides RunTutorialLevel as a coroutine that the base class drives. A level queues
 * wording with AddText, plays it through StartTextWindow, and waits for input coroutines such as
 * StartSetNumber, StartCallNumber or StartSelectItem. After each of those it reads the shared
 * setNumber field and scores it against the enemy cards with GetEatBite and ShowEatBite.
 * Animations are started with StartEffect and polled each frame until isRunning turns false. After
 * every awaited window or input step the isExit flag is checked, so a level can be abandoned
 * between any two steps.
 */
using System;
using System.Collections;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// Level One lets the player choose their own number, puts it on their cards and ends after the
/// battle start and a clear message.
/// </summary>
public class Level_01_SetNumber : UserJoinTutorialLevelButtonEventBase { //Level_01 UserJoinTutorialLevelButtonEventBase         
	/// <summary>
	/// Each level class binds itself to its own TutorialLevel value here, before its coroutine is
	/// run.
	/// </summary>
	void Awake() {
		SetButtonInfo(TutorialLevel.One);
	}

	protected override IEnumerator RunTutorialLevel() { //Level_01 UserJoinTutorialLevelButtonEventBase

		// チュートリアル開始
		SetIcon("999");
		// Text is queued only after the fade-in completes; the queued pages are then played
		// together by the next StartTextWindow call.
		yield return StartCoroutine(FadeIn());
		
		AddText((LangManager.GetWording(LangMsg.tutorial_number_0)));
		AddText(LangManager.GetWording(LangMsg.tutorial_number_1));
		AddText(LangManager.GetWording(LangMsg.tutorial_number_2), TextWindowScript.TextType.Lesson);
		// If isExit was set while the window was open, the level stops here and nothing after this
		// line runs.
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		AddText  (LangManager.GetWording(LangMsg.tutorial_number_3));
		AddText(LangManager.GetWording(LangMsg.tutorial_number_4), TextWindowScript.TextType.Start);
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
		
		// The keyboard is shown before StartSetNumber so the player can enter the number that
		// coroutine waits for.
		VisibleKeybord();
		
		yield return StartCoroutine(StartSetNumber()); if(isExit) {yield break;}

		// setNumber is read right after StartSetNumber, so the chosen number is on the player's
		// cards before BattleStart plays.
		Effect.Card.SetMyNumbers   (setNumber);

		yield return StartCoroutine(BattleStart());

		// A half-second pause separates the battle start from the clear message; no isExit check
		// follows the last window because nothing comes after it.
		yield return new UnityEngine.WaitForSeconds(0.5f);
		AddText(LangManager.GetWording(LangMsg.tutorial_number_5), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}
}
/// <summary>
/// Level Two makes the player repeat guesses against the fixed enemy number until one scores
/// exactly one eat and no bites.
/// </summary>
public class Level_02_Eat : UserJoinTutorialLevelButtonEventBase {
	void Awake() {
		SetButtonInfo(TutorialLevel.Two);
	}

	protected override IEnumerator RunTutorialLevel() {

		// チュートリアル開始
		SetIcon("998");
		// Both numbers are fixed, so the only target result is known in advance and every player
		// sees the same lesson.
		Effect.Card.SetMyNumbers   ("123");
		Effect.Card.SetEnemyNumbers("908");
		yield return StartCoroutine(FadeIn());

		AddText(LangManager.GetWording(LangMsg.tutorial_eat_1));
		AddText(LangManager.GetWording(LangMsg.tutorial_eat_2));
		AddText(LangManager.GetWording(LangMsg.tutorial_eat_3));
		yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

		yield return StartCoroutine(BattleStart());

		AddText(LangManager.GetWording(LangMsg.tutorial_eat_4), TextWindowScript.TextType.Lesson);
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		// The loop has no try limit; it ends only on the target score or when isExit stops the
		// level.
		while (true) {

			AddText(LangManager.GetWording(LangMsg.tutorial_eat_5), TextWindowScript.TextType.Start);
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

			VisibleKeybord();

			yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}

			// The menu button is disabled while the score is animated, so the score animation
			// plays without the menu.
			SetMenuButtonEnabled(false);

			yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));
			
			// GetEatBite is called twice with the same inputs, once for each count; any other mix
			// of counts falls through to the retry message.
			if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount == 1 &&
			   GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).biteCount == 0) {
				break;
			}
			
			AddText(LangManager.GetWording(LangMsg.tutorial_eat_6), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
		}

		SetMenuButtonEnabled(false);

		yield return new UnityEngine.WaitForSeconds(0.5f);
		AddText(LangManager.GetWording(LangMsg.tutorial_eat_7), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}
}
/// <summary>
/// Level Three repeats Level Two's flow and card numbers, but the exit condition is reversed: zero
/// eats and exactly one bite.
/// </summary>
public class Level_03_Bite : UserJoinTutorialLevelButtonEventBase {
	void Awake() {
		SetButtonInfo(TutorialLevel.Three);
	}

	protected override IEnumerator RunTutorialLevel() { //Level_03 UserJoinTutorialLevelButtonEventBase

		// チュートリアル開始
		SetIcon("999");
		Effect.Card.SetMyNumbers   ("123");
		Effect.Card.SetEnemyNumbers("908");
		yield return StartCoroutine(FadeIn());

		AddText(LangManager.GetWording(LangMsg.tutorial_bite_1));
		AddText(LangManager.GetWording(LangMsg.tutorial_bite_2));
		AddText(LangManager.GetWording(LangMsg.tutorial_bite_3));
		yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

		yield return StartCoroutine(BattleStart());

		AddText(LangManager.GetWording(LangMsg.tutorial_bite_4), TextWindowScript.TextType.Lesson);
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		while (true) {

			AddText(LangManager.GetWording(LangMsg.tutorial_bite_5), TextWindowScript.TextType.Start);
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

			VisibleKeybord();

			yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}

			SetMenuButtonEnabled(false);

			yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));
			
			// Only a guess with eatCount 0 and biteCount 1 ends the loop; every other result shows
			// the retry message.
			if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount == 0 &&
			   GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).biteCount == 1) {
				break;
			}
			
			AddText(LangManager.GetWording(LangMsg.tutorial_bite_6), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
		}

		yield return new UnityEngine.WaitForSeconds(0.5f);
		AddText(LangManager.GetWording(LangMsg.tutorial_bite_7), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}
}
/// <summary>
/// Level Four is a practice round against "159": the player gets five guesses per round and the
/// round restarts until a guess matches all digits.
/// </summary>
public class Level_04_Practice : UserJoinTutorialLevelButtonEventBase {
	void Awake() {
		SetButtonInfo(TutorialLevel.Four);
	}

	protected override IEnumerator RunTutorialLevel() {

		// チュートリアル開始
		SetIcon("998");
		Effect.Card.SetMyNumbers ("123");
		Effect.Card.SetEnemyNumbers("159");
		// The same number goes to the enemy cards and to SetOpponentNumber, so the cards and the
		// opponent number both show "159".
		SetOpponentNumber("159");
		ClearLog();

		SetMenuButtonEnabled(false);

		// The lighting effect starts before the fade-in, so both play together; the loop below
		// then waits for the lighting to finish before the cards effect starts.
		Effect.BattleStart.LightingAndCamerawork.StartEffect();

		yield return StartCoroutine(FadeIn());

		// yield return 0 resumes on the next frame, so this polls the effect once per frame.
		while(Effect.BattleStart.LightingAndCamerawork.isRunning) {
			yield return 0;
		}

		Effects.CardEffects.EffectStart();

		AddText(LangManager.GetWording(LangMsg.tutorial_practice_1));
		AddText(LangManager.GetWording(LangMsg.tutorial_practice_2));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		SetMenuButtonEnabled(false);

		Effects.SoundEffects.CardRotation.Play();

		// The enemy card at index 1 is flipped open while being lifted by 0.04 units.
		Card_Object centerCard = Effects.CardEffects.enemyCards[1];

		centerCard.reverse.Open        (0.2f);
		centerCard.move  .MoveAs(UnityEngine.Vector3.up * 0.04f, 0.2f);

		// Only the flip is awaited; the lift uses the same 0.2 seconds, then ToDefault returns the
		// card and that move is awaited too.
		while(centerCard.reverse.isRunning) {
			yield return 0;
		}
		
		centerCard.move.ToDefault(0.2f);

		while(centerCard.move.isRunning) {
			yield return 0;
		}

		yield return new UnityEngine.WaitForSeconds(0.5f);


		// Each pass of this loop is one round of up to maxTurn guesses; the loop is left only by
		// the success break or by isExit.
		while (true) {
			AddText(LangManager.GetWording(LangMsg.tutorial_practice_3), TextWindowScript.TextType.LessonStart);
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

			VisibleKeybord();
			VisibleLog();

			int maxTurn = 5;
			bool wasNumer0n = false;
			// A miss continues to the next turn; after the fifth miss the for loop ends with
			// wasNumer0n still false, which leads to the retry path.
			for(int i=0;i<maxTurn;i++){
				VisibleKeybord();

				yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}
				
				SetMenuButtonEnabled(false);

				// Each guess is logged before scoring, so the log holds every guess of the current
				// round.
				AddLog(setNumber);

				yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));
				
				// Success means the eat count equals tutorialDigit, the base-class field for the
				// number's length.
				if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount != tutorialDigit) {
					continue;
				}

				// The log is hidden before the Numer0n logo plays over the screen.
				InvisibleLog();

				Effect.BattleEnd.Numer0n.DispLogo.StartEffect();
				while(Effect.BattleEnd.Numer0n.DispLogo.isRunning) {
					yield return 0;
				}

				wasNumer0n = true;
				break;
			}


			if(wasNumer0n) {
				AddText(LangManager.GetWording(LangMsg.tutorial_practice_5), TextWindowScript.TextType.Clear);
				yield return StartCoroutine(StartTextWindow());
				break;
			}

			// Retry path: this is reached only after all five guesses missed.
			AddText(LangManager.GetWording(LangMsg.tutorial_practice_4), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			// Clearing the log and resetting the turn counter to 1 makes the next round's log
			// start from the first turn again.
			ClearLog();
			SetNextLogTurn   (1);
		}
	}
}
/// <summary>
/// Level Five teaches four attack items in a fixed order. Each item lesson sets its own enemy
/// number and preset log, then repeats an item-and-guess attempt until a guess scores three eats.
/// </summary>
public class Level_05_AttackItem : UserJoinTutorialLevelButtonEventBase {
	void Awake() {
		SetButtonInfo(TutorialLevel.Five);
	}

	protected override IEnumerator RunTutorialLevel() {

		// チュートリアル開始
		SetIcon("999");
		Effect.Card.SetMyNumbers ("123");
		SetMenuButtonEnabled(false);

		Effect.BattleStart.LightingAndCamerawork.StartEffect();
		
		yield return StartCoroutine(FadeIn());
		
		while(Effect.BattleStart.LightingAndCamerawork.isRunning) {
			yield return 0;
		}

		Effects.CardEffects.EffectStart();

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_1));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_2));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_3));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_4));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_5));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_6));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_7));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_8));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_9));
		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_10));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		// Each item lesson is a nested coroutine; an isExit set inside one also ends this parent
		// right after it returns.
		yield return StartCoroutine(DoubleTutorial()); if(isExit) {yield break;}

		yield return StartCoroutine(HighAndLowTutorial()); if(isExit) {yield break;}

		yield return StartCoroutine(TargetTutorial()); if(isExit) {yield break;}

		yield return StartCoroutine(SlashTutorial()); if(isExit) {yield break;}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_29), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());

		Effect.BattleEnd.Numer0n.DispLogo.StartEffect();
		while(Effect.BattleEnd.Numer0n.DispLogo.isRunning) {
			yield return 0;
		}
	}

	/// <summary>
	/// Double lesson: the enemy number is "384", four guesses are preset in the log, and each
	/// attempt allows two guesses after the item is used.
	/// </summary>
	IEnumerator DoubleTutorial() {

		Effect.Card.SetEnemyNumbers("384");
		SetOpponentNumber("384");

		SetItem(Items.Double);

		ClearLog(); AddLog ("182"); AddLog ("789"); AddLog ("012"); AddLog ("438");

		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_27));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_26), TextWindowScript.TextType.LessonStart);
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_28));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_11));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		// The item and arrow are set again on every pass, so a retry starts with the item offered
		// just as on the first attempt.
		while (true) {
			SetItem(Items.Double);
			VisibleItemArrow(440f);
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_12));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			yield return StartCoroutine(StartSelectItem()); if(isExit) {yield break;}

			VisibleLog();
			SetMenuButtonEnabled(false);

			// The item effects run strictly one after another, each awaited before the next
			// starts.
			Effect.Double.Common.DispLogo.         StartEffect();
			while(Effect.Double.Common.DispLogo.         isRunning) {
				yield return 0;
			}
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_13));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
			
			SetMenuButtonEnabled(false);

			Effect.Double.Attack.WaitSelectViewCard.StartEffect();
			// This waits on isPresenting rather than isRunning, so the shown digit can be set
			// while the effect is still on screen; EndEffect then closes it and isRunning is
			// awaited.
			while(Effect.Double.Attack.WaitSelectViewCard.isPresenting) {
				yield return 0;
			}
			// A fixed shown-digit string makes the item's result the same on every attempt.
			Effect.Double.Result.SetShownDigit("00010");
			yield return new UnityEngine.WaitForSeconds(0.5f);

			Effect.Double.Attack.WaitSelectViewCard.EndEffect();
			while(Effect.Double.Attack.WaitSelectViewCard.isRunning) { yield return 0; }

			Effect.Double.Attack.ShowCard.StartEffect();
			while(Effect.Double.Attack.ShowCard.isRunning) {
				yield return 0;
			}

			// The Double result is logged as its own entry before the player guesses.
			AddDoubleLog();
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_14));
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

			bool isCleared = false;
			// Two guesses are allowed here, unlike the single guess in the other item lessons; a
			// guess that does not score three eats moves on to the next one.
			for(int i=0;i<2;i++){
				VisibleKeybord();
				yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}
				
				SetMenuButtonEnabled(false);
				
				AddLog(setNumber);
				
				yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));

				if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount != 3) {
					continue;
				}

				isCleared = true;
				break;
			}

			if(isCleared) {
				InvisibleLog();
				break;
			}
			
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_15), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			// Four preset entries, the Double entry and two guesses make seven, so entries 7, 6
			// and 5 are removed from the highest down and numbering resumes at 5.
			DeleteLog(7); DeleteLog(6); DeleteLog(5); SetNextLogTurn   (5);
			InvisibleLog();
		}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_16), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}


	/// <summary>
	/// High-and-low lesson: the enemy number is "570", five guesses are preset, and each attempt
	/// allows one guess after the item is shown.
	/// </summary>
	IEnumerator HighAndLowTutorial() {

		Effect.Card.SetEnemyNumbers("570");
		SetOpponentNumber("570");

		SetItem(Items.HighAndLow);

		ClearLog(); AddLog ("345"); AddLog ("712"); AddLog ("561"); AddLog ("980"); AddLog ("057");

		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_35));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_36));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_37), TextWindowScript.TextType.LessonStart);
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_38));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_17));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}


		while (true) {
			SetItem(Items.HighAndLow);
			VisibleItemArrow(440f);
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_18));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			yield return StartCoroutine(StartSelectItem()); if(isExit) {yield break;}

			VisibleLog();
			SetMenuButtonEnabled(false);

			Effect.HighAndLow.Common.DispLogo.              StartEffect();
			while(Effect.HighAndLow.Common.DispLogo.              isRunning) {
				yield return 0;
			}
			Effect.HighAndLow.Attack.DispHighOrLow.          StartEffect();
			while(Effect.HighAndLow.Attack.DispHighOrLow.          isRunning) {
				yield return 0;
			}
			// The high/low result is logged before the guess, so a failed attempt leaves two new
			// entries.
			AddHighLowLog();
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_19));
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

			VisibleKeybord();
			yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}
			
			SetMenuButtonEnabled(false);
			
			AddLog(setNumber);
			
			yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));

			if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount == 3) {
				InvisibleLog();
				break;
			}
			
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_20), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			// Five preset entries, the high/low entry and one guess make seven, so entries 7 and 6
			// go and numbering resumes at 6.
			DeleteLog(7); DeleteLog(6); SetNextLogTurn   (6);
			InvisibleLog();
		}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_21), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}

	/// <summary>
	/// Target lesson: the enemy number is "469", four guesses are preset, and each attempt allows
	/// one guess after the target result.
	/// </summary>
	IEnumerator TargetTutorial() {

		Effect.Card.SetEnemyNumbers("469");
		SetOpponentNumber("469");

		SetItem(Items.Target);

		ClearLog(); AddLog ("345"); AddLog ("012"); AddLog ("409"); AddLog ("489");

		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_39));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_40));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_41), TextWindowScript.TextType.LessonStart);
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_42));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_22));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		while (true) {
			SetItem(Items.Target);
			VisibleItemArrow(440f);
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_23));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			yield return StartCoroutine(StartSelectItem()); if(isExit) {yield break;}

			VisibleLog();
			SetMenuButtonEnabled(false);

			Effect.Target.Common.DispLogo.         StartEffect();
			while(Effect.Target.Common.DispLogo.         isRunning) {
				yield return 0;
			}
			Effect.Target.Attack.PresentTargetNumber.StartEffect();
			while(Effect.Target.Attack.PresentTargetNumber.isRunning) {
				yield return 0;
			}
			// The target effects run as a chain of present, select and result, each finished
			// before the next starts.
			Effect.Target.Attack.SelectTargetNumber. StartEffect();
			while(Effect.Target.Attack.SelectTargetNumber. isRunning) {
				yield return 0;
			}
			Effect.Target.Attack.DispTargetResult.   StartEffect();
			while(Effect.Target.Attack.DispTargetResult.   isRunning) {
				yield return 0;
			}
			// The log entry uses the number the effect chain left in Effect.Target.Result.
			AddTargetLog(Effect.Target.Result.GetTargetNumber());
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_24));
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}

			VisibleKeybord();
			yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}
			
			SetMenuButtonEnabled(false);
			
			AddLog(setNumber);
			
			yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));

			if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount == 3) {
				InvisibleLog();
				break;
			}

			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_25), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			// Four preset entries, the target entry and one guess make six, so entries 6 and 5 go
			// and numbering resumes at 5.
			DeleteLog(6); DeleteLog(5); SetNextLogTurn   (5);
			InvisibleLog();
		}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_30), TextWindowScript.TextType.Clear);
		yield return StartCoroutine(StartTextWindow());
	}

	/// <summary>
	/// Slash lesson: the enemy number is "084", three guesses are preset, and each attempt allows
	/// one guess; its closing message comes from RunTutorialLevel right after it returns.
	/// </summary>
	IEnumerator SlashTutorial() {

		Effect.Card.SetEnemyNumbers("084");
		SetOpponentNumber("084");

		SetItem(Items.Slash);

		ClearLog();
		AddLog ("158");
		AddLog ("874");
		AddLog ("408");
		
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_43));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_44));
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_45), TextWindowScript.TextType.LessonStart);
		AddText (LangManager.GetWording(LangMsg.tutorial_attackitem_46));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_31));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		while (true) {
			SetItem(Items.Slash);
			VisibleItemArrow(440f);
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_32));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
			
			yield return StartCoroutine(StartSelectItem()); if(isExit) {yield break;}

			VisibleLog();
			SetMenuButtonEnabled(false);

			Effect.Slash.Common.DispLogo.       StartEffect();
			while(Effect.Slash.Common.DispLogo.       isRunning) {
				yield return 0;
			}
			Effect.Slash.Attack.DispSlashNumber.StartEffect();
			while(Effect.Slash.Attack.DispSlashNumber.isRunning) {
				yield return 0;
			}
			AddSlashLog();
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_33));
			yield return StartCoroutine(StartTextWindow());if(isExit) {yield break;}
			
			VisibleKeybord();
			yield return StartCoroutine(StartCallNumber()); if(isExit) {yield break;}
			
			SetMenuButtonEnabled(false);
			
			AddLog(setNumber);
			
			yield return StartCoroutine(ShowEatBite(Effect.Card.GetEnemyNumbers(), setNumber));
			
			if(GetEatBite(Effect.Card.GetEnemyNumbers(), setNumber).eatCount == 3) {
				InvisibleLog();
				break;
			}
			
			AddText(LangManager.GetWording(LangMsg.tutorial_attackitem_34), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
			
			// Three preset entries, the slash entry and one guess make five, so entries 5 and 4 go
			// and numbering resumes at 4.
			DeleteLog(5); DeleteLog(4); SetNextLogTurn   (4);
			InvisibleLog();
		}
	}
}
/// <summary>
/// Level Six shows two defence items once each, in order; there is no guessing and no retry loop,
/// and each lesson ends when its effect chain finishes.
/// </summary>
public class Level_06_DefenceItem : UserJoinTutorialLevelButtonEventBase {
		void Awake() {
			SetButtonInfo(TutorialLevel.Six);
		}
		
		protected override IEnumerator RunTutorialLevel() {
			
			// チュートリアル開始
			SetIcon("998");
			Effect.Card.SetMyNumbers ("123");

			SetMenuButtonEnabled(false);
			Effect.BattleStart.LightingAndCamerawork.StartEffect();
			yield return StartCoroutine(FadeIn());
			
			while(Effect.BattleStart.LightingAndCamerawork.isRunning) {
				yield return 0;
			}

			Effects.CardEffects.EffectStart();

			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_1));
			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_2));
			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_3));
			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_4));
			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_5));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			// The Change lesson runs only after the Shuffle lesson returns without isExit set.
			yield return StartCoroutine(ShuffleTutorial()); if(isExit) {yield break;}

			yield return StartCoroutine(ChangeTutorial()); if(isExit) {yield break;}

			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_13), TextWindowScript.TextType.Clear);
			yield return StartCoroutine(StartTextWindow());

			Effect.BattleEnd.Numer0n.DispLogo.StartEffect();
			while(Effect.BattleEnd.Numer0n.DispLogo.isRunning) {
				yield return 0;
			}
		}

		/// <summary>
		/// Shuffle lesson: after the item is picked, it plays the logo, present, shuffle and
		/// display effects in sequence.
		/// </summary>
		IEnumerator ShuffleTutorial() {
		
			SetItem(Items.Shuffle);

			AddText (LangManager.GetWording(LangMsg.tutorial_defenceitem_6));
			AddText (LangManager.GetWording(LangMsg.tutorial_defenceitem_7), TextWindowScript.TextType.LessonStart);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			VisibleItemArrow(440f);
			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_8));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			yield return StartCoroutine(StartSelectItem()); if(isExit) {yield break;}

			SetMenuButtonEnabled(false);

			// Each effect is polled until it stops before the next one starts, so the four steps
			// never overlap.
			Effect.Shuffle.Common.DispLogo.                StartEffect();
			while(Effect.Shuffle.Common.DispLogo.                isRunning) {
				yield return 0;
			}

			Effect.Shuffle.Defence.PresentShuffleCards.    StartEffect();
			while(Effect.Shuffle.Defence.PresentShuffleCards.    isRunning) {
				yield return 0;
			}

			Effect.Shuffle.Defence.ShuffleCards.           StartEffect();
			while(Effect.Shuffle.Defence.ShuffleCards.           isRunning) {
				yield return 0;
			}

			Effect.Shuffle.Defence.DispShuffleCards.       StartEffect();
			while(Effect.Shuffle.Defence.DispShuffleCards.       isRunning) {
				yield return 0;
			}

			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_9), TextWindowScript.TextType.Clear);
			yield return StartCoroutine(StartTextWindow());
		}

		/// <summary>
		/// Change lesson: it mirrors the Shuffle lesson, but its chain includes a SelectChangeCard
		/// step before the result is displayed.
		/// </summary>
		IEnumerator ChangeTutorial() {
		
			SetItem(Items.Change);

			AddText (LangManager.GetWording(LangMsg.tutorial_defenceitem_10));
			AddText (LangManager.GetWording(LangMsg.tutorial_defenceitem_11));
			AddText (LangManager.GetWording(LangMsg.tutorial_defenceitem_12));
			AddText (LangManager.GetWording(LangMsg.tutorial_defenceitem_16), TextWindowScript.TextType.LessonStart);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			VisibleItemArrow(440f);
			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_14));
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			yield return StartCoroutine(StartSelectItem()); if(isExit) {yield break;}

			SetMenuButtonEnabled(false);

			Effect.Change.Common.DispLogo.                 StartEffect();
			while(Effect.Change.Common.DispLogo.                 isRunning) {
				yield return 0;
			}

			Effect.Change.Defence.PresentChangeCards.      StartEffect();
			while(Effect.Change.Defence.PresentChangeCards.      isRunning) {
				yield return 0;
			}

			Effect.Change.Defence.SelectChangeCard.        StartEffect();
			while(Effect.Change.Defence.SelectChangeCard.        isRunning) {
				yield return 0;
			}

			Effect.Change.Defence.DispChangeCard.          StartEffect();
			while(Effect.Change.Defence.DispChangeCard.          isRunning) {
				yield return 0;
			}

			AddText(LangManager.GetWording(LangMsg.tutorial_defenceitem_15), TextWindowScript.TextType.Clear);
			yield return StartCoroutine(StartTextWindow());
		}
	}

/// <summary>
/// The final level checks the player kind and either records completion and moves to the Room
/// scene, or marks the run as failed and moves to the Login scene.
/// </summary>
public class Level_07_Battle : UserJoinTutorialLevelButtonEventBase {
	void Awake() {
		SetButtonInfo(TutorialLevel.Eight);
	}

	protected override IEnumerator RunTutorialLevel() {
		
		// チュートリアル開始
		SetIcon("999");

		yield return StartCoroutine(FadeIn());

		AddText(LangManager.GetWording(LangMsg.tutorial_zero));
		yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

		// Any kind other than PlayerKind.Player takes the completion path; a Player takes the
		// failure path below.
		if(Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.PlayerKind != PlayerKind.Player) {
			AddText(LangManager.GetWording(LangMsg.tutorial_leave));
			AddText(LangManager.GetWording(LangMsg.tutorial_clear), TextWindowScript.TextType.Clear);

			//GameからBonusをもらってきてないならここで報酬分を表示
			string strComplete = UnityEngine.PlayerPrefs.GetString("TutorialCompleteBonus", "0");
			if(string.Equals(strComplete, "0")) {
				AddText(LangManager.GetWording(LangMsg.tutorial_clearbonus), TextWindowScript.TextType.OK);
			}

			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}

			yield return StartCoroutine(FadeOut());

			if(Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.PlayerKind != PlayerKind.Player){
				// string.Format builds the key "Tutorial_Comp_Lv8", and 1 is stored under it.
				UnityEngine.PlayerPrefs.SetInt(string.Format("Tutorial_Comp_Lv{0}", 8), 1);

				SceneChange("Room");
			} else {
				SceneChange("Login");
			}

		}else{
			AddText(LangManager.GetWording(LangMsg.tutorial_failed), TextWindowScript.TextType.OK);
			yield return StartCoroutine(StartTextWindow()); if(isExit) {yield break;}
			// isFailed is set before the fade-out, so it is already true when the scene change is
			// requested.
			isFailed = true;
			yield return StartCoroutine(FadeOut());
			SceneChange("Login");
		}

		// After the scene change is requested, this endless one-frame wait keeps the coroutine
		// from ever finishing and returning to its caller.
		while(true) {
			yield return 0;
		}
	}
}
