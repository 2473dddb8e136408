/*
 * Holds the shared logo effect and two shared effects for High and Low. The card-flip effect turns
 * over a list of cards, records the High or Low each one shows and hands the array to Result. In
 * quest mode the flip is split into two runs: a fade-out run that flips the cards and stores the
 * values, and a later fade-in run that closes the cards and reports the stored values. The logo
 * effect fades in a backdrop and a title, sweeps a blue High and a red Low title across the
 * screen, then fades everything out.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighAndLow_Common : MonoBehaviour {

	public HighAndLow_Common_DispLogo DispLogo;		//ロゴの表示

}

/// <summary>
/// Attack or Defenceの時にカードをめくる
/// </summary>
public class HighAndLow_Common_DispHighOrLow : EffectBehavior {

	/// <summary>
	/// Both lists come from StartEffect and must hold at least digitCount entries, with each card
	/// at the same index as its position.
	/// </summary>
	private List<Card_Object> cards;						//動かすカード
	private List<Transform> positions;						//カードのポジション
	/// <summary>
	/// A value of 1 selects the fade-out run of a quest; any other value selects the fade-in run.
	/// </summary>
	private int intQuestType = 1;							//クエスト関連だったら何を行うかの値
	private bool bolQuest = false;							//クエスト中か
	private bool bolFinishedEffect = false;					//演出終了
	/// <summary>
	/// Kept between the fade-out and fade-in runs so the second run can report what the first one
	/// revealed.
	/// </summary>
	private HighOrLow[] questHighOrLow;						//FadeOutで決めたHighOrLow

	/// <summary>
	/// Questの設定。Questなら、HighAndLow_Quest_Typeの代わり
	/// </summary>
	/// <param name="quest">クエスト中か</param>
	/// <param name="type">タイプ</param>
	public void SetQuest(bool quest, int type) {
		bolQuest = quest;
		intQuestType = type;
	}

	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="highlowCards">カード一覧</param>
	/// <param name="highlowPositions">開始時の位置</param>
	public void StartEffect(List<Card_Object> highlowCards, List<Transform> highlowPositions) {
		// Cleared before starting so the polling loop waits for this run's sub-coroutine and not
		// an earlier one.
		bolFinishedEffect = false;
		cards = highlowCards;
		positions = highlowPositions;
		BaseStartEffect();
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		// Both branches start a sub-coroutine and then poll bolFinishedEffect each frame; the
		// sub-coroutine sets that flag as its last step.
		if (bolQuest) {
			StartCoroutine(QuestEffect());
			while (!bolFinishedEffect) { yield return new WaitForSeconds(0.0f); }
		}else {
			StartCoroutine(RegularEffect());
			while (!bolFinishedEffect) { yield return new WaitForSeconds(0.0f); }
		}
	}

	//レギュラー演出
	private IEnumerator<WaitForSeconds> RegularEffect() {
		HighOrLow[] newHighOrLow = new HighOrLow[Effects.CardEffects.digitCount];
		Effects.CardEffects.EffectStart();
		float nowTime = 0.4f;
		for(int i=0;i<Effects.CardEffects.digitCount;i++) {
			Effects.SoundEffects.CardRotation.Play();
			// Sets the card's High or Low face and records the value it returns, one card after
			// another, 0.4 s each.
			newHighOrLow[i] = cards[i].SetHighOrLowTexture();
			cards[i].reverse.Open(nowTime);
			cards[i].move.MoveTo(positions[i].position,nowTime);
			cards[i].angle.ToAngle(positions[i].eulerAngles.x, nowTime);
			while (cards[i].reverse.isRunning) { yield return new WaitForSeconds(0.0f); }
			while (cards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }				
			while (cards[i].angle.isRunning) { yield return new WaitForSeconds(0.0f); }	
		}
		yield return new WaitForSeconds(1.0f);
		nowTime = 0.4f;
		for(int i=0;i<Effects.CardEffects.digitCount;i++) {
			Effects.SoundEffects.CardRotation.Play();
			cards[i].reverse.Close(nowTime);
			// With nowTime at 0.4, the lift takes 0.1 s, and the return and the turn take 0.3 s
			// each.
			cards[i].move.MoveAs(new Vector3(0,0.01f,0), nowTime/4*1);
			while (cards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }
			cards[i].move.ToDefault(nowTime/4*3);
			cards[i].angle.ToDefault(nowTime/4*3);
			while (cards[i].reverse.isRunning) { yield return new WaitForSeconds(0.0f); }
			while (cards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }				
			while (cards[i].angle.isRunning) { yield return new WaitForSeconds(0.0f); }	
			cards[i].SetNumberTexture();
		}
		Effects.CardEffects.EffectEnd();
		Effect.HighAndLow.Result.SetHighOrLow(newHighOrLow);
		bolFinishedEffect = true;
	}

	//クエスト演出
	private IEnumerator<WaitForSeconds> QuestEffect() {

		// The stored array is reused only in the fade-in run; the fade-out run allocates a fresh
		// one. Storing that array before it is filled lets the fade-out loop fill questHighOrLow
		// directly. A fade-in run with nothing stored sends an array of default values.
		HighOrLow[] newHighOrLow = (intQuestType != 1 && questHighOrLow != null) ? questHighOrLow : new HighOrLow[Effects.CardEffects.digitCount];
		questHighOrLow = newHighOrLow;
		float nowTime = 0.4f;

		Effects.CardEffects.EffectStart();
		Renderer fadePlane = Effects.CameraEffects.fadeOut.fadePlane;

		//FadeOut
		if (intQuestType == 1) {
			for(int i=0;i<Effects.CardEffects.digitCount;i++) {
				Effects.SoundEffects.CardRotation.Play();
				newHighOrLow[i] = cards[i].SetHighOrLowTexture();
				cards[i].reverse.Open(nowTime);
				cards[i].move.MoveTo(positions[i].position,nowTime);
				cards[i].angle.ToAngle(positions[i].eulerAngles.x, nowTime);
				while (cards[i].reverse.isRunning) { yield return new WaitForSeconds(0.0f); }
				while (cards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }				
				while (cards[i].angle.isRunning) { yield return new WaitForSeconds(0.0f); }	
			}
			Vector3 fadePlaneNewPos = new Vector3(fadePlane.transform.localPosition.x, fadePlane.transform.localPosition.y, 0.2887889f);
			fadePlane.transform.localPosition = fadePlaneNewPos;
			// Puts the fade plane at a fixed depth with alpha 0.8, so the flipped cards are shown
			// over a darkened screen. EffectEnd and Result are left to the fade-in run.
			fadePlane.material.SetFloat("_Alpha", 0.8f);
			fadePlane.enabled = true;
			yield return new WaitForSeconds(0.0f);

		//FadeIn
		}else {
			fadePlane.enabled = false;
			for(int i=0;i<Effects.CardEffects.digitCount;i++) {
				Effects.SoundEffects.CardRotation.Play();
				cards[i].reverse.Close(nowTime);
				cards[i].move.MoveAs(new Vector3(0,0.01f,0), nowTime/4*1);
				while (cards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }
				cards[i].move.ToDefault(nowTime/4*3);
				cards[i].angle.ToDefault(nowTime/4*3);
				while (cards[i].reverse.isRunning) { yield return new WaitForSeconds(0.0f); }
				while (cards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }				
				while (cards[i].angle.isRunning) { yield return new WaitForSeconds(0.0f); }	
				cards[i].SetNumberTexture();
			}
			Effects.CardEffects.EffectEnd();
			Effect.HighAndLow.Result.SetHighOrLow(newHighOrLow);
		}
		bolFinishedEffect = true;
	}
}


/// <summary>
/// ロゴの表示
/// </summary>
public class HighAndLow_Common_DispLogo : ItemLogo_Behavior {

	private BaseGUITexture backGUITexture;			//背景
	private BaseGUITexture baseTitleGUITexture;		//ベースのタイトル
	private BaseGUITexture titleHightGUITexture;	//High
	private BaseGUITexture titleLowGUITexture;		//Low

	private void Start() { 
		// The main coroutine uses all four textures, so they are created here before it runs.
		backGUITexture = CreateNewBackTexture();
		baseTitleGUITexture = CreateNewTitleTexture();
		titleHightGUITexture = CreateNewTitleTexture();
		titleLowGUITexture = CreateNewTitleTexture();
	}

	/// <summary>
	/// 開始
	/// </summary>
	public override void StartEffect() {
		BaseStartEffect();
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {

		TextureEnable(true);
		Effects.SoundEffects.HighAndLow.Play();

		float nowTime = 0.5f;
		// The backdrop and the base title fade from clear to half grey over 0.5 s before any title
		// moves.
		backGUITexture.colorInTime.StartProgress(new Color(0f,0f,0f,0f), new Color(0.5f,0.5f,0.5f,0.5f), nowTime);
		baseTitleGUITexture.colorInTime.StartProgress(new Color(0f,0f,0f,0f), new Color(0.5f,0.5f,0.5f,0.5f), nowTime);
		while (backGUITexture.colorInTime.isRunning || baseTitleGUITexture.colorInTime.isRunning) { yield return new WaitForSeconds(0.0f); }

		//dispHigh
		nowTime = 0.3f;
		{
			Rect startRect = new Rect();
			Rect endRect = new Rect();

			//寄せがHIGH！select
			startRect = titleHightGUITexture.baseRect;
			endRect = titleHightGUITexture.GetScale(2);
			// High grows to scale 2 and shifts by +50% of the screen width in x and +15% of the
			// screen height in y (for example +640 and +108 at 1280×720), while fading to alpha 0
			// over 0.3 s.
			endRect.x += Screen.width/100f*50f;
			endRect.y += Screen.height/100f*15f;
			titleHightGUITexture.colorInTime.StartProgress(new Color(0f,0f,1f,0.5f), new Color(0.5f,0.5f,1f,0f), nowTime);
			titleHightGUITexture.rectInTime.StartProgress(startRect, endRect, nowTime);
		}
		while (titleHightGUITexture.colorInTime.isRunning || titleHightGUITexture.rectInTime.isRunning) { yield return new WaitForSeconds(0.0f); }

		nowTime = 0.1f;
		yield return new WaitForSeconds(nowTime);

		//dispLow
		nowTime = 0.3f;
		{
			Rect startRect = new Rect();
			Rect endRect = new Rect();
			//寄せがLOW！select
			startRect = titleLowGUITexture.baseRect;
			endRect = titleLowGUITexture.GetScale(2);
			// Low mirrors High, using red and subtracting the same offsets.
			endRect.x -= Screen.width/100f*50f;
			endRect.y -= Screen.height/100f*15f;
			titleLowGUITexture.colorInTime.StartProgress(new Color(1f,0f,0f,0.5f), new Color(1f,0.5f,0.5f,0f), nowTime);
			titleLowGUITexture.rectInTime.StartProgress(startRect, endRect, nowTime);
		}
		while (titleLowGUITexture.colorInTime.isRunning || titleLowGUITexture.rectInTime.isRunning) { yield return new WaitForSeconds(0.0f); }

		nowTime = 0.1f;
		yield return new WaitForSeconds(nowTime);

		//EndEffect
		nowTime = 0.35f;
		{
			Rect startRect = new Rect();
			Rect endRect = new Rect();
			startRect = titleHightGUITexture.baseRect;
			// The exit uses scale 3 and a full screen-width offset (for example ±1280 on a
			// 1280-wide screen) over 0.35 s.
			endRect = titleHightGUITexture.GetScale(3);
			endRect.x += Screen.width/100f*100f;
			endRect.y += Screen.height/100f*15f;
			titleHightGUITexture.colorInTime.StartProgress(new Color(0f,0f,1f,0.5f), new Color(0.5f,0.5f,1f,0f), nowTime);
			titleHightGUITexture.rectInTime.StartProgress(startRect, endRect, nowTime);

			startRect = titleLowGUITexture.baseRect;
			endRect = titleLowGUITexture.GetScale(3);
			endRect.x -= Screen.width/100f*100f;
			endRect.y -= Screen.height/100f*15f;
			titleLowGUITexture.colorInTime.StartProgress(new Color(1f,0f,0f,0.5f), new Color(1f,0.5f,0.5f,0f), nowTime);
			titleLowGUITexture.rectInTime.StartProgress(startRect, endRect, nowTime);

		}

		backGUITexture.StartColorTo(new Color(0f,0f,0f,0f), nowTime);
		baseTitleGUITexture.StartColorTo(new Color(0f,0f,0f,0f), nowTime);
		// The effect ends only after all six colour and rect tweens have stopped.
		while (backGUITexture.colorInTime.isRunning ||baseTitleGUITexture.colorInTime.isRunning || titleHightGUITexture.colorInTime.isRunning || titleHightGUITexture.rectInTime.isRunning || titleLowGUITexture.colorInTime.isRunning || titleLowGUITexture.rectInTime.isRunning) { yield return new WaitForSeconds(0.0f); }

	}
}
