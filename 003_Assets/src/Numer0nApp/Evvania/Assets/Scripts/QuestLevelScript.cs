/*
 * Runs a scripted, step-by-step tutorial match of a three-digit eat/bite number game, with one
 * step per scene load. Start reads the stored step for the current account type and launches the
 * matching coroutine, which sets currentQuestLevel so that OnGUI dispatches to the matching
 * HandleQuestLevelN drawing method. The stored value is one higher than the handler it selects:
 * stored 2 runs handler 1, and so on up to stored 6 running handler 5, while stored 0 skips the
 * tutorial. Coroutines and OnGUI cooperate through the bol* flags: coroutines poll popups, effects
 * and flags once per frame, and OnGUI draws overlays and flips flags on player input. The player's
 * secret number, chosen in the first step, is persisted and read back by every later step, so the
 * scripted opponent calls derived from it are the same in each.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Numer0n.Core.App;

public class QuestLevelScript : MonoBehaviour
{
  /// <summary>
  /// Sibling components looked up in Awake; Start and the coroutines use them without null checks,
  /// so each must sit on the same GameObject.
  /// </summary>
  private SceneChanger comSceneChanger;
  private Numer0nSetting comNmSetting;
  private BattleSetNumberScript comNumber;
  private BattleTimeBar comTimeBar;
  private BattlePopup comPopup;
  private QuestInfoPopup comQuestInfoPopup;
  private BattleLogScript comLog;
  private BattleSelectItemPopup comItem;

  /// <summary>
  /// Digit count of every number in play; it bounds the digit loops in DrawSelectNumber and
  /// CalculateEatBite and the length checks on entered numbers.
  /// </summary>
  private int intBattleLevel = 3;
  public AudioSource gAudio;
  public AudioSource gAudioSE;
  private AudioClip se_Answer;
  private AudioClip se_Win;
  private Texture2D texBack;
  private Texture2D texBg;
  private bool timeBarFocusAnimation = true;
  private DateTime dtmTimerStart = DateTime.Now;
  /// <summary>
  /// LockTimerCount is the consumed part of the call timer and LockTimerSetting its total, summed
  /// in milliseconds by DrawCallButtonProgressStart. The bar shows the unused share, so both the
  /// defaults (5000 of 10000) and the values set in QuestLevel2CoroutineP2 (100000 of 200000) start
  /// the bar at half width.
  /// </summary>
  private int LockTimerCount = 5000;
  private int LockTimerSetting = 10000;
  /// <summary>
  /// Opponent's fixed secret number; in step 5 it is also the only entry that unlocks the call.
  /// </summary>
  private string strOpponentPlayNumber = "726";
  /// <summary>
  /// The call the player must type in step 2; steps 3 to 5 replay it into the log.
  /// </summary>
  private string strPlayerCall1 = "760";
  /// <summary>
  /// Handler selector read by OnGUI and set by the step coroutines; while it is 0, OnGUI draws
  /// nothing.
  /// </summary>
  private int currentQuestLevel;
  /// <summary>
  /// Stored step read in Start; it is one higher than the currentQuestLevel that its coroutine
  /// sets.
  /// </summary>
  private int questLevel;
  private bool bolQuestLevel1GameStarted = false;
  private bool bolNumberSelected = false;
  private bool bolFullScreenButtonDrawEnabled = false;
  private bool bolQ5CallButtonFocusAnimation = false;
  private bool bolQ5ItemButtonFocusAnimation = false;
  private bool bolQ5HighLowAnimationFinished = false;
  private bool bolQuestLevel1NumerInputFinished = false;
  private bool bolCallTimeRunning = false;
  private bool bolDrawBlackPlane = false;
  private bool bolActivateBGGrey = false;
  private bool bolQuestTitleFinished = false;
  private bool bolBlink = false;
  private bool bolArrowUp = false;
  /// <summary>
  /// Vertical bob offset for the pointer arrows, kept between 0 and 10 by ArrowAnimCoroutine.
  /// </summary>
  private float arrowDeltaY = 10f;
  /// <summary>
  /// Every three-digit string with distinct digits, filled once in Start: 10 × 9 × 8 = 720 entries
  /// in ascending order.
  /// </summary>
  private List<string> callSet = new List<string>();

  void Awake()
  {
    // The string overload of GetComponent searches this GameObject only, and the as cast yields
    // null when a component is missing.
    comSceneChanger = this.GetComponent( "SceneChanger" ) as SceneChanger;
    comNmSetting = this.GetComponent( "Numer0nSetting" ) as Numer0nSetting;
    comNumber = this.GetComponent( "BattleSetNumberScript" ) as BattleSetNumberScript;
    comTimeBar = this.GetComponent( "BattleTimeBar" ) as BattleTimeBar;
    comPopup = this.GetComponent( "BattlePopup" ) as BattlePopup;
    comLog = this.GetComponent( "BattleLogScript" ) as BattleLogScript;
    comItem = this.GetComponent( "BattleSelectItemPopup" ) as BattleSelectItemPopup;
    comQuestInfoPopup = this.GetComponent( "QuestInfoPopup" ) as QuestInfoPopup;
  }

  void Start()
  {
    Effect.SkipItemLogo = false;
    se_Answer = Resources.Load( "Sound/se_Answer" ) as AudioClip;
    se_Win = Resources.Load( "Sound/se_Win" ) as AudioClip;

    // コンポーネント初期化
    comNumber.Visible = false;
    comTimeBar.Visible = false;
    comLog.Visible = false;
    comItem.Reset();

    // Places the number pad at y = ClientHeight − 510. The same 90 + 420 offset is reused below
    // for the call button, the arrows and popup positions, so these values move together.
    comNumber.Initialize( 5, CommonFunc.ClientHeight - 90 - 420, intBattleLevel );

    // *** ゲーム開始時の情報を設定 ***
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo = new GameInfo();
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.GameOrder = GameOrder.Opponent;

    // texBack is an opaque black 1×1 texture used by DrawTranparentWindow; texBg starts at 70%
    // black and is later rebuilt by SetTexBGAlpha.
    texBack = new Texture2D( 1, 1 );
    texBack.SetPixel( 0, 0, new Color( 0, 0, 0, 1 ) );
    texBack.Apply();

    texBg = new Texture2D( 1, 1 );
    texBg.SetPixel( 0, 0, new Color( 0, 0, 0, 0.7f ) );
    texBg.Apply();

    gAudio.audio.mute = !comNmSetting.EnableBGM;
    gAudioSE.audio.mute = !comNmSetting.EnableSE;
    Effect.EnableSound = comNmSetting.EnableSE;

    Effect.SetLanguage( LangManager.GetCurrentLanguage().ToName() );

    // initialize all possible combination of 3 digits unique numbers
    GenerateThreeDigitCallSet();

    // Must precede the dispatch below. The step coroutines call FirstTwoEatCall before their first
    // yield, that is, inside StartCoroutine, so callSet also has to be filled first.
    SetRunningQuestLevel();

    StartCoroutine( BlinkCoroutine() );
    StartCoroutine( ArrowAnimCoroutine() );

    // Stored step 2 goes through CallCameraRotate, and steps 3–6 start their coroutines directly;
    // a stored 1, or any value other than 0 and 2–6, starts nothing.
    if ( questLevel == 2 )
    {
      StartCoroutine( CallCameraRotate() );
    }

    if ( questLevel == 3 )
    {
      StartCoroutine( QuestLevel2Coroutine() );
    }

    if ( questLevel == 4 )
    {
      StartCoroutine( QuestLevel3Coroutine() );
    }

    if ( questLevel == 5 )
    {
      StartCoroutine( QuestLevel4Coroutine() );
    }

    if ( questLevel == 6 )
    {
      StartCoroutine( QuestLevel5Coroutine() );
    }

    // Stored 0 is handled as a skip: UpdateQuestSkipped jumps the stored step to 6 and leaves for
    // the Login scene.
    if ( questLevel == 0 )
    {
      UpdateQuestSkipped();
    }
  }

  /// <summary>
  /// Facebook accounts and other accounts keep separate progress; this method and the next three
  /// pick the matching setting in the same way.
  /// </summary>
  void SetRunningQuestLevel()
  {
    if ( comNmSetting.QuestUserType == QuestUserType.Facebook )
    {
      questLevel = comNmSetting.FacebookQuestLevel;
    }
    else
    {
      questLevel = comNmSetting.Numer0nQuestLevel;
    }
  }

  /// <summary>
  /// Advances the stored step by one; callers reload the "QuestLevel" scene right after, so Start
  /// then runs the next step.
  /// </summary>
  void UpdateQuestLevel()
  {
    if ( comNmSetting.QuestUserType == QuestUserType.Facebook )
    {
      comNmSetting.FacebookQuestLevel += 1;
    }
    else
    {
      comNmSetting.Numer0nQuestLevel += 1;
    }
  }

  void SaveUserCallNumber( string call )
  {
    if ( comNmSetting.QuestUserType == QuestUserType.Facebook )
    {
      comNmSetting.FacebookUserPlayerNumber = call;
    }
    else
    {
      comNmSetting.Numer0nUserPlayerNumber = call;
    }
  }

  /// <summary>
  /// Returns the number saved by SaveUserCallNumber in step one; later steps use it as the target
  /// for FirstTwoEatCall and as the player's own number.
  /// </summary>
  string GetUserCallNumber()
  {
    if ( comNmSetting.QuestUserType == QuestUserType.Facebook )
    {
      return comNmSetting.FacebookUserPlayerNumber;
    }

    return comNmSetting.Numer0nUserPlayerNumber;
  }

  /// <summary>
  /// Ends the tutorial: it clears the SkipBattleStartEffect that steps 2–5 set, sets the completion
  /// flag and resets the per-account status-checked flag.
  /// </summary>
  void CompleteQuestLevel()
  {
    Effect.SkipBattleStartEffect = false;
    Numer0n.Core.Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode = true;
    comNmSetting.QuestComplete = true;

    if ( comNmSetting.QuestUserType == QuestUserType.Facebook )
    {
      comNmSetting.FacebookQuestStatusChecked = false;
    }
    else
    {
      comNmSetting.Numer0nQuestStatusChecked = false;
    }
  }

  /// <summary>
  /// Binds the shared GameInfo to the battle log and shows it; oppLogVisible chooses whether the
  /// opponent's side of the log is shown.
  /// </summary>
  void InitializeLog( int turn, bool oppLogVisible )
  {
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.Turn = turn;
    comLog.OpponentLogVisible = oppLogVisible;
    comLog.GameInfo = Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo;
    comLog.BattleLevel = intBattleLevel;
    comLog.Visible = true;
  }

  /// <summary>
  /// Shows and enables the pad but leaves it locked; here only QuestLevel2CoroutineP2 and
  /// OnCallNumberForQ5 unlock it.
  /// </summary>
  void EnableNumberPad()
  {
    comNumber.Visible = true;
    comNumber.Enable = true;
    comNumber.Enter = false;
    comNumber.IsLock = true;
  }

  void DisableNumberPad()
  {
    comNumber.Visible = false;
    comNumber.Enable = false;
    comNumber.Enter = false;
    comNumber.IsLock = true;
  }

  void EnableTimeBar()
  {
    comTimeBar.Enable = true;
    comTimeBar.Visible = true;
  }

  void DisableTimeBar()
  {
    comTimeBar.Enable = false;
    comTimeBar.Visible = false;
  }

  /// <summary>
  /// Starts step one, then starts the camera-rotate effect at the next end of frame. StartCoroutine
  /// runs QuestLevel1Coroutine up to its first yield immediately, so currentQuestLevel and the grey
  /// cover are already set when the effect begins.
  /// </summary>
  IEnumerator<WaitForEndOfFrame> CallCameraRotate()
  {
    StartCoroutine( QuestLevel1Coroutine() );

    yield return new WaitForEndOfFrame();

    Effect.BattleStart.CameraRotate.StartEffect();
    Effect.Card.SetDigitCount( intBattleLevel );
  }

  /// <summary>
  /// OnGUI can run several times per frame, so the handlers below run repeatedly and guard one-time
  /// actions with flags; the dispatch depends on currentQuestLevel alone, which is how the
  /// coroutines switch screens.
  /// </summary>
  void OnGUI()
  {
    GUI.matrix = CommonFunc.GetClientMatrix();
    GUI.depth = -5;

    if ( currentQuestLevel == 1 )
    {
      HandleQuestLevel1();
    }

    if ( currentQuestLevel == 2 )
    {
      HandleQuestLevel2();
    }

    if ( currentQuestLevel == 3 )
    {
      HandleQuestLevel3();
    }

    if ( currentQuestLevel == 4 )
    {
      HandleQuestLevel4();
    }

    if ( currentQuestLevel == 5 )
    {
      HandleQuestLevel5();
    }
  }

  /// <summary>
  /// Draw order sets the layering: whatever is drawn after the grey overlay stays above it, which
  /// keeps the number prompt visible over the dimmed board.
  /// </summary>
  void HandleQuestLevel1()
  {
    DrawOpponentArea();

    if ( bolQuestLevel1GameStarted )
    {
      DrawInActivePlayerArea();
    }

    if ( bolActivateBGGrey )
    {
      GUI.DrawTexture( new Rect( 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight ), texBg );
    }
    
    // The prompt and finish button show only between the intro popup closing and the player
    // confirming a number.
    if ( bolQuestTitleFinished && !bolQuestLevel1NumerInputFinished )
    {
      DrawSelectNumber( comNumber.Number );
      OnSetNumber();
    }
  }

  void HandleQuestLevel2()
  {
    DrawInActivePlayerArea();
    DrawOpponentArea();

    if ( !bolNumberSelected )
    {
      DrawSelectNumber( comNumber.Number );
    }

    if ( bolActivateBGGrey )
    {
      GUI.DrawTexture( new Rect( 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight ), texBg );
    }

    if ( bolCallTimeRunning )
    {
      DrawCallButtonProgressStart( 2 );
      DrawFocusRectOnCallButton();
    }

    // OnCallNumberForQ2 may start QuestLevel2CoroutineP2. That coroutine clears
    // bolQuestTitleFinished before its first yield, so this block stops running and the coroutine
    // is started just once.
    if ( bolQuestTitleFinished )
    {
      if ( !bolNumberSelected )
      {
        DrawSelectNumber( comNumber.Number );
        OnCallNumberForQ2();
      }

      // Fires when the pad reports Enter with the scripted call. Clearing Enter and setting
      // bolNumberSelected in the same pass stops the result popup from being started again on the
      // next OnGUI call. ShowEatBite with tag 3 then asks to continue and reloads the scene.
      if ( comNumber.Enter && comNumber.Number.Equals( strPlayerCall1 ) )
      {
        bolFullScreenButtonDrawEnabled = true;
        StartCoroutine( ShowEatBite( strOpponentPlayNumber, strPlayerCall1, 3, 2000 ) );
        Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentNumber = strOpponentPlayNumber;
        Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerCallNumber( strPlayerCall1, true );
        comLog.OpponentLogVisible = false;
        comLog.Visible = true;
        comNumber.Enter = false;
        comNumber.ArrowAnimEnable( false );
        comNumber.Number = string.Empty;
        comNumber.Enable = false;

        bolNumberSelected = true;
      }
    }
  }

  void HandleQuestLevel3()
  {
    DrawInActivePlayerArea();
    DrawOpponentArea();

    if ( bolActivateBGGrey )
    {
      GUI.DrawTexture( new Rect( 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight ), texBg );
    }

    // bolDrawBlackPlane also makes both player areas draw texBg over themselves.
    if ( bolDrawBlackPlane )
    {
      LangManager.DrawLabel( LangMsg.QUEST_LEVEL3_BLACK_PLANE_MESSAGE, 0, 200 );
    }
  }

  void HandleQuestLevel4()
  {
    DrawOpponentArea();
    DrawInActivePlayerArea();

    if ( bolActivateBGGrey )
    {
      GUI.DrawTexture( new Rect( 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight ), texBg );
    }
  }

  void HandleQuestLevel5()
  {
    DrawOpponentArea();
    DrawInActivePlayerArea();

    if ( bolActivateBGGrey )
    {
      GUI.DrawTexture( new Rect( 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight ), texBg );
    }

    // Number entry appears only after QuestLevel5Coroutine finishes the high-and-low sequence;
    // OnCallNumberForQ5 keeps the pad locked until the typed text matches the opponent's number.
    if ( !bolNumberSelected && bolQ5HighLowAnimationFinished )
    {
      DrawSelectNumber( comNumber.Number );
      OnCallNumberForQ5();
    }

    // On Enter the player's call is recorded as the opponent's own number; ShowEatBite with tag 5
    // then leads to ResultCoroutine.
    if ( comNumber.Enter )
    {
      comNumber.Enter = false;
      comNumber.Number = string.Empty;
      comNumber.Enable = false;

      bolNumberSelected = true;

      Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentNumber = strOpponentPlayNumber;
      Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerCallNumber( strOpponentPlayNumber, true );

      StartCoroutine( ShowEatBite( strOpponentPlayNumber, strOpponentPlayNumber, 5, 2000 ) );
    }

    if ( bolQ5CallButtonFocusAnimation )
    {
      DrawFocusRectOnCallButton();
      DrawCallButtonProgressStart( 5 );
    }

    // The active player area is drawn only while the item button is being pointed at; its click
    // clears this flag, which ends a wait in QuestLevel5Coroutine.
    if ( bolQ5ItemButtonFocusAnimation )
    {
      DrawActivePlayerArea();
    }
  }

  /// <summary>
  /// Arrow y = ClientHeight − 90 − 420 − 80 + 315 = ClientHeight − 275, plus the bob offset, which
  /// places the 64-px arrow just above the label drawn at iCallButtonTop + 315.
  /// </summary>
  void DrawFocusRectOnCallButton()
  {
    DrawAnimatedArrow( 20, CommonFunc.ClientHeight -90 - 420 - 80 + arrowDeltaY + 315 );
  }

  /// <summary>
  /// y = ClientHeight − 590 plus the bob offset, so the arrow sits above the pad, whose top is at
  /// ClientHeight − 510.
  /// </summary>
  void DrawFocusOnNumPad()
  {
    DrawAnimatedArrow( 125, CommonFunc.ClientHeight - 90 - 420 - 80 + arrowDeltaY );
  }

  /// <summary>
  /// Centres the 64-px arrow on the label's horizontal middle (width / 2 − 32) and places it 74 px
  /// above y 100.
  /// </summary>
  void DrawFocusOnTimeBar()
  {
    Rect center = LangManager.GetCenter( LangMsg.NOTIFY_GAME_PLAYER_TURN_LABEL_SELECT );
    int xCenter = (int)center.x;
    int yMiddle = 100;

    if ( timeBarFocusAnimation )
    {
      DrawAnimatedArrow( xCenter + ( center.width / 2 ) - 32, yMiddle - 74 + arrowDeltaY );
    }
  }

  /// <summary>
  /// The questLevel parameter is a tag from the caller and hides the field of the same name. Tag 3
  /// (sent by step 2) asks to continue and advances; tag 4 (sent by PlayerShuffleUse) runs
  /// StartQuestEatBiteEffect; tag 5 (sent by step 5) runs ResultCoroutine. Tag 1 (sent by step 1)
  /// does nothing more, because QuestLevel1Coroutine handles its own ending.
  /// </summary>
  IEnumerator ShowEatBite( string answer, string callNumber, int questLevel, int duration )
  {
    // The info popup is closed and waited out first, so the result popup is not shown over it.
    comQuestInfoPopup.WindowClose();

    while ( comQuestInfoPopup.Visible )
    {
      // WaitForSeconds(0) resumes on a later frame, so these loops poll once per frame.
      yield return new WaitForSeconds( 0.0f );
    }

    comPopup.Enable = true;
    comPopup.ShowEatBite( answer, callNumber, duration );
    gAudioSE.audio.clip = se_Answer;
    gAudioSE.audio.Play();

    while ( comPopup.IsShow )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // Waits while bolFullScreenButtonDrawEnabled is set, then plays the card effect that ends the
    // step.
    if ( questLevel == 4 )
    {
      while ( bolFullScreenButtonDrawEnabled )
      {
        yield return new WaitForSeconds( 0.0f );
      }

      // go to next or finish
      StartCoroutine( StartQuestEatBiteEffect() );
    }

    if ( questLevel == 5 )
    {
      StartCoroutine( ResultCoroutine() );
    }

    if ( questLevel == 3 )
    {
      SetTexBGAlpha( 1f );
      bolActivateBGGrey = true;
      comNumber.SetDepth( 0 );

      yield return new WaitForSeconds( 0.5f );
      comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL2_MESSAGE_1, -1, -1,
                                      QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.YesNo, TextAnchor.MiddleCenter, LangMsg.YES );
      while ( comQuestInfoPopup.Visible )
      {
        yield return new WaitForSeconds( 0.0f );
      }

      UpdateQuestLevel();
      comSceneChanger.Change( "QuestLevel", false );
    }
  }

  /// <summary>
  /// Draws the entered digits as localized images, one per typed character up to intBattleLevel,
  /// 150 px apart starting 110 px right of the prompt. For example, "45" draws digits at xCenter +
  /// 110 and xCenter + 260, both at y 220. Each character must be 0–9, because after int.Parse it
  /// indexes aryDigit.
  /// </summary>
  void DrawSelectNumber( string strNumber )
  {
    LangMsg[] aryDigit = { LangMsg.NUM_0, LangMsg.NUM_1, LangMsg.NUM_2, LangMsg.NUM_3, LangMsg.NUM_4, LangMsg.NUM_5, LangMsg.NUM_6, LangMsg.NUM_7, LangMsg.NUM_8, LangMsg.NUM_9 };
    Rect center = LangManager.GetCenter( LangMsg.NOTIFY_GAME_PLAYER_TURN_MESSAGE_NUMBER );
    int xCenter = (int)center.x;
    int yMiddle = 150;

    LangManager.DrawLabel( LangMsg.NOTIFY_GAME_PLAYER_TURN_MESSAGE_NUMBER, xCenter, yMiddle );

    for ( int i = 0; i < intBattleLevel; i++ )
    {
      if ( strNumber.Length > i )
      {
        int iDigit = int.Parse( strNumber[i].ToString() );
        LangManager.DrawLabel( aryDigit[iDigit], xCenter + 110 + i * 150, yMiddle + 70 );
      }
    }
  }

  /// <summary>
  /// Once three digits are typed, shows the finish button at y 325 with an arrow over it; clicking
  /// sets the flag that QuestLevel1Coroutine polls. Until then the arrow points at the pad.
  /// </summary>
  void OnSetNumber()
  {
    if ( comNumber.Number.Length == intBattleLevel )
    {
      Rect center = LangManager.GetCenter( LangMsg.NUMBER_INPUT_FINISH );
      if ( LangManager.DrawButton( LangMsg.NUMBER_INPUT_FINISH, (int)center.x, 90 + 235 ) )
      {
        bolQuestLevel1NumerInputFinished = true;
      }
      DrawAnimatedArrow( center.x + ( center.width / 2 ) - 32, 90 + 171 + arrowDeltaY );
    }
    else
    {
      DrawFocusOnNumPad();
    }
  }

  /// <summary>
  /// Only the exact scripted call, with the pad still locked, starts the call-timer lesson; any
  /// other input, while the pad is locked and no popup is up, just keeps the arrow on the pad.
  /// </summary>
  void OnCallNumberForQ2()
  {
    if ( comNumber.Number.Length == intBattleLevel &&
         comNumber.Number.Equals( strPlayerCall1 ) && comNumber.IsLock )
    {
      StartCoroutine( QuestLevel2CoroutineP2() );
    }
    else if ( !comQuestInfoPopup.Visible && bolQuestTitleFinished && comNumber.IsLock )
    {
      DrawFocusOnNumPad();
    }
  }

  /// <summary>
  /// Call-timer lesson for step 2: it freezes the pad, explains the timer, lets the bar drain, then
  /// unlocks the pad so the player can press Enter.
  /// </summary>
  IEnumerator QuestLevel2CoroutineP2()
  {
    comNumber.SetDepth( -1 );
    comNumber.Enable = false;
    comNumber.ResetButtonEnable( false );

    // Cleared before the first yield so that HandleQuestLevel2 stops calling OnCallNumberForQ2,
    // which would otherwise start this coroutine again.
    bolQuestTitleFinished = false;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL2_MESSAGE_CALL_TIME,
                                      -1, -1, QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );

    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // The timer restarts from now with 100000 of 200000 already counted. bolCallTimeRunning makes
    // HandleQuestLevel2 draw the bar, and DrawCallButtonProgressStart clears that flag when the
    // count reaches the total, which ends the loop below.
    comNumber.CallProgressStopEnable( false );
    dtmTimerStart = System.DateTime.Now;
    LockTimerCount = 100000;
    LockTimerSetting = 200000;
    bolCallTimeRunning = true;
    comNumber.ArrowAnimEnable( true );

    while ( bolCallTimeRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    bolCallTimeRunning = false;
    comNumber.IsLock = false;
    comNumber.SetDepth( -7 );
    comNumber.Enable = true;
    bolQuestTitleFinished = true;
    bolActivateBGGrey = false;
  }

  /// <summary>
  /// Draws the call-button label and, for levels below 5, also advances and draws the timer bar.
  /// Each call adds the whole time since dtmTimerStart to LockTimerCount, not just the time since
  /// the previous call. The bar width is the remaining share: at 150000 of 200000 the rate is 50000
  /// / 200000 = 0.25, so a 400-px texture is drawn 100 px wide. Once the count passes the total it
  /// is clamped, the width becomes 0 and bolCallTimeRunning is cleared.
  /// </summary>
  void DrawCallButtonProgressStart( int level )
  {
    int iTextureWidth = LangManager.GetTextureWidth( LangMsg.NOTIFY_GAME_PLAYER_TURN_CALL_MODE_ON );
    int texHeight = LangManager.GetTextureHeight( LangMsg.NOTIFY_GAME_PLAYER_TURN_CALL_MODE_ON );
    int iCallButtonTop = CommonFunc.ClientHeight - 90 - 420;

    int left = 5;

    LangManager.DrawLabel( LangMsg.NUMBER_CALL_INPUT_LABEL, left, iCallButtonTop + 315 );

    if ( level < 5 )
    {
      LangManager.DrawLabel( LangMsg.NOTIFY_GAME_PLAYER_TURN_CALL_MODE_INIT, left, iCallButtonTop + 330 );

      TimeSpan ts = DateTime.Now - dtmTimerStart;
      int dure = (int)ts.TotalMilliseconds;
      LockTimerCount += dure;

      if ( LockTimerCount > LockTimerSetting )
      {
        LockTimerCount = LockTimerSetting;
        bolCallTimeRunning = false;
      }

      // compute texture rect width
      double progressRate = (double)( LockTimerSetting - LockTimerCount ) / (double)LockTimerSetting;
      iTextureWidth = (int)( iTextureWidth * progressRate );

      LangManager.DrawLabel( LangMsg.NOTIFY_GAME_PLAYER_TURN_CALL_MODE_ON,
                                       new Rect( left + 4, iCallButtonTop + 338, iTextureWidth, texHeight ) );
    }
  }

  /// <summary>
  /// Unlocks the pad only while the typed text equals the opponent's number; any other text,
  /// including partial input, relocks it on every OnGUI call.
  /// </summary>
  void OnCallNumberForQ5()
  {
    if ( comNumber.Number.Length == intBattleLevel &&
         comNumber.Number.Equals( strOpponentPlayNumber ) )
    {
      comNumber.IsLock = false;
    }
    else
    {
      comNumber.IsLock = true;
    }
  }

  /// <summary>
  /// Loads the arrow texture by resource path on each draw; the arrow is 64 × 64 px, which is why
  /// callers subtract 32 to centre it.
  /// </summary>
  void DrawAnimatedArrow( float x, float y )
  {
    GUI.DrawTexture( new Rect( x, y, 64, 64 ), (Texture2D)Resources.Load( "tutorial/UserJoinTutorial/itemArrow" ) );
  }

  void DrawAnimatedBox( float x, float y, float w, float h, Color color )
  {
  }

  /// <summary>
  /// Player strip 85 px above the bottom, with the item slot 320 px to the right; the black plane
  /// covers the strip's rect as sized by GetCenter.
  /// </summary>
  void DrawInActivePlayerArea()
  {
    Rect center = LangManager.GetCenter( LangMsg.PLAYER_AREA_BASE );
    center.y = CommonFunc.ClientHeight - 85;
    center.x = center.x + 10;

    LangManager.DrawLabel( LangMsg.QUESTION_ITEM_BUTTON, (int)center.x + 320, (int)center.y );
    LangManager.DrawLabel( LangMsg.QUESTION_MARK, (int)center.x, (int)center.y );

    if ( bolDrawBlackPlane )
    {
      GUI.DrawTexture( center, texBg );
    }
  }

  /// <summary>
  /// Same layout as DrawInActivePlayerArea. During the step-5 item lesson, and while the item popup
  /// is closed, the item slot becomes a button; clicking it opens the high-and-low item popup and
  /// clears the flag that QuestLevel5Coroutine waits on.
  /// </summary>
  void DrawActivePlayerArea()
  {
    Rect center = LangManager.GetCenter( LangMsg.PLAYER_AREA_BASE );
    center.y = CommonFunc.ClientHeight - 85;
    center.x = center.x + 10;

    if ( bolQ5ItemButtonFocusAnimation && !comItem.IsShow )
    {
      int iItemButtonWidth = LangManager.GetTextureWidth( LangMsg.QUESTION_ITEM_BUTTON_USE_BUTTON );

      if ( LangManager.DrawButton( LangMsg.QUESTION_ITEM_BUTTON_USE_BUTTON, (int)center.x + 320, (int)center.y ) )
      {
        SetDefenceItemForQ5();

        this.bolQ5ItemButtonFocusAnimation = false;
      }

      DrawAnimatedArrow( center.x + 320 + ( iItemButtonWidth / 2 ) - 32, center.y - 74 + arrowDeltaY );
    }
    else
    {
      LangManager.DrawLabel( LangMsg.QUESTION_ITEM_BUTTON, (int)center.x + 320, (int)center.y );
    }
  }

  /// <summary>
  /// Draws the scripted opponent banner at the top: item icons from a reset PlayerHasItemInfo, a VS
  /// label, a 90-px clock at the right edge, and the fixed name "BEGINNER" in English at size 34.
  /// </summary>
  void DrawOpponentArea()
  {
    PlayerInfo p = new PlayerInfo();
    p.IconImage = "998";
    p.UserName = "BEGINNER";

    PlayerHasItemInfo hasInfo = new PlayerHasItemInfo();
    hasInfo.Reset();

    Rect center = LangManager.GetCenter( LangMsg.OPPONENT_AREA_BASE );
    center.y = 0;
    LangManager.DrawLabel( LangMsg.OPPONENT_AREA_BASE, (int)center.x, (int)center.y );

    DrawItem( hasInfo, (int)center.x + 120, (int)center.y + 10 );
    LangManager.DrawLabel( LangMsg.VS_LABEL, (int)center.x + 10, (int)center.y + 10 );

    LangManager.DrawLabel( LangMsg.CLOCK, 
      new Rect(center.xMax - 90, center.y, (int)90, (int)90) );

    Rect userNameRect = new Rect( center.x + 260, center.y + 45, (int)260, (int)50 );

    LangManager.DrawText( p.UserName, NmLang.en, 34, userNameRect, TextAnchor.UpperLeft, TextClipping.Overflow );

    if ( bolDrawBlackPlane )
    {
      GUI.DrawTexture( center, texBg );
    }
  }

  /// <summary>
  /// Six item icons in a 3 × 2 grid, 40 px between columns and 35 px between rows. Each set flag
  /// picks the first of its two message ids; a null hasInfo picks the second of each.
  /// </summary>
  void DrawItem( PlayerHasItemInfo hasInfo, int intLeft, int intTop )
  {
    // 順入れ替え
    LangMsg langId = ( hasInfo != null && hasInfo.Shuffle ) ? LangMsg.NUMBER_SET_SUGGEST_MODE_L1 : LangMsg.NUMBER_SET_SUGGEST_MODE_F1;
    LangManager.DrawLabel( langId, intLeft, intTop );

    langId = ( hasInfo != null && hasInfo.Target ) ? LangMsg.BLOW_CARD_EAT_2 : LangMsg.BLOW_CARD_EAT_1;
    LangManager.DrawLabel( langId, intLeft + 40, intTop );

    langId = ( hasInfo != null && hasInfo.Change ) ? LangMsg.NUMBER_SET_SUGGEST_MODE_C1 : LangMsg.NUMBER_SET_SUGGEST_MODE_T1;
    LangManager.DrawLabel( langId, intLeft + 80, intTop );

    langId = ( hasInfo != null && hasInfo.Double ) ? LangMsg.NUMBER_SET_SUGGEST_MODE_W1 : LangMsg.NUMBER_SET_SUGGEST_MODE_D1;
    LangManager.DrawLabel( langId, intLeft, intTop + 35 + 0 );

    langId = ( hasInfo != null && hasInfo.HighAndLow ) ? LangMsg.BLOW_CARD_BITE_2 : LangMsg.BLOW_CARD_BITE_1;
    LangManager.DrawLabel( langId, intLeft + 40, intTop + 35 + 0 );

    langId = ( hasInfo != null && hasInfo.Slash ) ? LangMsg.NUMBER_SET_SUGGEST_MODE_I1 : LangMsg.NUMBER_SET_SUGGEST_MODE_B1;
    LangManager.DrawLabel( langId, intLeft + 80, intTop + 35 + 0 );
  }

  /// <summary>
  /// Full-screen borderless button that returns false on the OnGUI call in which it is clicked and
  /// true otherwise.
  /// </summary>
  bool DrawTranparentWindow()
  {
    if ( GUI.Button( new Rect( 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight ), texBack, GUIStyle.none ) )
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Pushes both secret numbers into the card effects and the shared GameInfo, so steps that start
  /// after a reload still show the player's saved number.
  /// </summary>
  void SetPlayNumbers( int digit, string playerNumber, string opponentNumber )
  {
    Effect.Card.SetDigitCount( digit );
    Effect.Card.SetMyNumbers( playerNumber );
    Effect.Card.SetEnemyNumbers( opponentNumber );

    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerNumber = playerNumber;
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentNumber = opponentNumber;
  }

  /// <summary>
  /// Gives the player only the shuffle item and opens the item popup at defence timing;
  /// QuestLevel4Coroutine waits for the popup to close before running PlayerShuffleUse.
  /// </summary>
  void SetDefenceItemForQ4()
  {
    PlayerHasItemInfo shuffleOnly = new PlayerHasItemInfo();
    shuffleOnly.Reset();
    shuffleOnly.Shuffle = true;

    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerHasItemInfo = shuffleOnly;
    Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.Item.Shuffle = 1;

    comItem.Show( BattleTiming.Defence );

    comItem.Quest = true;
  }

  /// <summary>
  /// Like SetDefenceItemForQ4, but it grants only the high-and-low item and opens the popup at
  /// offence timing, for step 5.
  /// </summary>
  void SetDefenceItemForQ5()
  {
    PlayerHasItemInfo shuffleOnly = new PlayerHasItemInfo();
    shuffleOnly.Reset();
    shuffleOnly.HighAndLow = true;

    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerHasItemInfo = shuffleOnly;
    Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.Item.HighAndLow = 1;

    comItem.Show( BattleTiming.Offence );

    comItem.Quest = true;
  }

  /// <summary>
  /// Step one: the player picks a secret number, the battle starts, and the scripted opponent makes
  /// a call scoring two eats, after which the stored step advances and the scene reloads.
  /// </summary>
  IEnumerator<WaitForSeconds> QuestLevel1Coroutine()
  {
    currentQuestLevel = 1;

    // Wait for information popup
    SetTexBGAlpha( 1f );
    bolActivateBGGrey = true;
    bolQuestTitleFinished = false;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL1_MESSAGE_1, -1, -1,
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.OnlyNext, TextAnchor.MiddleCenter, LangMsg.NEXT );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    bolQuestTitleFinished = true;

    // focus to NumPad
    SetTexBGAlpha( 0.7f );
    comNumber.SetDepth( -7 );
    EnableNumberPad();
    EnableTimeBar();

    while ( !bolQuestLevel1NumerInputFinished )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    bolActivateBGGrey = false;
    // Persisting the number here is what lets every later step rebuild the board through
    // GetUserCallNumber.
    SaveUserCallNumber( comNumber.Number );
    Effect.Card.SetMyNumbers( comNumber.Number );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerNumber = comNumber.Number;

    DisableNumberPad();
    DisableTimeBar();
    Effect.BattleStart.LightingAndCamerawork.StartEffect();

    // Wait for LightingAndCamerawork effect
    while ( Effect.BattleStart.LightingAndCamerawork.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    bolQuestLevel1GameStarted = true;

    // Initialize battle log
    InitializeLog( 1, true );

    EnableTimeBar();

    // Start notification
    comPopup.Enable = true;
    comPopup.ShowOpponentTurnNotify( 2000, false );

    // Wait Finish Animation
    while ( comPopup.IsShow )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    string target = GetUserCallNumber();
    // The opponent's call is the first entry of callSet with two eats and no bites against the
    // player's number, so the later steps recompute the same call.
    string opponentCall = FirstTwoEatCall( target );

    StartCoroutine( ShowEatBite( target, opponentCall, 1, 2000 ) );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentCallNumber( opponentCall, true );

    // Wait for the finishing of eat bite animation
    while ( comPopup.IsShow )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    UpdateQuestLevel();
    comSceneChanger.Change( "QuestLevel", false );
  }

  /// <summary>
  /// Step 2: rebuilds the board from the saved numbers, replays the opponent's first call into the
  /// log, then explains calling and hands the pad to HandleQuestLevel2.
  /// </summary>
  IEnumerator<WaitForSeconds> QuestLevel2Coroutine()
  {
    string target = GetUserCallNumber();
    string opponentCall = FirstTwoEatCall( target );
    SetPlayNumbers( intBattleLevel, target, strOpponentPlayNumber );

    // イベント無し有効化
    Effect.SkipBattleStartEffect = true;

    Effect.BattleStart.LightingAndCamerawork.StartEffect();
    SetTexBGAlpha( 1f );
    bolActivateBGGrey = true;
    currentQuestLevel = 2;
    EnableNumberPad();
    EnableTimeBar();

    // Wait for LightingAndCamerawork effect
    while ( Effect.BattleStart.LightingAndCamerawork.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    InitializeLog( 1, false );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentCallNumber( opponentCall, true );
    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL2_MESSAGE_2, -1, -1,
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.OnlyNext, TextAnchor.MiddleLeft, LangMsg.QUEST_LEVEL2_NEXT );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    SetTexBGAlpha( 0.7f );

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL2_MESSAGE_3 );
    comNumber.Enable = false;
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    comNumber.SetDepth( -7 );
    // Enabling the pad with bolQuestTitleFinished set hands control to HandleQuestLevel2 and
    // OnCallNumberForQ2; this coroutine ends here.
    comNumber.CallProgressStopEnable( true );
    comNumber.Enable = true;
    bolQuestTitleFinished = true;
  }

  /// <summary>
  /// Step 3: replays both first-turn calls, explains the log in three popups, then plays the card
  /// effect that ends the step.
  /// </summary>
  IEnumerator<WaitForSeconds> QuestLevel3Coroutine()
  {
    string target = GetUserCallNumber();
    string opponentCall = FirstTwoEatCall( target );
    SetPlayNumbers( intBattleLevel, target, strOpponentPlayNumber );

    // イベント無し有効化
    Effect.SkipBattleStartEffect = true;

    Effect.BattleStart.LightingAndCamerawork.StartEffect();
    InitializeLog( 1, false );
    SetTexBGAlpha( 1f );
    bolActivateBGGrey = true;
    currentQuestLevel = 3;
    EnableNumberPad();
    EnableTimeBar();
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentCallNumber( opponentCall, true );

    // Wait for LightingAndCamerawork effect
    while ( Effect.BattleStart.LightingAndCamerawork.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL3_MESSAGE_1, -1, -1,
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.OnlyNext, TextAnchor.MiddleCenter, LangMsg.QUEST_LEVEL3_NEXT );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    SetTexBGAlpha( 0.7f );

    bolQuestTitleFinished = true;

    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentNumber = strOpponentPlayNumber;
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerCallNumber( strPlayerCall1, true );

    comLog.OpponentLogVisible = false;
    comLog.Visible = true;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL3_MESSAGE_2, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    comLog.SetDepth( -7 );

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL3_MESSAGE_3 );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    StartCoroutine( StartQuestEatBiteEffect() );
  }

  /// <summary>
  /// Step 4: replays turn one, moves to turn 2, walks through four explanations with the player's
  /// log highlighted, then has the player use the shuffle item.
  /// </summary>
  IEnumerator<WaitForSeconds> QuestLevel4Coroutine()
  {
    string target = GetUserCallNumber();
    string opponentCall = FirstTwoEatCall( target );
    SetPlayNumbers( intBattleLevel, target, strOpponentPlayNumber );

    // イベント無し有効化
    Effect.SkipBattleStartEffect = true;

    Effect.BattleStart.LightingAndCamerawork.StartEffect();
    SetTexBGAlpha( 1f );
    bolActivateBGGrey = true;
    currentQuestLevel = 4;
    EnableTimeBar();

    // Wait for LightingAndCamerawork effect
    while ( Effect.BattleStart.LightingAndCamerawork.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_1, -1, -1,
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.OnlyNext, TextAnchor.MiddleLeft, LangMsg.QUEST_LEVEL4_NEXT );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    SetTexBGAlpha( 0.7f );

    bolQuestTitleFinished = true;

    InitializeLog( 1, true );
    comLog.SetDepth( -7 );
    comLog.ActivatePlayerLogBGGrey( true, texBg );

    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentCallNumber( opponentCall, true );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerCallNumber( strPlayerCall1, true );
    // Turn 2 is set after both calls are replayed, so the log moves on to the next turn.
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.Turn = 2;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_2, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_4, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_6, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_5, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    comLog.ActivatePlayerLogBGGrey( false, texBg );
    comLog.SetDepth( 0 );

    yield return new WaitForSeconds( 0.5f );
    bolActivateBGGrey = false;

    SetDefenceItemForQ4();
    while ( comItem.IsShow )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // PlayerShuffleUse gets the same target and first call, so the opponent's next call can be
    // derived from them.
    StartCoroutine( PlayerShuffleUse( target, opponentCall ) );
  }

  /// <summary>
  /// Step 5: after the opening popups, the call button is shown with a 5-second timer. The player
  /// then picks the high-and-low item, watches two high-and-low displays, and finally types the
  /// opponent's number, which HandleQuestLevel5 turns into the winning call.
  /// </summary>
  IEnumerator<WaitForSeconds> QuestLevel5Coroutine()
  {
    string target = GetUserCallNumber();
    string opponentCall = FirstTwoEatCall( target );
    SetPlayNumbers( intBattleLevel, target, strOpponentPlayNumber );

    // イベント無し有効化
    Effect.SkipBattleStartEffect = true;

    Effect.BattleStart.LightingAndCamerawork.StartEffect();
    SetTexBGAlpha( 1f );
    bolActivateBGGrey = true;
    currentQuestLevel = 5;

    // Wait for LightingAndCamerawork effect
    while ( Effect.BattleStart.LightingAndCamerawork.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_1, -1, -1,
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.OnlyNext, TextAnchor.MiddleCenter, LangMsg.QUEST_LEVEL5_NEXT );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    SetTexBGAlpha( 0.7f );

    bolQuestTitleFinished = true;
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.Turn = 1;
    EnableNumberPad();
    EnableTimeBar();
    comNumber.Enable = false;

    InitializeLog( 1, false );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentCallNumber( opponentCall, true );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerCallNumber( strPlayerCall1, true );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.Turn = 2;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_2, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // The pad is enabled for one second only, between two popups.
    comNumber.Enable = true;
    yield return new WaitForSeconds( 1f );
    comNumber.Enable = false;

    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_3, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // Turns on the call-button arrow and label in HandleQuestLevel5 while the time bar runs for
    // 5000.
    bolQ5CallButtonFocusAnimation = true;

    // turn time should be set to 5 seconds
    comTimeBar.Reset();
    comTimeBar.SetDepth( -7 );
    comTimeBar.StartTimer( 5000 );
    while ( !comTimeBar.Timeout )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    
    comTimeBar.Reset();
    comTimeBar.SetDepth( 0 );

    bolQ5CallButtonFocusAnimation = false;
    bolQ5ItemButtonFocusAnimation = true;

    // wait for player to choose item
    while ( bolQ5ItemButtonFocusAnimation || comItem.IsShow )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // show high and low
    bolActivateBGGrey = false;
    Effect.HighAndLow.Common.DispLogo.StartEffect();
    while ( Effect.HighAndLow.Common.DispLogo.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    Effect.HighAndLow.Attack.DispHighOrLow.implements.SetQuest( true, 1 );
    Effect.HighAndLow.Attack.DispHighOrLow.StartEffect();
    while ( Effect.HighAndLow.Attack.DispHighOrLow.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // now we are in player with high and low turn

    // show explanation of player & opponent
    comTimeBar.ActivateBGGrey( true, texBg );
    // Greys the time bar, pad and both logs, and covers the player and opponent strips with the
    // black plane, while message 4 is shown.
    comNumber.ActivateBGGrey( true, texBg );
    comLog.ActivateBothLogBGGrey( true, texBg );
    comNumber.Enable = false;
    bolDrawBlackPlane = true;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_4, CommonFunc.ClientHeight - 90 - 420, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    comTimeBar.ActivateBGGrey( false, texBg );
    comNumber.ActivateBGGrey( false, texBg );
    comLog.ActivateBothLogBGGrey( false, texBg );
    bolDrawBlackPlane = false;

    Effect.HighAndLow.Attack.DispHighOrLow.implements.SetQuest( true, 2 );
    Effect.HighAndLow.Attack.DispHighOrLow.StartEffect();
    while ( Effect.HighAndLow.Attack.DispHighOrLow.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    bolActivateBGGrey = true;

    // explanation
    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_5 );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    // Recording the high-and-low use and then setting bolQ5HighLowAnimationFinished is what
    // enables number entry in HandleQuestLevel5.
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerHighAndLow();
    bolQ5HighLowAnimationFinished = true;

    bolActivateBGGrey = false;

    comNumber.Enable = true;
    comNumber.Number = string.Empty;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_6,
                             CommonFunc.ClientHeight - 90 - 420 - 5 - (int)( LangManager.GetTextureHeight( LangMsg.NOTIFY_GAME_OVER_MESSAGE ) * 0.5f ),
                             (int)( LangManager.GetTextureHeight( LangMsg.NOTIFY_GAME_OVER_MESSAGE ) * 0.5f ),
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.EatBite, TextAnchor.MiddleCenter );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }
  }

  /// <summary>
  /// Ends step 3 and the tag-4 path of ShowEatBite: moves and reveals the cards, greys the pad,
  /// shows the closing message, then advances the stored step and reloads.
  /// </summary>
  IEnumerator<WaitForSeconds> StartQuestEatBiteEffect()
  {
    // start of quest eat bite effect
    bolActivateBGGrey = false;

    Effect.Quest.EatBite.MoveCards.StartEffect();
    while ( Effect.Quest.EatBite.MoveCards.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    Effect.Quest.EatBite.ViewCards.StartEffect();
    while ( Effect.Quest.EatBite.ViewCards.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    Effect.Quest.Common.View.StartEffect( true );
    comNumber.Enable = false;
    comNumber.ActivateBGGrey( true, texBg );
    bolDrawBlackPlane = true;
    yield return new WaitForSeconds( 0.5f );

    // compute smart message height
    NmStyle qSolidStyle = MngStyle.GetStyle( StyleName.QUEST_SMART_SHUFFLE_POPUP );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_3,
                            CommonFunc.ClientHeight - 427 + (2 * qSolidStyle.Height),
                            (int)( LangManager.GetTextureHeight( LangMsg.NOTIFY_GAME_OVER_MESSAGE ) * 0.7f ),
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.QSolidOnly, TextAnchor.MiddleLeft );

    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    UpdateQuestLevel();
    comSceneChanger.Change( "QuestLevel", false );
  }

  /// <summary>
  /// Shuffle lesson for step 4: plays the shuffle effects on three fresh card frames, records the
  /// new order, then shows an opponent call that no longer scores two eats.
  /// </summary>
  IEnumerator<WaitForSeconds> PlayerShuffleUse( string target, string opponentCall )
  {
    Effect.Shuffle.Common.DispLogo.StartEffect();
    while ( Effect.Shuffle.Common.DispLogo.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    
    Effect.Shuffle.Defence.PresentShuffleCards.Quest = true;
    Effect.Shuffle.Defence.PresentShuffleCards.StartEffect();
    while ( Effect.Shuffle.Defence.PresentShuffleCards.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    Effects.CardEffects.CreateMyCardFrameGameObjects( 3 );
    Effect.Card.SetMyNumberFrames();

    Effect.Quest.Common.Move.StartEffect( false );
    while ( Effect.Quest.Common.Move.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    Effect.Quest.Common.View.SetFrameIndex( 1 );

    Effect.Quest.Common.View.StartEffect( false );

    Effect.Shuffle.Defence.ShuffleCards.Quest = true;
    Effect.Shuffle.Defence.ShuffleCards.StartEffect();
    while ( Effect.Shuffle.Defence.ShuffleCards.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    Effect.Shuffle.Defence.DispShuffleCards.StartEffect();
    while ( Effect.Shuffle.Defence.DispShuffleCards.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    SetTexBGAlpha( 1f );
    bolActivateBGGrey = true;

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.NOTIFY_BATTLE_PLAYER_TURN, -1, -1,
                            QuestInfoPopup.BGWindow.Cover, QuestInfoPopup.WindowType.YesNo, TextAnchor.MiddleCenter, LangMsg.SHUFFLE_MESSAGE_OPEN );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    bolActivateBGGrey = false;
    yield return new WaitForSeconds( 0.5f );

    // The shuffled order comes from the shuffle effect's result and is recorded against the saved
    // target.
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.PlayerShuffle( target, Effect.Shuffle.Result.GetNewNumbers() );

    comPopup.Enable = true;
    comPopup.ShowOpponentTurnNotify( 2000, false );

    // Wait Finish Animation
    while ( comPopup.IsShow )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    string opponentNextCall = GetOpponentNextCall( target, opponentCall );
    // ShowEatBite is started but not awaited; this coroutine shows its own message one second
    // later and reloads the scene when that message closes.
    StartCoroutine( ShowEatBite( target, opponentNextCall, 4, 1800000 ) );
    Numer0n.Core.Numer0nSystem.Numer0nApp.GameInfo.OpponentCallNumber( opponentNextCall, true );

    yield return new WaitForSeconds( 1f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL4_MESSAGE_7,
                             CommonFunc.ClientHeight - 550,
                            (int)( LangManager.GetTextureHeight( LangMsg.NOTIFY_GAME_OVER_MESSAGE ) * 0.7f ),
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.QSolidOnly, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    UpdateQuestLevel();
    comSceneChanger.Change( "QuestLevel", false );
  }

  /// <summary>
  /// Final step: shows the end logo and two closing messages, marks the tutorial complete and goes
  /// to Login.
  /// </summary>
  IEnumerator<WaitForSeconds> ResultCoroutine()
  {
    // サウンドを変えるためエフェクトは独自のエフェクトを呼び出し
    Effect.BattleEnd.Numer0n.DispLogo.StartEffect();
    gAudioSE.audio.clip = se_Win;

    while ( Effect.BattleEnd.Numer0n.DispLogo.isRunning )
    {
      yield return new WaitForSeconds( 0.0f );
    }
    // Game Over! メッセージ表示
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_8, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    yield return new WaitForSeconds( 0.5f );
    comQuestInfoPopup.Show( LangMsg.QUEST_LEVEL5_MESSAGE_9, -1, -1,
                            QuestInfoPopup.BGWindow.Popup, QuestInfoPopup.WindowType.NonButton, TextAnchor.MiddleLeft );
    while ( comQuestInfoPopup.Visible )
    {
      yield return new WaitForSeconds( 0.0f );
    }

    CompleteQuestLevel();
    comSceneChanger.Change( "Login" );
  }

  /// <summary>
  /// Flips bolBlink every half second for as long as this component runs.
  /// </summary>
  IEnumerator BlinkCoroutine()
  {
    while ( true )
    {
      yield return new WaitForSeconds( 0.5f );
      bolBlink = !bolBlink;
    }
  }

  /// <summary>
  /// Moves arrowDeltaY by 2 every 0.1 s between 0 and 10, giving one full up-and-down cycle per
  /// second. The start value 10, with bolArrowUp false, overshoots to 12 on the first tick and is
  /// clamped back to 10.
  /// </summary>
  IEnumerator ArrowAnimCoroutine()
  {
    while ( true )
    {
      yield return new WaitForSeconds( 0.1f );

      if ( bolArrowUp )
      {
        arrowDeltaY -= 2;
      }
      else
      {
        arrowDeltaY += 2;
      }

      if ( arrowDeltaY >= 10 )
      {
        bolArrowUp = true;
        arrowDeltaY = 10;
      }

      if ( arrowDeltaY <= 0 )
      {
        bolArrowUp = false;
        arrowDeltaY = 0;
      }
    }
  }

  /// <summary>
  /// Replaces texBg with a new 1×1 black texture of the given alpha rather than editing the old
  /// one, so a reference handed out earlier, such as to ActivatePlayerLogBGGrey, still points to
  /// the texture it was given.
  /// </summary>
  void SetTexBGAlpha( float alpha )
  {
    texBg = new Texture2D( 1, 1 );
    texBg.SetPixel( 0, 0, new Color( 0, 0, 0, alpha ) );
    texBg.Apply( true );
  }

  /// <summary>
  /// The inner loops skip any repeated digit, so entries come out sorted: "012", "013" … "019",
  /// "021" and so on, up to "987".
  /// </summary>
  void GenerateThreeDigitCallSet()
  {
    for ( int i = 0; i < 10; i++ )
    {
      for ( int j = 0; j < 10; j++ )
      {
        if ( i == j )
        {
          continue;
        }

        for ( int k = 0; k < 10; k++ )
        {
          if ( i == k || j == k )
          {
            continue;
          }

          callSet.Add( i.ToString() + j.ToString() + k.ToString() );
        }
      }
    }
  }

  /// <summary>
  /// Scans callSet in order and returns the first call scoring exactly two eats and no bites
  /// against target, or String.Empty if none does. For target "123" the first match is "023": "2"
  /// and "3" are in place, and "0" is absent from the target.
  /// </summary>
  string FirstTwoEatCall( string target )
  {
    string subject = String.Empty;

    foreach ( string call in callSet )
    {
      int eat = 0, bite = 0;
      CalculateEatBite( target, call, ref eat, ref bite );

      if ( eat == 2 && bite == 0 )
      {
        subject = call;
        break;
      }
    }

    return subject;
  }

  /// <summary>
  /// Adds to eat and bite instead of resetting them, so callers pass zeros. An eat is a digit in
  /// the same position, and a bite is a digit found at another position: "123" against "132" gives
  /// one eat and two bites. A null or empty subject leaves both unchanged.
  /// </summary>
  void CalculateEatBite( string target, string subject, ref int eat, ref int bite )
  {
    if ( string.IsNullOrEmpty( subject ) )
    {
      return;
    }

    for ( int i = 0; i < intBattleLevel; i++ )
    {
      for ( int j = 0; j < intBattleLevel; j++ )
      {
        if ( subject[i] == target[j] && i == j )
        {
          eat += 1;
        }

        if ( subject[i] == target[j] && i != j )
        {
          bite += 1;
        }
      }
    }
  }

  /// <summary>
  /// Reshuffles opponentCall until the result does not score exactly two eats. For a call from
  /// FirstTwoEatCall, any order other than the original has at most one eat, so the loop repeats
  /// only when the shuffle returns the original order.
  /// </summary>
  string GetOpponentNextCall( string target, string opponentCall )
  {
    string shuffled = String.Empty;

    while ( true )
    {
      int eat = 0, bite = 0;
      shuffled = ShuffleString( opponentCall );
      CalculateEatBite( target, shuffled, ref eat, ref bite );

      if ( eat != 2 )
      {
        break;
      }
    }

    return shuffled;
  }

  /// <summary>
  /// Fisher–Yates shuffle from the last position down, swapping each position with a random one at
  /// or before it; strings of length 0 or 1 come back unchanged.
  /// </summary>
  string ShuffleString( string str )
  {
    char[] array = str.ToCharArray();
    System.Random rng = new System.Random();

    int n = array.Length;
    while ( n > 1 )
    {
      n--;
      int k = rng.Next( n + 1 );
      char temp = array[k];
      array[k] = array[n];
      array[n] = temp;
    }

    return new string( array );
  }

  /// <summary>
  /// Skip path for stored step 0: jumps to step 6, fills an empty name or icon with defaults, then
  /// loads Login directly.
  /// </summary>
  private void UpdateQuestSkipped()
  {
    if ( comNmSetting.QuestUserType == QuestUserType.Facebook )
    {
      comNmSetting.FacebookQuestLevel = 6;
      comNmSetting.FacebookQuestSkiped = true; // Regardless of Level
      comNmSetting.FacebookUserName = string.IsNullOrEmpty( comNmSetting.FacebookUserName ) ? "Guest" : comNmSetting.FacebookUserName;
      comNmSetting.FacebookUserIcon = string.IsNullOrEmpty( comNmSetting.FacebookUserIcon ) ? "998" : comNmSetting.FacebookUserIcon;
    }
    else
    {
      comNmSetting.Numer0nQuestLevel = 6;
      comNmSetting.Numer0nQuestSkiped = true; // Regardless of Level
      comNmSetting.Numer0nUserName = string.IsNullOrEmpty( comNmSetting.Numer0nUserName ) ? "Guest" : comNmSetting.Numer0nUserName;
      comNmSetting.Numer0nUserIcon = string.IsNullOrEmpty( comNmSetting.Numer0nUserIcon ) ? "998" : comNmSetting.Numer0nUserIcon;
    }
    
    comNmSetting.QuestComplete = true; // Means cannot be resumed

    Application.LoadLevel( "Login" );
  }
}
