/*
 * Runs one Numer0n battle scene as a state machine over BattleStatus, taking a round from room
 * selection through item choice and number setting, then alternating offence and defence turns
 * with item effects, and ending at the result and continue screens. Server game states arrive
 * through app callbacks into a locked queue. A background thread moves one state at a time into
 * pendingGameState, but only while ReceiveMessage is true, and Update applies it on the main
 * thread by mapping it to ChangeStatus. ChangeStatus only records the new status: the next OnGUI
 * call runs its Begin method once, and later calls run its On method on every pass, while
 * coroutines play effects and set completion flags or reopen ReceiveMessage. OnGUI also watches
 * the connection, drawing blocking popups and starting retries or the keep-alive timer. In offline
 * practice mode, results are kept in PlayerPrefs and synced when the battle ends.
 */
using UnityEngine;
using System;
using System.Threading;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Ms;
using System.Collections;
using System.Collections.Generic;
using System.Timers;


/// <summary>
/// Every collaborator fetched in Awake is looked up with GetComponent on this same GameObject, so
/// all of those components must sit next to this script.
/// </summary>
public class BattleScript : MonoBehaviour
{
	private SceneChanger comSceneChanger;			// シーンチェンジャー
	private Numer0nSetting  comNmSetting;			// オプション
	private MessageBox	comMsgBox;					// メッセージボックス

	// コンポーネント系
	private BattleSetNumberScript comNumber;			// 数字設定
	private BattleTimeBar comTimeBar;					// 時間バー
	private BattlePopup comPopup;						// ポップアップ
	private BattleLogScript comLog;						// ログ
    private BattleSelectItemPopup comItem;				// アイテム選択ポップアップ
    private BattleSelectStampPopup stampItem;           // スタンプ選択ポップアップ
    private BattleShowStampPopup comShowStampPopup;     // スタンプ表示ポップアップ
    private BattleShowSelfStampPopup comShowSelfStampPopup;     // スタンプ表示ポップアップ
	private AcquistionPopup comAcquistionPopup;			// 取得ポップアップ
    private BattleSelectUseItemPopup comSelectUseItem;  // 使用アイテム選択ポップアップ

    private OpponentProfilePopup comOpponentProfile;	// プロフィールポップアップ
	/// <summary>
	/// Number of digits in each secret number, 3 or 4, chosen in Start from the room ID. It sizes
	/// the number input, the random number drawn on timeout and the digit layout in
	/// DrawSelectNumber.
	/// </summary>
	private int intBattleLevel = 3;						// バトルのレベル

	private UserIconImage playerIcon;	// プレイヤーアイコンデータ
	private UserIconImage opponentIcon;	// 相手アイコンデータ

	/// <summary>
	/// Taken from the scene changer's relay object in Start. Its bet amounts are deducted locally
	/// when the game opens and are checked again before a continue is allowed.
	/// </summary>
	private BattleInfo battleInfo;	// バトル情報
	/// <summary>
	/// The current battle status. Only ChangeStatus writes it. OffenceCoroutine compares it with
	/// the value it captured at start to detect that a newer status has replaced its own.
	/// </summary>
	private BattleStatus btlSt;
	private Turn turn;

	/// <summary>
	/// Gate read by the background receive thread. While it is false, server states stay queued, so
	/// an animation or popup started for one state finishes before the next state is applied.
	/// Coroutines set it false at their start and true again once they can accept input.
	/// </summary>
	private bool ReceiveMessage { get; set; }

    /// <summary>
    /// Kept here alongside the other flags; no shown method reads or writes it.
    /// </summary>
    private bool bolShowChangeCPU = false;

	/// <summary>
	/// Set true when the server reports GameStatus.CpuGame. CPU games skip the connection-timeout
	/// checks in OnGUI and the opponent-bookmark step on the result screen.
	/// </summary>
	private bool bolCPU = false;
	/// <summary>
	/// Set true at game start in a CPU game. DrawOpponentArea then draws the I023 label instead of
	/// the opponent's icon, name and level.
	/// </summary>
	private bool isOpponenetDisconnted = false;

	/// <summary>
	/// Sends the periodic stamp call in KeepAliveTimeElapsed. A System.Timers.Timer raises Elapsed
	/// on a thread-pool thread, not on Unity's main thread. OnGUI switches it on only while online
	/// and connected to a room or game.
	/// </summary>
	System.Timers.Timer keepAliveTimer;

    /// <summary>
    /// Set to 427 in Start. OnResult subtracts it, together with the window height, from the client
    /// height to place the result window.
    /// </summary>
    private int logPadTopY;

	public AudioSource gAudio;
	public AudioSource gAudioSE;
	private AudioClip se_Answer;
	private AudioClip se_Win;
	private AudioClip se_Lose;

	/// <summary>
	/// Phase durations in milliseconds. Start loads them either from local settings or from the
	/// server's game settings, each with its own default.
	/// </summary>
	private int intSetNumberTime;
	private int intDefenceItemUseTime;
	private int intOffenceTime;
	private int intShowEatBiteTime;
	private int intTurnNotifyTime;
	private int intItemThinkTime;
	private int intContinueWaitTime;
	private string strLng;

	/// <summary>
	/// When either disconnect flag is set and the app is online, OnGUI draws a blocking popup whose
	/// button disconnects and returns to Login, and it skips all battle drawing.
	/// </summary>
	private bool bolServerDisconnect;
	private bool bolOponentDisconnect;
	/// <summary>
	/// When true, the continue screen shows which bet resource is short instead of the continue and
	/// stop buttons.
	/// </summary>
	private bool bolContinueNG;
	/// <summary>
	/// Makes the win or lose sound play only once while the result window slides in. Start and a
	/// successful continue set it back to true.
	/// </summary>
	private bool bolResult_se;

	private GUIStyle FontSize21;
	private GUIStyle FontSize34;

	/// <summary>
	/// True once the player has called a number or timed out during offence. It hides the give-up
	/// button in the opponent area.
	/// </summary>
	private bool bolPlayerCall;
	/// <summary>
	/// Enables the item button in DrawPlayerArea. Offence and the defence-item phase set it true;
	/// calling, timing out or using an item sets it false.
	/// </summary>
	private bool bolEnableUseItem;
	private bool bolArrowUp;

	/// <summary>
	/// Runs before Start. It gathers the sibling components, builds the two font styles and the
	/// game-state queue, and hooks this script's handlers into the app's notification delegates, so
	/// server events reach this scene from then on.
	/// </summary>
	private void Awake()
    {
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comMsgBox = GetComponent("MessageBox") as MessageBox;
		
		comNumber = GetComponent("BattleSetNumberScript") as BattleSetNumberScript;
		comTimeBar = GetComponent("BattleTimeBar") as BattleTimeBar;
		comPopup = GetComponent("BattlePopup") as BattlePopup;
		comLog = GetComponent("BattleLogScript") as BattleLogScript;
		comItem = GetComponent("BattleSelectItemPopup") as BattleSelectItemPopup;

		comAcquistionPopup = GetComponent("AcquistionPopup") as AcquistionPopup;

        comSelectUseItem = GetComponent("BattleSelectUseItemPopup") as BattleSelectUseItemPopup;
        stampItem = GetComponent("BattleSelectStampPopup") as BattleSelectStampPopup;
        comShowStampPopup = GetComponent("BattleShowStampPopup") as BattleShowStampPopup;
        comShowSelfStampPopup = GetComponent("BattleShowSelfStampPopup") as BattleShowSelfStampPopup;

        comOpponentProfile = GetComponent("OpponentProfilePopup") as OpponentProfilePopup;

		FontSize21 = FontStyleManager.Create(FontType.Size21, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
		FontSize34 = FontStyleManager.Create(FontType.Size34, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);

		// Created here rather than in Start because AppChangeGameStatusNotify can enqueue into it
		// as soon as the delegates below are assigned.
		queGameState = new Queue<MngGameState>();

		INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.CancelSelectRoomNotify = CancelSelectRoomNotify;
		app.StartGameNotify = StartGameNotify;
		app.AppChangeGameStatusNotify = AppChangeGameStatusNotify;
		app.ServerDisconnect = ServerDisconnect;
        app.GameDisconnect = GameDisconnect;
        app.GameReconnect = GameReConnect;
		app.SetNumberBeforeDisconnectNotify = SetNumberBeforeDisconnectNotify;
		app.DenialFriendBattleNotify = DenialFriendBattleNotify;

        // Empties the app's incoming stamp queue so stamps received before this scene are not
        // shown during the battle.
        app.PlayerInfo.StampID.Clear();

        // The interval comes from the app setting. AutoReset keeps it firing repeatedly, and it
        // starts disabled until OnGUI sees a live connection.
        keepAliveTimer = new System.Timers.Timer(app.PlayerConnKeepAliveInterval);
        keepAliveTimer.Elapsed += new ElapsedEventHandler(KeepAliveTimeElapsed);
        keepAliveTimer.AutoReset = true;
        keepAliveTimer.Enabled = false;

		bolServerDisconnect = false;
		bolOponentDisconnect = false;

		// The player's icon is requested now so that ResultCoroutine has a texture ready for the
		// give-up-loss logo.
		playerIcon = new UserIconImage();
		playerIcon.GetIconTexture(app.PlayerInfo);
        GameObjectEditor.SetTargetNumberPositionX();
	}

    /// <summary>
    /// Parses a setting string as an integer and falls back to the default when the string is null,
    /// empty or not a valid integer. For example, "abc" with default 2000 returns 2000, and "1500"
    /// returns 1500.
    /// </summary>
    public int GetIntValueFromString(string strSettingID, int intDefaultValue)
    {
        if (string.IsNullOrEmpty(strSettingID))
        {
            return intDefaultValue;
        }

        int intReturn;
        if (!int.TryParse(strSettingID, out intReturn))
        {
            intReturn = intDefaultValue;
        }
        return intReturn;
    }

    /// <summary>
    /// Used offline when no server settings manager exists. It fills each phase duration from the
    /// local option strings, in milliseconds, using the same defaults as the server path in Start.
    /// </summary>
    private void SetOfflineMsGameSettings()
    {
        intSetNumberTime = GetIntValueFromString(comNmSetting.SetNumberTime, 10000);
        intDefenceItemUseTime = GetIntValueFromString(comNmSetting.DefenceItemUseTime, 10000);
        intOffenceTime = GetIntValueFromString(comNmSetting.OffenceTime, 20000);
        intShowEatBiteTime = GetIntValueFromString(comNmSetting.ShowEatBiteTime, 2000);
        intTurnNotifyTime = GetIntValueFromString(comNmSetting.TurnNotifyTime, 2000);
        intItemThinkTime = GetIntValueFromString(comNmSetting.ItemThinkTime, 10000);
        intContinueWaitTime = GetIntValueFromString(comNmSetting.ContinueWaitTime, 40000);
    }

	/// <summary>
	/// Per-scene setup. It loads sounds, hides the battle widgets, picks the timing source, reads
	/// the relay BattleInfo, sets the digit count, queues SelectRoom as the first status and starts
	/// the receive thread and the UI coroutines.
	/// </summary>
	private void Start()
    {
		Effect.SkipItemLogo = false;
        bolRoomSelected = false;

		se_Answer = Resources.Load("Sound/se_Answer") as AudioClip;
		se_Win = Resources.Load("Sound/se_Win") as AudioClip;
		se_Lose = Resources.Load("Sound/se_Lose") as AudioClip;

		comNumber.Visible = false;
		comTimeBar.Visible = false;
		comLog.Visible = false;
		comItem.Reset();
		stampItem.Reset();
		comShowStampPopup.Reset();
        comShowSelfStampPopup.Reset();

        // Offline play without a settings manager uses the local options; every other case reads
        // the server settings, and that path assumes MsManager is present.
        if (Numer0nSystem.Numer0nApp.Numer0nModeOffline && Numer0nSystem.Instance.MsManager == null)
        {
            // Offline specific cases
            SetOfflineMsGameSettings();
        }
		else{
            Debug.Log("Numer0nSystem.Instance.MsManager = "+ Numer0nSystem.Instance.MsManager);

			MsGameSetting msGameSetting = Numer0nSystem.Instance.MsManager.MsGameSetting;
			// Each setting ID feeds one duration field, in the same order and with the same
			// defaults as SetOfflineMsGameSettings.
			intSetNumberTime = msGameSetting.GetIntValue("10001", 10000);
			intDefenceItemUseTime = msGameSetting.GetIntValue("10002", 10000);
			intOffenceTime = msGameSetting.GetIntValue("10003", 20000);
			intShowEatBiteTime = msGameSetting.GetIntValue("10004", 2000);
			intTurnNotifyTime = msGameSetting.GetIntValue("10005", 2000);
			intItemThinkTime = msGameSetting.GetIntValue("10006", 10000);
			intContinueWaitTime = msGameSetting.GetIntValue("10007", 40000);
		}

		strLng = LangManager.GetCurrentLanguage().ToName();

		bolCPU = false;
		isOpponenetDisconnted = false;

		bolResult_se = true;

		gAudio.audio.mute = !comNmSetting.EnableBGM;
		gAudioSE.audio.mute = !comNmSetting.EnableSE;
		Effect.EnableSound = comNmSetting.EnableSE;

		// The relay object is cleared right after it is read, so a later scene change does not
		// receive this battle's info by accident.
		battleInfo = comSceneChanger.RelayObject as BattleInfo;
		comSceneChanger.RelayObject = null;
		// A room ID starting with "4" selects 4-digit numbers; any other prefix selects 3 digits.
		// Both this script and the log component get the value.
		if (battleInfo.RoomInfo.RoomID.StartsWith("4"))
        {
			intBattleLevel = 4;
			comLog.BattleLevel = 4;
		}
        else
        {
			intBattleLevel = 3;
			comLog.BattleLevel = 3;
		}

		// Only records the status. The first OnGUI pass then runs BeginSelectRoom, which asks the
		// app to enter the room.
		ChangeStatus(BattleStatus.SelectRoom, null, null);

		HintScript.SetRandomHint();

		Effect.SetLanguage(LangManager.GetCurrentLanguage().ToName());

		StartCoroutine(CallCameraRotate());

        StartCoroutine(ArrowAnimCoroutine());

		turn = Turn.None;

		// The result window slides in from this x position. Starting at the client width puts it
		// just off the right edge.
		intWindowLeft = CommonFunc.ClientWidth;

		// The thread is started before the queue is cleared and before ReceiveMessage opens.
		// States queued before this point are therefore dropped, and the thread cannot release
		// anything until the gate opens.
		StartGameStateReceive();
		lock (queGameState)
		{
			queGameState.Clear();
		}
		ReceiveMessage = true;
        // Starts the first FPS averaging window. Update counts down from updateInterval.
        timeleft = updateInterval;

        logPadTopY = 427;
    }

    /// <summary>
    /// Waits one frame end before starting the camera effect and telling the card effect how many
    /// digits to show. BeginSelectUseItem runs it again at game start.
    /// </summary>
    private IEnumerator<WaitForEndOfFrame> CallCameraRotate()
    {
        yield return new WaitForEndOfFrame();
        Effect.BattleStart.CameraRotate.StartEffect();
        Effect.Card.SetDigitCount(intBattleLevel);
    }

	private void CancelSelectRoomNotify()
    {
		// ルーム選択キャンセル時に呼ばれる
		comSceneChanger.Change("MainMenu", true, false);
	}

	private void DenialFriendBattleNotify()
    {
		// 友達対戦がキャンセルされた時に呼ばれる
		ChangeStatus(BattleStatus.DenialFriendBattle, null, null);
    }

	private void SetNumberBeforeDisconnectNotify()
    {
		// ゲーム開始直後に切断された時に呼ばれる
		// 切断前に設定した数字で復帰する。

		ChangeStatus(BattleStatus.SetNumberBeforeDisconnect, null, null);
    }

    /// <summary>
    /// Coroutine that uploads the locally stored practice results one entry at a time, then waits
    /// briefly for the app to confirm. It removes the stored string only when confirmation arrives
    /// in time and the offline server link is still up.
    /// </summary>
    private IEnumerator<WaitForSeconds> SyncPracticedBattle()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        string rawPracticedBattleInfo = PlayerPrefs.GetString("OFFLINE_" + app.PlayerInfo.UserID, string.Empty);
        // The stored value is a comma-separated list of entries. CreatePracticeResultPrefs appends
        // one entry per game and UpdatePracticeResultPrefs rewrites the last character of the last
        // entry.
        string[] parsedPracticedBattleInfo = rawPracticedBattleInfo.Split(",".ToCharArray());
        int intPracticeBattleCount = parsedPracticedBattleInfo.Length;

        Debug.Log("intPracticeBattleCount = " + intPracticeBattleCount);

        app.PracticeBattleBonusTitleInfo = null;

        comAcquistionPopup.Visible = false;
        comAcquistionPopup.IsComplate = true;

        // An empty stored string means there is nothing to send, so the else branch marks the sync
        // as done at once.
        if (!string.IsNullOrEmpty(rawPracticedBattleInfo))
        {
            int counter = 0;
            app.PractiBattleInfoSynced = false;
            while (intPracticeBattleCount > counter)
            {
                string battleInfo = parsedPracticedBattleInfo[counter].Trim();
                // Each entry is tagged with its position in the batch before it is sent. A lone
                // entry gets "2", the first gets "1", the last gets "3" and any middle entry gets
                // "4". For three entries the suffixes are 1, 4, 3.
                if (intPracticeBattleCount == 1)
                {
                    battleInfo += "2";
                }
                else if (counter == 0)
                {
                    battleInfo += "1";
                }
                else if (intPracticeBattleCount - 1 == counter)
                {
                    battleInfo += "3";
                }
                else
                {
                    battleInfo += "4";
                }

                bool bolResult = app.GameSyncPracticeData(battleInfo);

                // On a failed send, the sync is marked done and the loop stops. The wait loop
                // below is then skipped, and the else branch still clears the stored data unless
                // OfflineServerDisconnect is set.
                if (!bolResult)  // NG
                {
                    app.PractiBattleInfoSynced = true;
                    break;
                }
                counter++;
                // Yields one frame between sends, so each call goes out on a separate frame.
                yield return new WaitForSeconds(0f);
            }
        }
        else
        {
            app.PractiBattleInfoSynced = true;
        }

        // Polls every 0.1 s for at most 50 tries, which is about 5 seconds, waiting for the app to
        // set PractiBattleInfoSynced.
        int timeCounter = 0;
        while (!app.PractiBattleInfoSynced && timeCounter < 50)
        {
            yield return new WaitForSeconds(0.10f);
            timeCounter++;
            Debug.Log("timeCounter = " + timeCounter);
        }

        // On timeout the sync is forced to done, so the result screen can move on, and the stored
        // results are kept for a later attempt.
        if (timeCounter >= 50)
        {
            app.PractiBattleInfoSynced = true;
        }
        else
        {
            // remove local data if all success
            if (!app.OfflineServerDisconnect)
            {
                PlayerPrefs.SetString("OFFLINE_" + app.PlayerInfo.UserID, string.Empty);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Rewrites the result digit of the latest stored practice entry: "1" for WIN or WIN_GIVEUP,
    /// "2" for any other value. For example, an entry ending "...2" becomes "...1" after a win.
    /// </summary>
    private void UpdatePracticeResultPrefs(PlayerInfo pi, string result)
    {
        string resultValue = "1";

        switch (result)
        {
            case "WIN":
                resultValue = "1";
                break;
            case "LOSE":
                resultValue = "2";
                break;
            case "WIN_GIVEUP":
                resultValue = "1";
                break;
            case "LOSE_GIVEUP":
                resultValue = "2";
                break;
            default:
                resultValue = "2";
                break;
        }

        string oldofflineresult = PlayerPrefs.GetString("OFFLINE_" + pi.UserID, string.Empty);
        Debug.Log("oldofflineresult = " + oldofflineresult);
        string offlineresult = string.Empty;

        // With nothing stored, the value is saved as an empty string. Otherwise only the final
        // character is replaced, so this relies on CreatePracticeResultPrefs having appended a
        // placeholder digit when the number was set.
        if (!string.IsNullOrEmpty(oldofflineresult))
        {
            offlineresult = oldofflineresult.Substring(0, oldofflineresult.Length - 1) + resultValue;
        }
        Debug.Log("newofflineresult = " + offlineresult);
        
        PlayerPrefs.SetString("OFFLINE_" + pi.UserID, offlineresult);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Appends a new practice entry made of a 14-digit local timestamp followed by the placeholder
    /// result "2", comma-separated from any earlier entries. OnSetNumber calls it when an offline
    /// game starts, so an unfinished game stays recorded with the placeholder.
    /// </summary>
    private void CreatePracticeResultPrefs(PlayerInfo pi) 
    {
        string resultValue = "2";

        string oldofflineresult = PlayerPrefs.GetString("OFFLINE_" + pi.UserID, string.Empty);
        Debug.Log("oldofflineresult = " + oldofflineresult);
        string offlineresult = string.Empty;

        if (string.IsNullOrEmpty(oldofflineresult))
        {
            offlineresult = DateTime.Now.ToString("yyyyMMddHHmmss") + resultValue;
        }
        else
        {
            offlineresult = oldofflineresult + "," + DateTime.Now.ToString("yyyyMMddHHmmss") + resultValue;
        }

        Debug.Log("newofflineresult = " + offlineresult);

        PlayerPrefs.SetString("OFFLINE_" + pi.UserID, offlineresult);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Looks up the player's ID in the offline user list and returns the ticket count stored at the
    /// same index of the parallel used-ticket list, or -1 when the ID is absent.
    /// </summary>
    private int GetOfflineUserUsedTickets(PlayerInfo pi)
    {
        string[] offlineUserIDs = comNmSetting.OfflineUserList;
        int[] offlineUsedTickets = comNmSetting.OfflineUserUsedTicketList;

        List<string> OfflineUserList = new List<string>(offlineUserIDs);

        if (OfflineUserList.Contains(pi.UserID))
        {
            int index = OfflineUserList.IndexOf(pi.UserID);
            return offlineUsedTickets[index];
        }
        else
        {
            return -1;
        }
    }

	/// <summary>
	/// Called when the server starts the game. It resets per-game UI flags and the cached opponent
	/// icon, hands the game info to the log and moves to item selection.
	/// </summary>
	private void StartGameNotify()
    {
		bolResultAnimRunning = false;
		opponentIcon = null;
        bolRoomSelected = true;
        bolShowItemStampButton = false;

		// bolCPU is set earlier by a CpuGame status, so a CPU game switches the opponent area to
		// its alternate label.
		if (bolCPU)
        {
			isOpponenetDisconnted = true;
		}
        comLog.GameInfo = Numer0nSystem.Numer0nApp.GameInfo;

        ChangeStatus(BattleStatus.SelectUseItem, null, null);
	}

	/// <summary>
	/// Entry point for server game states. CpuGame only sets the flag, is never queued and returns
	/// at once; every other state is queued under the lock shared with the receive thread and
	/// Update.
	/// </summary>
	private void AppChangeGameStatusNotify(GameStatus status, string strParam1, string  strParam2)
    {
        if (status == GameStatus.CpuGame)
        {
			bolCPU = true;
			return;
		}

		lock (queGameState)
		{
			queGameState.Enqueue(new MngGameState(status, strParam1, strParam2));
		}
	}

	/// <summary>
	/// Starts the single background thread that releases queued states. A second call returns early
	/// while the thread field is set.
	/// </summary>
	private void StartGameStateReceive()
    {
		if (trdNextGameState != null)
        {
			return;
		}
		trdNextGameState = new Thread(RunNextGameStateReceive);
		bolRunGameStateReceive = true;
		trdNextGameState.Start();
	}

	/// <summary>
	/// Clearing the run flag makes the thread's loop end after its current sleep; nulling the field
	/// allows a later StartGameStateReceive to create a new thread.
	/// </summary>
	private void StopGameStateReceive()
    {
		bolRunGameStateReceive = false;
		trdNextGameState = null;

	}

	/// <summary>
	/// Background loop. Under the queue lock it moves at most one state into pendingGameState, but
	/// only when the gate is open and the previous pending state has been consumed by Update.
	/// </summary>
	private void RunNextGameStateReceive()
    {
		while (bolRunGameStateReceive)
        {
			MngGameState mgs = null;
			lock (queGameState)
			{
				if (queGameState.Count > 0 && ReceiveMessage && pendingGameState == null)
				{
					mgs = queGameState.Dequeue();
					pendingGameState = mgs;
				}
			}
			// After releasing a state it sleeps 500 ms, otherwise 100 ms. Consecutive states are
			// therefore applied at least about half a second apart.
			if (mgs == null)
            {
				Thread.Sleep(100);
			}
            else
            {
				Thread.Sleep(500);
			}
		}
	}

	/// <summary>
	/// Runs on the main thread from Update. Most server states map directly to a battle status.
	/// Some only store a value that a running coroutine is polling for, and the result states pass
	/// the result name as the first parameter.
	/// </summary>
	private void AppChangeGameStatus(GameStatus status, string strParam1, string strParam2)
    {
		switch (status)
        {
			case GameStatus.DefenceItemUseWait:// ディフェンスアイテム使用待ち
				ChangeStatus(BattleStatus.DefenceItemUseWait, strParam1, strParam2);
				break;

			case GameStatus.Offence:// オフェンス
				ChangeStatus(BattleStatus.Offence, strParam1, strParam2);
				break;

			case GameStatus.DefenceItemUse:// ディフェンスアイテム使用
				ChangeStatus(BattleStatus.DefenceItemUse, strParam1, strParam2);
				break;

			// No status change here. PlayerDoubleUse is waiting in a loop for this digit to become
			// non-null.
			case GameStatus.DoubleCard://4択指定
				strDoubleOpenDigit = strParam1;
				break;


			case GameStatus.OpponentShuffle://シャッフル
				ChangeStatus(BattleStatus.OpponentShuffle, strParam1, strParam2);
				break;

			// Stored only. OpponentShuffleUse waits for this value and clears it after use.
			case GameStatus.OpponentShuffleNumber://新しい数字
				strOpponentShuffleNewNumber = strParam2;
				break;

			case GameStatus.OpponentChange:// チェンジ
				ChangeStatus(BattleStatus.OpponentChange, strParam1, strParam2);
				break;

			// Stored only. OpponentChangeUse waits for the digit to become non-null and then reads
			// both values.
			case GameStatus.OpponentChangeSelect:// チェンジ選択
				strOpponentChangeDigit = strParam1;
				strOpponentChangeValue = strParam2;
				break;

			case GameStatus.OpponentHighLow:// HighLow
				ChangeStatus(BattleStatus.OpponentHighLow, strParam1, strParam2);
				break;

			case GameStatus.OpponentTarget:// Target
				ChangeStatus(BattleStatus.OpponentTarget, strParam1, strParam2);
				break;

			// Stored only. OpponentTargetUse waits for it and turns an empty or single-space value
			// into "-1".
			case GameStatus.OpponentTargetSelect:// Targetの数値
				strOpponentTargetNumber = strParam1;
				break;

			case GameStatus.OpponentTime:// Time
				ChangeStatus(BattleStatus.OpponentTime, strParam1, strParam2);
				break;

			case GameStatus.OpponentDouble://４択
				ChangeStatus(BattleStatus.OpponentDouble, strParam1, strParam2);
				break;

			case GameStatus.OpponentDoubleCall1://ダブルコールｌ
				ChangeStatus(BattleStatus.OpponentDoubleCall1, strParam1, strParam2);
				break;
			
            // The second double call goes straight to the defence-wait status, passing the server
            // parameters through unchanged.
            case GameStatus.OpponentDoubleCall2://ダブルコールｌ
				ChangeStatus(BattleStatus.DefenceItemUseWait, strParam1, strParam2);
				break;

			case GameStatus.OpponentSlash:// Slash
				ChangeStatus(BattleStatus.OpponentSlash, strParam1, strParam2);
				break;

			case GameStatus.PlayerWin:// 自分の勝ち
				ChangeStatus(BattleStatus.Result, "WIN", null);
				break;

			case GameStatus.OpponentGiveUp://相手のギブアップ
				ChangeStatus(BattleStatus.Result, "WIN_GIVEUP", null);
				break;

			// A loss first goes through PlayerLose, which shows the final eat/bite popup;
			// OnPlayerLose then moves to Result with "LOSE".
			case GameStatus.PlayerLose://自分の負け
				ChangeStatus(BattleStatus.PlayerLose, null, null);
				break;

			case GameStatus.PlayerGiveUp://自分のギブアップ
				ChangeStatus(BattleStatus.Result, "LOSE_GIVEUP", null);
				break;

			case GameStatus.CpuGame:
				break;

			// Once the player has declined to continue, later continue statuses are ignored, so
			// the continue screen does not come back.
			case GameStatus.Continue:
                if (!bolContinueFalse)
                {
                    strContinueStatus = strParam1;
                }
				break;
		}
	}

    /// <summary>
    /// Length in seconds of each FPS averaging window.
    /// </summary>
    public float updateInterval = 0.5f;
    /// <summary>
    /// Start of the waiting animation on the disconnect popup. OnGUI resets it on every normal
    /// pass, so the count starts fresh when a disconnect is first seen.
    /// </summary>
    System.DateTime progressStartTime = System.DateTime.Now;

    /// <summary>
    /// Main-thread half of the state hand-off. It takes and clears the pending state under the
    /// lock, which also lets the background thread release the next one, and then tracks the
    /// average frame rate.
    /// </summary>
    private void Update()
    {
        MngGameState pending;
        lock (queGameState)
        {
            pending = pendingGameState;
            pendingGameState = null;
        }
        if (pending != null)
        {
            AppChangeGameStatus(pending.Status, pending.Param1, pending.Param2);//メインスレッドで実行してください
        }

        // Averages instantaneous frame rates over each window. For example, 30 frames at a
        // deltaTime of 1/60 s with timeScale 1 add 60 each, so accum is 1800 and FPS is 1800 / 30
        // = 60. The value is passed to the stamp popups.
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            FPS = (accum / frames);
            this.timeleft = this.updateInterval;
            this.accum = 0.0f;
            this.frames = 0;
        }
    }

    /// <summary>
    /// Vertical offset of the quest item-hint arrow. ArrowAnimCoroutine moves it between 0 and 10.
    /// </summary>
    float arrowDeltaY = 10f;

    /// <summary>
    /// Unity calls OnGUI several times per frame, once per GUI event. This one sets component
    /// enable states, draws both player areas, handles connection popups, then runs the pending
    /// Begin method once and the current On method, and finally draws the give-up dialog and
    /// stamps.
    /// </summary>
    private void OnGUI()
    {
		// All coordinates below are in the scaled client space given by this matrix, not in raw
		// screen pixels.
		GUI.matrix = CommonFunc.GetClientMatrix();
		GUI.depth = -5;

        comNumber.IsInGame = bolShowItemStampButton;

		bool bolEnableNetwork = Numer0nSystem.Instance.EnableNetwork;
		// Input is allowed only with the network on, no disconnect flag, no give-up dialog, no
		// profile popup and no connection error.
		bool bolConnected = bolEnableNetwork && !bolServerDisconnect && !bolOponentDisconnect && !bolShowPlayerGiveup && !comOpponentProfile.IsEnable && !connError;
        INumer0nApp app = Numer0nSystem.Numer0nApp;

        // If practice mode change
        if (app.Numer0nModeOffline)
        {
            bolConnected = true;
        }

        // While the item or stamp picker is open, every other widget is disabled so only the
        // picker takes input.
        GUI.enabled = bolConnected && !comItem.IsShow && !stampItem.IsShow;

        comLog.Enable = bolConnected && !comItem.IsShow && !stampItem.IsShow;
        comNumber.Enable = bolConnected && !comItem.IsShow && !stampItem.IsShow;
        comPopup.Enable = bolConnected && !comItem.IsShow && !stampItem.IsShow;
        comTimeBar.Enable = bolConnected && !comItem.IsShow && !stampItem.IsShow;
        comItem.Enable = bolConnected;
        stampItem.Enable = bolConnected;
        comShowStampPopup.Enable = bolConnected;
        comShowSelfStampPopup.Enable = bolConnected;

        // Overrides the earlier assignment: the stamp picker ignores the give-up dialog and the
        // connection-error flag, and follows only the network and disconnect state.
        stampItem.Enable = bolEnableNetwork && !bolServerDisconnect && !bolOponentDisconnect && !comOpponentProfile.IsEnable;

        // オフラインか否か
        if (app.Numer0nModeOffline)
        {
            stampItem.Enable = true;
            DrawOpponentAreaForOffline();
        }
        else if (app.Numer0nQuestMode && app.RunningQuestNo < 7)
        {
            DrawOpponentAreaForOffline();
        }
        else
        {
            DrawOpponentArea();
        }

		DrawPlayerArea();

		// Blocking popup for a server disconnect. It closes the pickers, stops the keep-alive
		// timer and returns before any battle logic runs.
		if (!app.Numer0nModeOffline && bolServerDisconnect){
			GUI.enabled = true;
			comItem.Reset();
			stampItem.Reset();
            comSelectUseItem.Close();
            if (keepAliveTimer.Enabled)
            {
                keepAliveTimer.Enabled = false;
            }

			Rect rcWindow = DrawPopupWindow();
			int x = (int)rcWindow.x + (int)rcWindow.width / 2;
			LangManager.Draw(LangMsg.I898, x, (int)rcWindow.y + 200);

			x = LangManager.GetLeftCenter(LangMsg.I006);
			if (LangManager.Draw(LangMsg.I006, x, (int)rcWindow.yMax - 150))
            {
				app.Disconnect();
				comSceneChanger.Change("Login");
			}
			return;
		}

		// The same blocking popup for an opponent disconnect, with the same button that
		// disconnects and goes to Login.
		if (!app.Numer0nModeOffline && bolOponentDisconnect){
			GUI.enabled = true;
			comItem.Reset();
			stampItem.Reset();
            comSelectUseItem.Close();
            if (keepAliveTimer.Enabled)
            {
                keepAliveTimer.Enabled = false;
            }

			Rect rcWindow = DrawPopupWindow();
			int x = (int)rcWindow.x + (int)rcWindow.width / 2;
			LangManager.Draw(LangMsg.I898, x, (int)rcWindow.y + 200);

			x = LangManager.GetLeftCenter(LangMsg.I006);
			if (LangManager.Draw(LangMsg.I006, x, (int)rcWindow.yMax - 150))
            {
				app.Disconnect();
				comSceneChanger.Change("Login");
			}
			return;
		}

        // Starts the app's connection-retry process once when the network is off or nothing has
        // arrived within the player timeout limit. connRetryProcessRunning blocks a restart until
        // GameReConnect clears it.
        if (app.Status == AppStatus.ConnectedGame || app.Status == AppStatus.ConnectedRoom)
        {
        	if (!bolCPU)
            {
				TimeSpan ts = DateTime.Now - app.LastReceivedMsgTime;

				if (!connRetryProcessRunning)
                {
					if (!bolEnableNetwork ||  ts.TotalMilliseconds > app.PlayerConnTimeoutLimit)
                    {
						connRetryProcessRunning = true;
						app.StartConnectionRetryProcess();
					}
				}
        	}
        }

        opponentDisconnected = false;

        // Opponent silence counts only in network games, and only when the opponent's app version,
        // compared as a string, is at least this build's bundle version.
        if (app.Status == AppStatus.ConnectedGame && !bolCPU)
        {

			TimeSpan ts = DateTime.Now - app.LastReceivedMsgTimeOpponent;

			bool opponentDisconnect = false;
			if (app.GameInfo != null && app.GameInfo.OpponentInfo != null && app.GameInfo.OpponentInfo.AppVersion != null
				&& app.GameInfo.OpponentInfo.AppVersion.CompareTo(Numer0nSystem.BundleVersion) >= 0)
				opponentDisconnect = true;

			if (bolEnableNetwork && ts.TotalMilliseconds > app.OpponentConnTimeoutLimit && opponentDisconnect)
            {
            	opponentDisconnected = true;
            }
        }

        // The keep-alive timer runs only online while connected to a room or game, and is switched
        // off in every other case.
        if (!app.Numer0nModeOffline && (app.Status == AppStatus.ConnectedGame || app.Status == AppStatus.ConnectedRoom))
        {
            if (!keepAliveTimer.Enabled)
            {
                keepAliveTimer.Enabled = true;
            }
        }
        else
        {
            if (keepAliveTimer.Enabled)
            {
                keepAliveTimer.Enabled = false;
            }
        }

        // When either side seems disconnected during the opponent's turn online, a waiting popup
        // replaces the battle UI and connError blocks input on later passes.
        if (opponentDisconnected || app.PlayerDisconnected)
        {
			if (!IsPlayerTurn() && !app.Numer0nModeOffline)
            {
				GUI.enabled = true;
				comItem.Reset();
				stampItem.Reset();

                comSelectUseItem.Close();

				connError = true;

				Rect rcWindow = DrawPopupWindow();
				int x = (int)rcWindow.x + (int)rcWindow.width / 2;
                if (app.PlayerDisconnected)
                {
                    LangManager.Draw(LangMsg.I897, x, (int)rcWindow.y + 250);
                }
                else
                {
                    LangManager.Draw(LangMsg.I991, x, (int)rcWindow.y + 250);
                }

                // Draws one star per whole elapsed second. For example, 12 s gives 12 stars spaced
                // 10 units apart from x + 120. After 35 s the count starts again from zero.
                TimeSpan tpctmp = DateTime.Now - progressStartTime;

                int eval = 0;
                if (tpctmp.TotalSeconds > 35)
                {
                    eval = 0;
                    progressStartTime = DateTime.Now;
                }
                else
                {
                    eval = (int)tpctmp.TotalSeconds;
                }

                for (int i = 0; i < eval; i++)
                {
                    GUI.Label(new Rect(rcWindow.x + 120 + (i*10), rcWindow.yMax - 300, 10, 20), "*", FontStyleManager.Create("SurfaceFont", Color.white, TextAnchor.MiddleLeft, TextClipping.Overflow, 100));
                }                

				return;
			}
        }

        // Reached only when no connection popup was shown, so the wait animation and the
        // connection-error flag are cleared.
        progressStartTime = DateTime.Now;
        connError = false;

		// Runs the Begin method of a newly set status exactly once. A Begin method that calls
		// ChangeStatus itself sets the flag again, so the On switch below is skipped and the next
		// pass runs the new Begin.
		if (bolChangeStatus)
        {
			bolChangeStatus = false;
			switch (btlSt){
			case BattleStatus.SelectRoom:
				BeginSelectRoom();
				break;

			case BattleStatus.DenialFriendBattle:
				BeginDenialFriendBattle();
				break;

			case BattleStatus.SelectUseItem:
				BeginSelectUseItem();
				break;

			case BattleStatus.SetNumber:
				BeginSetNumber();
				break;

			case BattleStatus.EnterNumber:
                BeginEnterNumber();
				break;

			case BattleStatus.SetNumberBeforeDisconnect:
				BeginSetNumberBeforeDisconnect();
				break;

			case BattleStatus.DefenceItemUseWait:
				BeginDefenceItemUseWait(strChangeStatusParam1, strChangeStatusParam2);
				break;

			case BattleStatus.Offence://ターン開始　オフェンス　オフェンスアイテムなしでのオフェンス
			case BattleStatus.OffenceWithoutItem:
				BeginOffence();
				break;

			case BattleStatus.Wait:
				BeginWait();
				break;

			case BattleStatus.DefenceItemUse:
				BeginDefenceItemUse(strChangeStatusParam1, strChangeStatusParam2);
				break;

			case BattleStatus.PlayerHighLowUse:
				BeginPlayerHighLow();
				break;

			case BattleStatus.PlayerTargetUse:
				BeginPlayerTarget();
				break;

			case BattleStatus.PlayerTimeUse:
				BeginPlayerTime();
				break;

			case BattleStatus.PlayerDoubleUse:
				BeginPlayerDouble();
				break;

			case BattleStatus.PlayerDoubleCall1:
                BeginOffence();
				break;

			case BattleStatus.PlayerDoubleCall2:
				BeginPlayerDoubleCall2();
				break;

			case BattleStatus.PlayerShuffleUse:
				BeginPlayerShuffle();
				break;

			case BattleStatus.PlayerChangeUse:
				BeginPlayerChange();
				break;

			case BattleStatus.PlayerSlashUse:
				BeginPlayerSlash();
				break;

			case BattleStatus.Defence:
				BeginDefence();
				break;

			case BattleStatus.OpponentShuffle://オフェンス３択
				BeginOpponentShuffle();
				break;

			case BattleStatus.OpponentChange:
				BeginOpponentChange();
				break;

			case BattleStatus.OpponentHighLow:
				BeginOpponentHighLow();
				break;

			case BattleStatus.OpponentTarget:
				BeginOpponentTarget();
				break;

			case BattleStatus.OpponentTime:
				BeginOpponentTime();
				break;

			case BattleStatus.OpponentDouble:
				BeginOpponentDouble();
				break;

			case BattleStatus.OpponentDoubleCall1:
				BeginOpponentDoubleCall1(strChangeStatusParam2);
				break;

			case BattleStatus.OpponentDoubleCall2:
				BeginOpponentDoubleCall2(strChangeStatusParam2);
				break;

			case BattleStatus.OpponentSlash:
				BeginOpponentSlash();
				break;

			case BattleStatus.Result:

                // Offline results are written to the stored practice entry before the result
                // screen starts.
                if (app.Numer0nModeOffline)
                {
                    UpdatePracticeResultPrefs(app.PlayerInfo, strChangeStatusParam1);
                }

				BeginResult(strChangeStatusParam1);
				break;

			case BattleStatus.PlayerGiveup:
				BeginPlayerGiveup();
				break;

			case BattleStatus.PlayerLose:
				BeginPlayerLose();
				break;
			}
		}

		// Per-pass handler for the current status. Many On methods poll a completion flag set by a
		// coroutine and then call ChangeStatus to move on.
		if (!bolChangeStatus) switch (btlSt){
		case BattleStatus.SelectRoom:
			OnSelectRoom();
			break;

		case BattleStatus.DenialFriendBattle:
			OnDenialFriendBattle();
			break;

		case BattleStatus.SelectUseItem:
			OnSelectUseItem();
			break;

		case BattleStatus.SetNumber:
			OnSetNumber();
			break;

		case BattleStatus.EnterNumber:
			OnEnterNumber();
			break;

		case BattleStatus.SetNumberBeforeDisconnect:
			OnSetNumberBeforeDisconnect();
			break;

		case BattleStatus.DefenceItemUseWait:
			OnDefenceItemUseWait();
			break;

		case BattleStatus.Offence:
			OnOffence();
			break;

		case BattleStatus.OffenceWithoutItem:
			OnOffence();
			break;

		case BattleStatus.Wait:
			OnWait();
			break;

		case BattleStatus.DefenceItemUse:
			OnDefenceItemUse();
			break;

			case BattleStatus.PlayerShuffleUse:
			OnPlayerShuffle();
			break;

			case BattleStatus.PlayerHighLowUse:
			OnPlayerHighLow();
			break;

			case BattleStatus.PlayerTargetUse:
			OnPlayerTarget();
			break;

			case BattleStatus.PlayerTimeUse:
			OnPlayerTime();
			break;

			case BattleStatus.PlayerDoubleUse:
			OnPlayerDouble();
			break;

			case BattleStatus.PlayerChangeUse:
			OnPlayerChange();
			break;

			case BattleStatus.PlayerSlashUse:
			OnPlayerSlash();
			break;

			case BattleStatus.Defence:
			OnDefence();
			break;

			case BattleStatus.OpponentShuffle:
			OnOpponentShuffle();
			break;

			case BattleStatus.OpponentChange:
			OnOpponentChange();
			break;

			case BattleStatus.OpponentHighLow:
			OnOpponentHighLow();
			break;

			case BattleStatus.OpponentTarget:
			OnOpponentTarget();
			break;

			case BattleStatus.OpponentTime:
			OnOpponentTime();
			break;

			case BattleStatus.PlayerDoubleCall1:
			OnOffence();
			break;

			case BattleStatus.PlayerDoubleCall2:
			OnOffence();
			break;

			case BattleStatus.OpponentDouble:
			OnOpponentDouble();
			break;

			case BattleStatus.OpponentDoubleCall1:
			OnOpponentDoubleCall1();
			break;

			case BattleStatus.OpponentDoubleCall2:
			OnOpponentDoubleCall2();
			break;

			case BattleStatus.OpponentSlash:
			OnOpponentSlash();
			break;

			case BattleStatus.Result:
			OnResult();
			break;

			case BattleStatus.PlayerGiveup:
			OnPlayerGiveup();
			break;

			case BattleStatus.PlayerLose:
			OnPlayerLose();
			break;

		}

		// Online with no room or game connection and the network off, a waiting popup is drawn
		// over the battle UI.
		if (!app.Numer0nModeOffline && app.Status != AppStatus.ConnectedGame && app.Status != AppStatus.ConnectedRoom && !bolEnableNetwork){
			GUI.enabled = true;
			comItem.Reset();
			stampItem.Reset();
			Rect rcWindow = DrawPopupWindow();
			int x = (int)rcWindow.x + (int)rcWindow.width / 2;
			LangManager.Draw(LangMsg.I897, x, (int)rcWindow.y + 200);
			return;
		}

		// Give-up confirmation. OK moves to PlayerGiveup; either button closes the dialog. The
		// area drawers also close it whenever the give-up button is not offered.
		if (bolShowPlayerGiveup)
        {
			GUI.enabled = true;
			comItem.Reset();
			Rect rcWindow = DrawPopupWindow();
			int x = (int)(rcWindow.x + rcWindow.width / 2);
			LangManager.Draw(LangMsg.I191, x, (int)rcWindow.y + 150 + 50);
			if (LangManager.Draw(LangMsg.I006, (int)rcWindow.x + 60, (int)rcWindow.yMax - 150)){
				ChangeStatus(BattleStatus.PlayerGiveup, null, null);
				bolShowPlayerGiveup = false;
			}
			if (LangManager.Draw(LangMsg.I007, (int)rcWindow.xMax - 60 - LangManager.GetTextureWidth(LangMsg.I007), (int)rcWindow.yMax - 150)){
				bolShowPlayerGiveup = false;
			}
		}

        // A stamp chosen in the picker is sent to the server (online only), shown locally and then
        // cleared, so it is handled once.
        if (bolEnableNetwork && !bolServerDisconnect && !bolOponentDisconnect && stampItem.useItem != -1)
        {
            if (!app.Numer0nModeOffline)
            {
                app.GameUseStamp(stampItem.useItem);
            }

            StampItem stampDTO = StampCacheManager.getPackFromStampId(app.StampInfo, stampItem.useItem);
            comShowSelfStampPopup.Show(FPS, stampDTO);
            stampItem.Reset();
        }

        // アイテム完了とき のみ
        if (!app.Numer0nModeOffline && bolEnableNetwork && !bolServerDisconnect && !bolOponentDisconnect && app.PlayerInfo.StampID != null && bolRoomSelected && !comSelectUseItem.IsEnable && !comItem.IsShow && !bolResultAnimRunning && app.PlayerInfo.StampID.Count > 0 && !comShowStampPopup.IsShow && !comPopup.IsEatBitePopUpWindow() && !IsItemUseAnimationIsInEffect())
        {
            // Shows at most one received stamp per pass, and only when no other popup, result
            // animation or item effect is on screen.
            int pendingStampId = app.PlayerInfo.StampID.Dequeue();
            StampItem stampDTO = StampCacheManager.getPackFromStampId(app.StampInfo, pendingStampId);
            comShowStampPopup.Show(FPS, stampDTO);
        }
	}

	/// <summary>
	/// Draws the shared popup background centered and 70 units lower, and returns its rectangle so
	/// callers can place text and buttons inside it.
	/// </summary>
	private Rect DrawPopupWindow()
    {
		Rect rcWindow = LangManager.GetCenter(LangMsg.I001);
		rcWindow.y += 70;
		LangManager.DrawLabel(LangMsg.I001, (int)rcWindow.x, (int)rcWindow.y);
		return rcWindow;
	}

	/// <summary>
	/// Records the next status and its parameters. The switch itself happens on the next OnGUI
	/// pass, which calls the matching Begin method.
	/// </summary>
	private void ChangeStatus(BattleStatus status, string strParam1, string strParam2)
    {
		bolChangeStatus = true;
		btlSt = status;
		strChangeStatusParam1 = strParam1;
		strChangeStatusParam2 = strParam2;
	}

    /// <summary>
    /// Draws the opponent panel for CPU play. The name and level label come from the CPU difficulty
    /// level, and item icons come from the game info when it exists.
    /// </summary>
    private void DrawOpponentAreaForOffline()
    {
        PlayerInfo opponentPlayerInfoCpu = new PlayerInfo();
        opponentPlayerInfoCpu.IconImage = "998";  // Default CPU Image

        INumer0nApp app = Numer0nSystem.Numer0nApp;
        LangMsg levelLagCode;

        if (app.CPUDifficultyLevel == 1)
        {
            opponentPlayerInfoCpu.UserName = "BEGINNER";
            levelLagCode = LangMsg.I1082;
        }
        else if (app.CPUDifficultyLevel == 2)
        {
            opponentPlayerInfoCpu.UserName = "EASY";
            levelLagCode = LangMsg.I1083;
        }
        else if (app.CPUDifficultyLevel == 3)
        {
            opponentPlayerInfoCpu.UserName = "NORMAL";
            levelLagCode = LangMsg.I1084;
        }
        else if (app.CPUDifficultyLevel == 4)
        {
            opponentPlayerInfoCpu.UserName = "HARD";
            levelLagCode = LangMsg.I1085;
        }
        else if (app.CPUDifficultyLevel == 5)
        {
            opponentPlayerInfoCpu.UserName = "ADVANCED";
            levelLagCode = LangMsg.I1086;
        }
        else
        {
            // Any level outside 1 to 5, including 6, shows as MASTER.
            opponentPlayerInfoCpu.UserName = "MASTER";
            levelLagCode = LangMsg.I1087;
        }

        // Before the game info exists, an empty item record is drawn.
        PlayerHasItemInfo oponentItemInfo = new PlayerHasItemInfo();
        if (app.GameInfo != null)
        {
            oponentItemInfo = app.GameInfo.OpponentHasItemInfo;
        }

        Rect rcWindow = LangManager.GetCenter(LangMsg.I022);
        rcWindow.y = 0;
        LangManager.DrawLabel(LangMsg.I022, (int)rcWindow.x, (int)rcWindow.y);
        DrawItem(oponentItemInfo, (int)rcWindow.x + 120, (int)rcWindow.y + 10);

        // Give-up is offered only during plain offence before the player has called a number. In
        // every other state the label is drawn instead and any open give-up dialog is closed.
        if (btlSt == BattleStatus.Offence && !bolPlayerCall){
            if (LangManager.DrawButton(LangMsg.I043, (int)rcWindow.x + 10, (int)rcWindow.y + 10))
            {
                bolShowPlayerGiveup = true;
            }
        }
        else
        {
            LangManager.DrawLabel(LangMsg.I044, (int)rcWindow.x + 10, (int)rcWindow.y + 10);
            bolShowPlayerGiveup = false;
        }

        LangManager.DrawLabel(levelLagCode, new Rect(rcWindow.xMax - 90, 0, 90, 90));
        Rect rcUserName = new Rect(rcWindow.x + 260, rcWindow.y + 45, 260, 50);

        LangManager.DrawText(opponentPlayerInfoCpu.UserName, NmLang.English, 34, rcUserName, TextAnchor.UpperLeft, TextClipping.Overflow);
    }

	/// <summary>
	/// Draws the opponent panel for online play: item icons, the give-up control and either the
	/// disconnected label or the opponent's icon, name and level.
	/// </summary>
	private void DrawOpponentArea()
    {
		INumer0nApp app = Numer0nSystem.Numer0nApp;
        
		PlayerInfo pi = null;
        if (app.GameInfo != null && app.GameInfo.OpponentInfo != null)
        {
			pi = app.GameInfo.OpponentInfo;
		}

		PlayerHasItemInfo item = null;
		if (app.GameInfo != null)
			item = app.GameInfo.OpponentHasItemInfo;

		Rect rcWindow = LangManager.GetCenter(LangMsg.I022);
		rcWindow.y = 0;
		LangManager.DrawLabel(LangMsg.I022, (int)rcWindow.x, (int)rcWindow.y);
		DrawItem(item, (int)rcWindow.x + 120, (int)rcWindow.y + 10);

		if (btlSt == BattleStatus.Offence && !bolPlayerCall){
			if (LangManager.DrawButton(LangMsg.I043, (int)rcWindow.x + 10, (int)rcWindow.y + 10)){
				bolShowPlayerGiveup = true;
			}
		}
        else
        {
			LangManager.DrawLabel(LangMsg.I044, (int)rcWindow.x + 10, (int)rcWindow.y + 10);
			bolShowPlayerGiveup = false;
		}

		if (pi != null && isOpponenetDisconnted)
        {
			LangManager.DrawLabel(LangMsg.I023, (int)(rcWindow.xMax - LangManager.GetTextureWidth(LangMsg.I023)), (int)rcWindow.y);
		}
        else if (pi != null && !isOpponenetDisconnted)
        {
			LangManager.DrawLabel(LangMsg.I027, (int)rcWindow.x + 400, (int)rcWindow.y + 15);

			// The icon is requested once per game. StartGameNotify clears it so the next
			// opponent's icon is loaded.
			if (opponentIcon == null)
            {
				opponentIcon = new UserIconImage();
				opponentIcon.GetIconTexture(pi);
			}

			if (opponentIcon.IsDone)
            {
				GUI.DrawTexture(new Rect(rcWindow.xMax - 90, 0, 90, 90), opponentIcon.IconTexture);

				// The button sits over the icon with an empty label and a style that only sets a
				// pressed background, so the icon stays visible and tapping it opens the profile.
				GUIStyle style = new GUIStyle();
                style.active.background = (Texture2D)Resources.Load("profile/frame");
				if (GUI.Button(new Rect(rcWindow.xMax - 90, 0, 90, 90), string.Empty, style))
                {
					comOpponentProfile.SetOpponentInfo(pi);
					comOpponentProfile.Show();
				}
			}

            Rect rcUserName = new Rect(rcWindow.x + 260, rcWindow.y + 45, 260, 50);
            
            LangManager.DrawText(pi.UserName, NmLang.English, 34, rcUserName, TextAnchor.UpperLeft, TextClipping.Overflow);
            Rect rcLevel = new Rect(rcWindow.x + 485, rcWindow.y + 15, 0, 0);
			LangManager.DrawText(pi.Level.ToString(), NmLang.English, 21, rcLevel, TextAnchor.UpperLeft, TextClipping.Overflow);
		}
	}

	/// <summary>
	/// Draws the bottom bar with the item and stamp buttons. Nothing is drawn until the opening
	/// effect has set bolShowItemStampButton.
	/// </summary>
	private void DrawPlayerArea()
    {
        bool btrue = true;

        if (!bolShowItemStampButton)
        {
            return;
        }

		INumer0nApp app = Numer0nSystem.Numer0nApp;
		
        Rect rcWindow = LangManager.GetCenter(LangMsg.I024);
		rcWindow.y = CommonFunc.ClientHeight - 85;
		rcWindow.x = rcWindow.x + 10;
        // The item button is active only in plain offence or the defence-item phase, and only
        // while bolEnableUseItem is still true.
        bool bEnableUseItem = ((btlSt == BattleStatus.DefenceItemUse || btlSt == BattleStatus.Offence) && (bolEnableUseItem == btrue));

        if (bEnableUseItem)
        {
            if (app.Numer0nQuestMode && app.RunningQuestNo < 7 && !comItem.IsShow)
            {
                // Because && binds tighter than ||, this reads as (stage below 5, offence and an
                // attack item held) or (defence-item phase and Change or Shuffle held). The arrow
                // points at the item button in either case.
                if (app.RunningQuestNo < 5 && btlSt == BattleStatus.Offence && (app.GameInfo.PlayerHasItemInfo.Slash || app.GameInfo.PlayerHasItemInfo.HighAndLow || app.GameInfo.PlayerHasItemInfo.Double || app.GameInfo.PlayerHasItemInfo.Target) || 
                    btlSt == BattleStatus.DefenceItemUse && (app.GameInfo.PlayerHasItemInfo.Change || app.GameInfo.PlayerHasItemInfo.Shuffle))
                {
                    int itemWidth = LangManager.GetTextureWidth(LangMsg.I997);
                    // Centers the 64-unit arrow over the button and moves it up and down by
                    // arrowDeltaY.
                    DrawAnimatedArrow(rcWindow.x + 320 + itemWidth/2 - 32 , rcWindow.y - 74 + arrowDeltaY);
                }
            }

			if (LangManager.DrawButton(LangMsg.I997, (int)rcWindow.x + 320, (int)rcWindow.y))
            {
                if (btlSt == BattleStatus.DefenceItemUse)
                {
                    comItem.Show(BattleTiming.Defence);
                }
                else if (btlSt == BattleStatus.Offence)
                {
                    comItem.Show(BattleTiming.Offence);
                }
			}
        }
        else
        {
			LangManager.DrawLabel(LangMsg.I998, (int)rcWindow.x + 320, (int)rcWindow.y);
		}

        // Stamps can be picked after room selection, except while the item popup from game start
        // is open or during the result sequence.
        if (bolRoomSelected && !comSelectUseItem.IsEnable && !bolResultAnimRunning)
        {
            if (LangManager.DrawButton(LangMsg.I995, (int)rcWindow.x, (int)rcWindow.y))
            {
                stampItem.Show(app.StampInfo);
            }
        }
        else
        {
            LangManager.DrawLabel(LangMsg.I996, (int)rcWindow.x, (int)rcWindow.y);
        }
	}

	/// <summary>
	/// Draws the six item icons in a 3-by-2 grid, 40 units apart horizontally and 35 vertically:
	/// Shuffle, Target and Change on top, then Double, HighAndLow and Slash. A null record draws
	/// every item as not held.
	/// </summary>
	private void DrawItem(PlayerHasItemInfo hasInfo, int intLeft, int intTop)
    {
		LangMsg msHS = hasInfo != null && hasInfo.Shuffle ? LangMsg.I028 : LangMsg.I029;
		LangManager.DrawLabel(msHS, intLeft, intTop);

		LangMsg msHT = hasInfo != null && hasInfo.Target ? LangMsg.I036 : LangMsg.I037;
		LangManager.DrawLabel(msHT, intLeft + 40, intTop);

		LangMsg msHC = hasInfo != null && hasInfo.Change ? LangMsg.I030 : LangMsg.I031;
		LangManager.DrawLabel(msHC, intLeft + 80, intTop);

		LangMsg msHD = hasInfo != null && hasInfo.Double ? LangMsg.I032 : LangMsg.I033;
		LangManager.DrawLabel(msHD, intLeft, intTop + 35);

		LangMsg msHH = hasInfo != null && hasInfo.HighAndLow ? LangMsg.I038 : LangMsg.I039;
		LangManager.DrawLabel(msHH, intLeft + 40, intTop + 35);

		LangMsg msHL = hasInfo != null && hasInfo.Slash ? LangMsg.I040 : LangMsg.I041;
		LangManager.DrawLabel(msHL, intLeft + 80, intTop + 35);
	}

	/// <summary>
	/// Draws the number entered so far, using one label per digit. msgs is indexed by the digit
	/// value, so msgs[0] is the zero label.
	/// </summary>
	private void DrawSelectNumber(string strNumber, bool bolDispEmptyMessage)
    {
		LangMsg[] msgs = {LangMsg.I072, LangMsg.I063, LangMsg.I064, LangMsg.I065, LangMsg.I066,
							 LangMsg.I067, LangMsg.I068, LangMsg.I069, LangMsg.I070, LangMsg.I071};
       
		Rect rcSelNumber = LangManager.GetCenter(LangMsg.I010);
		int intLeft = (int)rcSelNumber.x;
		int intTop = 150;
		LangManager.DrawLabel(LangMsg.I010, intLeft, intTop);

		// With no digits yet, the prompt label is drawn instead when the caller asks for it.
		if (bolDispEmptyMessage && string.IsNullOrEmpty(strNumber))
        {
			LangManager.DrawLabel(LangMsg.I045, intLeft + 94, intTop + 50);
		}
        else
        {
			int l1 = 150;
			int l2 = 110;

			// Digit spacing l1 and offset l2 tighten for 4 digits. With 3 digits the digits sit at
			// left + 110, 260 and 410; with 4 digits at left + 80, 200, 320 and 440.
			if (intBattleLevel == 4)
            {
				l1 = 120;
	       		l2 = 80;
			}

            for (int i = 0; i < intBattleLevel; i++)
            {
                if (strNumber.Length > i)
                {
                    // Each character is parsed as a single digit, so the input must hold only the
                    // characters 0 to 9.
                    int id = int.Parse(strNumber[i].ToString());
                    LangManager.DrawLabel(msgs[id], intLeft + l2 + (i * l1), intTop + 70);
                }
            }
		}
	}

	/// <summary>
	/// Enters the room chosen earlier. Normal online play shows the waiting popup, and quest mode
	/// also starts the CPU request coroutine.
	/// </summary>
	private void BeginSelectRoom()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

		turn = Turn.None;
		app.SelectRoom(battleInfo);
        
        if (!app.Numer0nModeOffline && !app.Numer0nQuestMode)
        {
			comPopup.ShowAfterSelectRoom(battleInfo);
		}
        
        if (app.Numer0nQuestMode)
        {
            StartCoroutine(CpuGameSelectForQuest());
        }
	}

	/// <summary>
	/// Polls every frame until the app reports a room connection, then requests a CPU game and
	/// marks the game as quest mode.
	/// </summary>
	private IEnumerator<WaitForSeconds> CpuGameSelectForQuest()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

		while (true)
        {
	    	if (app.Status == AppStatus.ConnectedRoom)
            {
                app.CpuGameRequest();
                break;
		    }
		    else
            {
			    yield return new WaitForSeconds(0f);
		    }
		}
        
        app.GameSetQuestMode();
		
        yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// If cancelling the room wait failed, the popup closes and the server-disconnect flag is set,
	/// which makes OnGUI show the disconnect popup.
	/// </summary>
	private void OnSelectRoom(){
		if (comPopup.SelectRoomCancelFaild)
        {
			comPopup.Close();
			bolServerDisconnect = true;
		}
	}

	private void BeginDenialFriendBattle()
    {
		comPopup.Close();
	}

	/// <summary>
	/// Tells the player the friend battle was declined; the OK button returns to MainMenu.
	/// </summary>
	private void OnDenialFriendBattle()
    {
		Rect rcWindow = LangManager.GetCenter(LangMsg.I004);
		LangManager.DrawLabel(LangMsg.I004, (int)rcWindow.x, (int)rcWindow.y);
		// Evaluates to about half the client width. For example, with a client width of 640 and a
		// window width of 500 it gives 70 + 250 = 320.
		int x = (CommonFunc.ClientWidth - (int)rcWindow.width) / 2 + (int)rcWindow.width / 2;
		LangManager.Draw(LangMsg.I015, x, 100 + (int)rcWindow.y);

		x = LangManager.GetLeftCenter(LangMsg.I006, (int)rcWindow.width);
		if (LangManager.DrawButton(LangMsg.I006, x, 250 + (int)rcWindow.y))
        {
			comSceneChanger.Change("MainMenu");
		}
	}

	/// <summary>
	/// Game-start phase: replays the camera effect, starts the set-number timer and opens the item
	/// selection popup outside quest mode.
	/// </summary>
	private void BeginSelectUseItem()
    {
        StartCoroutine(CallCameraRotate());

		turn = Turn.None;
		comPopup.Close();
		// This timer also covers number setting. BeginSetNumber does not restart it, and
		// OnSetNumber checks the same timeout.
		comTimeBar.StartTimer(intSetNumberTime);
		comLog.Visible = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;

        if (!app.Numer0nQuestMode)
        {
            comSelectUseItem.Show(battleInfo);
        }
        
        HideiMobileAd();
	}
    
    /// <summary>
    /// Quest stages 1 to 6 each give the player one unit and the in-game flag of one item: Slash,
    /// HighAndLow, Double, Target, Shuffle, then Change. Other stage values give nothing.
    /// </summary>
    private void SetQuestModeOffenceItem()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

        if (app.RunningQuestNo == 1)
        {
            app.PlayerInfo.Item.Slash++;
            app.GameInfo.PlayerHasItemInfo.Slash = true;
        }
        else if (app.RunningQuestNo == 2)
        {
            app.PlayerInfo.Item.HighAndLow++;
            app.GameInfo.PlayerHasItemInfo.HighAndLow = true;
        }
        else if (app.RunningQuestNo == 3)
        {
            app.PlayerInfo.Item.Double++;
            app.GameInfo.PlayerHasItemInfo.Double = true;
        }
        else if (app.RunningQuestNo == 4)
        {
            app.PlayerInfo.Item.Target++;
            app.GameInfo.PlayerHasItemInfo.Target = true;
        }
        else if (app.RunningQuestNo == 5)
        {
            app.PlayerInfo.Item.Shuffle++;
            app.GameInfo.PlayerHasItemInfo.Shuffle = true;
        }
        else if (app.RunningQuestNo == 6)
        {
            app.PlayerInfo.Item.Change++;
            app.GameInfo.PlayerHasItemInfo.Change = true;
        }
    }

    /// <summary>
    /// Marks count distinct random attack items as held by the opponent. Index 0 is HighAndLow, 1
    /// Slash, 2 Target and 3 Double. Flags are only ever set to true, never cleared.
    /// </summary>
    private void SetOfflineOffenceItem(int count)
    {
        if (count == 0)
        {
            return;
        }

        INumer0nApp app = Numer0nSystem.Numer0nApp;

        System.Random rand = new System.Random();
        bool[] arrayItemAvailable = new bool[4];

        // rand.Next(0, 400) % 4 spreads evenly over 0 to 3, since 400 is a multiple of 4.
        arrayItemAvailable[rand.Next(0, 400) % 4] = true;

        for (int i = 1; i < count; i++)
        {
            int item = rand.Next(0, 400) % 4;

            if (!arrayItemAvailable[item])
            {
                arrayItemAvailable[item] = true;
            }
            else
            {
                // A repeated index decrements i, so the loop runs again until another unmarked
                // index is drawn.
                i--;   
            }
        }

        if (arrayItemAvailable[0])
        {
            app.GameInfo.OpponentHasItemInfo.HighAndLow = true;
        }

        if (arrayItemAvailable[1])
        {
            app.GameInfo.OpponentHasItemInfo.Slash = true;
        }

        if (arrayItemAvailable[2])
        {
            app.GameInfo.OpponentHasItemInfo.Target = true;
        }

        if (arrayItemAvailable[3])
        {
            app.GameInfo.OpponentHasItemInfo.Double = true;
        }
    }

    /// <summary>
    /// Same draw as SetOfflineOffenceItem over two defence items: index 0 is Change and 1 is
    /// Shuffle.
    /// </summary>
    private void SetOfflineDefenceItem(int count)
    {
        if (count == 0)
        {
            return;
        }

        INumer0nApp app = Numer0nSystem.Numer0nApp;

        System.Random rand = new System.Random();
        bool[] arrayItemAvailable = new bool[2];

        arrayItemAvailable[rand.Next(0, 400) % 2] = true;

        for (int i = 1; i < count; i++)
        {
            int item = rand.Next(0, 400) % 2;

            if (!arrayItemAvailable[item])
            {
                arrayItemAvailable[item] = true;
            }
            else
            {
                i--;
            }
        }

        if (arrayItemAvailable[0])
        {
            app.GameInfo.OpponentHasItemInfo.Change = true;
        }

        if (arrayItemAvailable[1])
        {
            app.GameInfo.OpponentHasItemInfo.Shuffle = true;
        }
    }

    /// <summary>
    /// For offline or CPU games, copies the opponent's six item flags from the CPU type of the
    /// current difficulty level. Level 1 maps to list index 0.
    /// </summary>
    private void SetOfflineCPUHasItemInfo()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

        if (app.Numer0nModeOffline || app.IsCPU)
        {
            CPUType curCPUType = app.CPUTypeList[app.CPUDifficultyLevel - 1];

            Debug.Log("app.CPUDifficultyLevel = " + app.CPUDifficultyLevel);

            Debug.Log("curCPUType.Type = " + curCPUType.Type);
 	        Debug.Log("curCPUType.Offence = " + curCPUType.Offence);
 	        Debug.Log("curCPUType.Defence = " + curCPUType.Defence);

            app.GameInfo.OpponentHasItemInfo.HighAndLow = curCPUType.HighLow;
            app.GameInfo.OpponentHasItemInfo.Slash = curCPUType.Slash;
            app.GameInfo.OpponentHasItemInfo.Target = curCPUType.Target;
            app.GameInfo.OpponentHasItemInfo.Double = curCPUType.Double;

            app.GameInfo.OpponentHasItemInfo.Shuffle = curCPUType.Shuffle;
            app.GameInfo.OpponentHasItemInfo.Change = curCPUType.Change;
        }
    }

	/// <summary>
	/// Once the item popup has closed, this applies the selection and any quest item and moves on
	/// to number setting. If the popup is still open when the timer ends, items are picked at
	/// random instead.
	/// </summary>
	private void OnSelectUseItem()
    {
		if (!comSelectUseItem.IsEnable)
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;

            SetOfflineCPUHasItemInfo();

            // A null result leaves the player's item flags as they were.
            if (comSelectUseItem.ResultSelectUseItem != null)
            {
                PlayerHasItemInfo tmpItemInfo = comSelectUseItem.ResultSelectUseItem;

                app.GameInfo.PlayerHasItemInfo.Shuffle = tmpItemInfo.Shuffle;
                app.GameInfo.PlayerHasItemInfo.Target = tmpItemInfo.Target;
                app.GameInfo.PlayerHasItemInfo.Change = tmpItemInfo.Change;
                app.GameInfo.PlayerHasItemInfo.Double = tmpItemInfo.Double;
                app.GameInfo.PlayerHasItemInfo.HighAndLow = tmpItemInfo.HighAndLow;
                app.GameInfo.PlayerHasItemInfo.Time = tmpItemInfo.Time;
                app.GameInfo.PlayerHasItemInfo.Slash = tmpItemInfo.Slash;
            }

            // Applied after the popup result, so the quest item is always added on top of the
            // selection.
            if (app.Numer0nQuestMode)
            {
                SetQuestModeOffenceItem();
            }
            

			ChangeStatus(BattleStatus.SetNumber, null, null);
		}
        else if (comTimeBar.Timeout)
        {
            // While a purchase is in progress the timeout is ignored and the popup stays open.
            SetOfflineCPUHasItemInfo();

            if (!comSelectUseItem.IsBuying)
            {
                comSelectUseItem.Close();
                PlayerInfo pinfo = Numer0nSystem.Numer0nApp.PlayerInfo;
                PlayerHasItemInfo itemInfo = Numer0nSystem.Numer0nApp.GameInfo.PlayerHasItemInfo;
                List<string> avaiableItems = new List<string>();
                System.Random rand = new System.Random();

                if (pinfo.Item.Shuffle > 0)
                {
                    avaiableItems.Add("00150");
                }

                if (pinfo.Item.Target > 0)
                {
                    avaiableItems.Add("00130");
                }

                if (pinfo.Item.Change > 0)
                {
                    avaiableItems.Add("00160");
                }

                if (pinfo.Item.Double > 0)
                {
                    avaiableItems.Add("00120");
                }

                if (pinfo.Item.HighAndLow > 0)
                {
                    avaiableItems.Add("00110");
                }

                if (pinfo.Item.Slash > 0)
                {
                    avaiableItems.Add("00170");
                }

                // Picks up to three different owned item types without repetition. For example,
                // owning only Shuffle and Slash gives both, and the loop stops when the list is
                // empty.
                for (int i = 0; (i < 3 && avaiableItems.Count > 0); i++)
                {
                    int ranNum = rand.Next(avaiableItems.Count);
                    string randomItem = avaiableItems[ranNum];
                    avaiableItems.RemoveAt(ranNum);

                    if (string.Equals(randomItem, "00150"))
                    {
                        itemInfo.Shuffle = true;
                    }

                    if (string.Equals(randomItem, "00130"))
                    {
                        itemInfo.Target = true;
                    }

                    if (string.Equals(randomItem, "00160"))
                    {
                        itemInfo.Change = true;
                    }

                    if (string.Equals(randomItem, "00120"))
                    {
                        itemInfo.Double = true;
                    }

                    if (string.Equals(randomItem, "00110"))
                    {
                        itemInfo.HighAndLow = true;
                    }

                    if (string.Equals(randomItem, "00170"))
                    {
                        itemInfo.Slash = true;
                    }
                }

                ChangeStatus(BattleStatus.SetNumber, null, null);
            }
        }
	}

	/// <summary>
	/// Shows the number input at a fixed offset from the bottom, sized to the digit count. IsLock
	/// is set here, and BeginOffence clears it again.
	/// </summary>
	private void BeginSetNumber()
    {
		comNumber.Initialize(0, CommonFunc.ClientHeight-510, intBattleLevel);
		comNumber.Visible = true;
		comNumber.IsLock = true;
		comNumber.VisibleHideButton = false;
	}

	/// <summary>
	/// Each pass draws the digits entered so far. The confirm button appears only once all digits
	/// are entered, and on timeout a random number is used instead.
	/// </summary>
	private void OnSetNumber()
    {
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		string number = comNumber.Number;
		DrawSelectNumber(number, true);

		string strSetNumber = string.Empty;
		if (number.Length == intBattleLevel)
        {
			Rect rcWindow = LangManager.GetCenter(LangMsg.I056);
			if (LangManager.DrawButton(LangMsg.I056, (int)rcWindow.x, 325))
            {
				strSetNumber = number;
			}
		}

		if (comTimeBar.Timeout)
        {
			string timeoutNumber = string.Empty;
			while (timeoutNumber.Length < intBattleLevel)
            {
				// The int overload of Random.Range excludes its maximum, so the digits drawn range
				// from 0 to 8. A digit already in the string is skipped, which keeps every digit
				// distinct.
				int rand = UnityEngine.Random.Range(0, 9);
				if (timeoutNumber.IndexOf(rand.ToString()) < 0)
                {
					timeoutNumber += rand.ToString();
				}
			}
			strSetNumber = timeoutNumber;
		}

		// Whether confirmed by button or filled on timeout, the number goes to the card effect and
		// the server along with the held-item array, and the status moves to waiting for the
		// opponent.
		if(!string.IsNullOrEmpty(strSetNumber))
        {
			Effect.Card.SetMyNumbers(strSetNumber);
			ChangeStatus(BattleStatus.EnterNumber, null, null);
			comNumber.Visible = false;
			comNumber.VisibleHideButton = true;
            app.GameSetNumber(strSetNumber, app.GameInfo.PlayerHasItemInfo.GetHaveItemArray());

            // The offline practice entry is created here with the placeholder result, which Result
            // later overwrites.
            if (Numer0nSystem.Numer0nApp.Numer0nModeOffline)
            {
                CreatePracticeResultPrefs(Numer0nSystem.Numer0nApp.PlayerInfo);
            }
		}
	}

	/// <summary>
	/// Shows the popup that waits for the opponent to set their number.
	/// </summary>
	private void BeginEnterNumber()
    {
		turn = Turn.None;
		comPopup.ShowAfterSetNumber();
	}

	private void OnEnterNumber()
    {
	}

	/// <summary>
	/// Shown when the server reports a disconnect right after the game started. It clears the
	/// input, popup and timer so only the return-to-Login dialog remains.
	/// </summary>
	private void BeginSetNumberBeforeDisconnect()
    {
		comNumber.Visible = false;
		comPopup.Close();
		comTimeBar.Reset();
	}

	private void OnSetNumberBeforeDisconnect()
    {
		Rect rcWindow = LangManager.GetCenter(LangMsg.I001);
		LangManager.DrawLabel(LangMsg.I001, (int)rcWindow.x, (int)rcWindow.y);

		int x = CommonFunc.ClientWidth / 2;
		int intTop = (int)rcWindow.y + 80;
		LangManager.Draw(LangMsg.I016, x, intTop);

		x = CommonFunc.ClientWidth / 2 - 200;
		intTop = (int)rcWindow.y + 200;
		LangManager.Draw(LangMsg.I017, x, intTop);

		Rect rcBtn = LangManager.GetCenter(LangMsg.I006);
		rcBtn.y = (int)rcWindow.yMax - 100 - rcBtn.height;
		if (LangManager.DrawButton(LangMsg.I006, (int)rcBtn.x, (int)rcBtn.y)){
			comSceneChanger.Change("Login");
		}
	}

	/// <summary>
	/// Sub-steps of the defence-wait phase, advanced by OnDefenceItemUseWait on each pass.
	/// </summary>
	enum DefenceItemUseWaitStatus
    {
		Openning,		// オープニング中
		OpponentCall,	// 相手が叫ぶ
		PlayerTurnNotify,	// プレイヤーターン告知
		Wait
	};
	DefenceItemUseWaitStatus DefUseWaitStatus;
	/// <summary>
	/// True when the opponent's call was empty, so the turn notice is shown in its timeout form.
	/// </summary>
	bool bolOpponentTimeout;
	/// <summary>
	/// When false, OnOffence stops drawing the entered digits because the eat/bite popup is
	/// showing.
	/// </summary>
	bool bolShowEatBite;
	/// <summary>
	/// Set when the player's own call timed out; passed to the opponent-turn notice in the
	/// defence-item phase.
	/// </summary>
	bool bolPlayerCallTimeout;
	/// <summary>
	/// Starts the phase in which the player waits to take the turn after the opponent's call. The
	/// first parameter's characters go to the enemy card effect; the second parameter selects the
	/// opening sequence, an opponent timeout or an eat/bite popup for the opponent's call.
	/// </summary>
	private void BeginDefenceItemUseWait(string strParam1, string strParam2)
    {
		// Server states are held back until this phase reaches its Wait step.
		ReceiveMessage = false;
		INumer0nApp app = Numer0nSystem.Numer0nApp;

		// The number is split into one string per character for SetEnemyNumbers. For example,
		// "382" becomes "3", "8", "2".
		strParam1 = strParam1.Trim();
		string[] tmp = new string[strParam1.Length];
		for (int i = 0; i < strParam1.Length; i++)
        {
			tmp[i] = strParam1[i].ToString();
		}
		Effect.Card.SetEnemyNumbers(tmp);

		comNumber.Number = string.Empty;
		comNumber.IsLock = true;
		comNumber.VisibleTimer = true;
		comNumber.LockTimerSetting = this.intDefenceItemUseTime;

		strParam2 = strParam2.Trim();
		// The literal "*****" marks the first turn: the popup and timer are cleared, the opening
		// lighting effect starts and the bets are deducted locally.
		if (string.Equals(strParam2, "*****"))
        {
			comPopup.Close();
			comTimeBar.Visible = false;
			comTimeBar.Reset();
			Effect.BattleStart.LightingAndCamerawork.StartEffect();
			DefUseWaitStatus = DefenceItemUseWaitStatus.Openning;
			app.PlayerInfo.Ticket -= battleInfo.BetTicket;
			app.PlayerInfo.Chip -= battleInfo.BetChip;
			app.PlayerInfo.Gold -= battleInfo.BetGold;
		}
        else if (string.IsNullOrEmpty(strParam2))
        {
			// An empty call means the opponent did not call in time, so the turn notice is shown
			// in its timeout form.
			comTimeBar.Reset();
			DefUseWaitStatus = DefenceItemUseWaitStatus.OpponentCall;
			bolOpponentTimeout = true;
		}
        else
        {
			// Otherwise the opponent's call is scored against the player's number in the eat/bite
			// popup, and the answer sound plays.
			comTimeBar.Reset();
			comPopup.ShowEatBite(app.GameInfo.PlayerNumber, strParam2.Trim(), intShowEatBiteTime);
			gAudioSE.audio.clip = se_Answer;
			gAudioSE.audio.Play();
			DefUseWaitStatus = DefenceItemUseWaitStatus.OpponentCall;
			bolOpponentTimeout = false;
		}
	}

	/// <summary>
	/// Steps through the defence-wait sub-states. Each step waits for the running effect or popup
	/// to finish before showing the next notice, then the input with its timer.
	/// </summary>
	private void OnDefenceItemUseWait()
    {
		switch (DefUseWaitStatus)
        {
			case DefenceItemUseWaitStatus.Openning:
				// Only when the opening effect has finished do the item and stamp buttons, the
				// time bar and the log appear.
				if (!Effect.BattleStart.LightingAndCamerawork.isRunning)
                {
                    bolShowItemStampButton = true;
					comPopup.ShowPlayerTurnNotify(intTurnNotifyTime, false);
					DefUseWaitStatus = DefenceItemUseWaitStatus.PlayerTurnNotify;
					turn = Turn.Player;
					comTimeBar.Visible = true;
					comLog.Visible = true;
				}
                else
                {
					return;
				}
				break;

			case DefenceItemUseWaitStatus.OpponentCall:
				if (!comPopup.IsShow)
                {
					comPopup.ShowPlayerTurnNotify(intTurnNotifyTime, bolOpponentTimeout);
					turn = Turn.Player;
					DefUseWaitStatus = DefenceItemUseWaitStatus.PlayerTurnNotify;
				}
				break;

			case DefenceItemUseWaitStatus.PlayerTurnNotify:
				if (!comPopup.IsShow)
                {
					comNumber.Visible = true;
					comNumber.TimerStart();
					comTimeBar.FullFix();
					DefUseWaitStatus = DefenceItemUseWaitStatus.Wait;

                    INumer0nApp app = Numer0nSystem.Numer0nApp;
                    // Online, or when a defence-item reply ID is recorded, the gate reopens at
                    // once and the recorded IDs are cleared. In a CPU game without one,
                    // CpuDeffenceCoroutine reopens it once the input's own timer runs out.
                    if (!bolCPU || !string.IsNullOrEmpty(app.LastSentDefenceItemUseReID))
                    {
                        ReceiveMessage = true;

                        app.LastSentDefenceItemUseReID = string.Empty;
                        app.LastSentDefenceItemUseReClass = string.Empty;
                    }
                    else
                    {
                        StartCoroutine(CpuDeffenceCoroutine());
                    }
				}
				break;

			case DefenceItemUseWaitStatus.Wait:
				{
					// The input stays locked here, so this only redraws its current content.
					string number = comNumber.Number;
					DrawSelectNumber(number, false);
				}
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// Polls every frame until the number input's timer has expired, then reopens the gate so the
    /// next server state can be applied.
    /// </summary>
    private IEnumerator<WaitForSeconds> CpuDeffenceCoroutine()
    {
        while (!comNumber.Timeout)
        {
            yield return new WaitForSeconds(0f);
        }

        ReceiveMessage = true;        
    }

	/// <summary>
	/// Starts the player's attack turn: unlocks the input, clears any item choice, allows items and
	/// starts the offence timer and coroutine.
	/// </summary>
	private void BeginOffence()
    {
		turn = Turn.Player;
		comNumber.Visible = true;
		comNumber.IsLock = false;
		comNumber.VisibleTimer = false;
		comNumber.Enter = false;
		comLog.Visible = true;
		comItem.Reset();
		bolShowEatBite = true;
		bolPlayerCallTimeout = false;
		bolPlayerCall = false;
		bolEnableUseItem = true;
		comTimeBar.StartTimer(intOffenceTime);
		StartCoroutine(OffenceCoroutine());
	}

	/// <summary>
	/// Drives one attack call. It waits for the player to confirm, pick an item or time out, sends
	/// the call for the current phase, shows the eat/bite result and then picks the next status.
	/// </summary>
	private IEnumerator<WaitForSeconds> OffenceCoroutine(){
		ReceiveMessage = false;
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// The status at start. If a newer status replaces it while this waits, the coroutine stops
		// without acting.
		BattleStatus bs = btlSt;

		while (!comNumber.Enter && !comTimeBar.Timeout)
        {
			if (bs != btlSt){
				comItem.Reset();
                stampItem.Reset();
				yield break;
			}

			// Choosing an item moves to that item's status, takes one unit from the inventory and
			// ends this coroutine. The item's own coroutine then takes over.
			if (comItem.UseItem == BattleUseItem.HighLow){
				ChangeStatus(BattleStatus.PlayerHighLowUse, null, null);
                app.PlayerInfo.Item.HighAndLow--;

				comItem.Reset();
				stampItem.Reset();

				yield break;
			}

			if (comItem.UseItem == BattleUseItem.Target){
				ChangeStatus(BattleStatus.PlayerTargetUse, null, null);
                app.PlayerInfo.Item.Target--;

                comItem.Reset();
				stampItem.Reset();

                yield break;
			}

			if (comItem.UseItem == BattleUseItem.Time){
				ChangeStatus(BattleStatus.PlayerTimeUse, null, null);
                app.PlayerInfo.Item.Time--;

                comItem.Reset();
				stampItem.Reset();

				yield break;
			}

			if (comItem.UseItem == BattleUseItem.Double){
				ChangeStatus(BattleStatus.PlayerDoubleUse, null, null);
                app.PlayerInfo.Item.Double--;

                comItem.Reset();
				stampItem.Reset();

				yield break;
			}

			if (comItem.UseItem == BattleUseItem.Slash){
				ChangeStatus(BattleStatus.PlayerSlashUse, null, null);
                app.PlayerInfo.Item.Slash--;

                comItem.Reset();
				stampItem.Reset();

				yield break;
			}

			yield return new WaitForSeconds(0f);
		}

		bool bol3Eat = false;

		if (comNumber.Enter){
			comTimeBar.Reset();
			comNumber.Visible = false;
			bolEnableUseItem = false;
			bolPlayerCall = true;

			// An exact match with the opponent's number wins at once through GameWin, and no call
			// is sent. Otherwise the call goes to the method for the current phase.
			if (string.Equals(app.GameInfo.OpponentNumber, comNumber.Number))
            {
				bol3Eat = true;
			}

			if (!bol3Eat){
				switch (btlSt){
				case BattleStatus.PlayerDoubleCall1:
					app.GameDoubleCallNumber1Sel(comNumber.Number);
					break;
				
                case BattleStatus.PlayerDoubleCall2:
					app.GameDoubleCallNumber2Sel(comNumber.Number);
					break;
				
                default:
					app.GameCallNumber(comNumber.Number);
					break;
				}
			}
            else
            {
				bolResultAnimRunning = true;
                stampItem.Reset();
				app.GameWin();
			}

			bolShowEatBite = false;
			// The eat/bite popup always shows, even on a win. The coroutine waits until it closes.
			comPopup.ShowEatBite(app.GameInfo.OpponentNumber, comNumber.Number, intShowEatBiteTime);
			gAudioSE.audio.clip = se_Answer;
			gAudioSE.audio.Play();
			while (comPopup.IsShow)
            {
				yield return new WaitForSeconds(0f);
			}
		}
        else if (comTimeBar.Timeout)
        {
			// On timeout an empty call is sent. In the first double call the timeout popup is also
			// shown and waited out.
			comTimeBar.Reset();
			comNumber.Visible = false;
			bolPlayerCallTimeout = true;
			bolEnableUseItem = false;
			bolPlayerCall = true;

			switch (btlSt)
            {
				case BattleStatus.PlayerDoubleCall1:
					app.GameDoubleCallNumber1Sel(string.Empty);
					bolShowEatBite = false;
					comPopup.ShowTimeout(intTurnNotifyTime);
					while (comPopup.IsShow)
                    {
						yield return new WaitForSeconds(0f);
					}
					break;
			
                case BattleStatus.PlayerDoubleCall2:
					app.GameDoubleCallNumber2Sel(string.Empty);
					break;
				
                default:
					app.GameCallNumber(string.Empty);
					break;
			}							 
		}

		// A server state applied during the waits above may already have changed the status. In
		// that case the transition below is skipped.
		if (bs != btlSt)
        {
			yield break;
		}

		// After a normal call, the first double call leads to the second, the second double call
		// leads to the defence-item phase, and any other phase goes to Wait for the server.
		if (!bol3Eat){
			switch (bs){
			case BattleStatus.PlayerDoubleCall1:
				ChangeStatus(BattleStatus.PlayerDoubleCall2, null, null);
				break;
			
            case BattleStatus.PlayerDoubleCall2:
				// Passing "0" as the second parameter makes BeginDefenceItemUse take its
				// player-call branch instead of the opening branch.
				ChangeStatus(BattleStatus.DefenceItemUse, app.GameInfo.OpponentNumber, "0");
				break;
			
            default:
				ChangeStatus(BattleStatus.Wait, null, null);
				break;
			}
		}
		// Reopens the gate so the server's reply to the call can be applied.
		comItem.Reset();
		ReceiveMessage = true;
	}

	/// <summary>
	/// Hides the digit display while the eat/bite popup is showing; otherwise it redraws the
	/// entered digits.
	/// </summary>
	private void OnOffence()
    {
		if (!bolShowEatBite)
        {
			return;
		}
		string number = comNumber.Number;
		DrawSelectNumber(number, false);
	}

	/// <summary>
	/// Opponent's attack turn: hides the input, shows the log, runs the offence timer for their
	/// call and accepts server states.
	/// </summary>
	private void BeginDefence()
    {
		turn = Turn.Opponent;
		comNumber.Visible = false;
		comLog.Visible = true;
		comTimeBar.StartTimer(intOffenceTime);
		ReceiveMessage = true;
	}

	private void OnDefence()
    {
	}

	private void BeginWait()
    {
	}

	private void OnWait()
    {
	}

	/// <summary>
	/// Sub-steps of the phase in which the player may use a defence item after their call.
	/// </summary>
	enum DefenceItemUseStatus
    {
		Openning,		// オープニング中
		PlayerCall,		// プレイヤーが叫ぶ
		OpponentTurnNotify,	// 相手ターン告知
		DefenceItemUse,	// ディフェンスアイテム使用
	};
	DefenceItemUseStatus DefItemUse;
	/// <summary>
	/// Starts the defence-item phase. The first parameter's characters go to the enemy card effect;
	/// a second parameter of "1" triggers the opening effect and bet deduction, and any other value
	/// starts from the player-call notice.
	/// </summary>
	private void BeginDefenceItemUse(string strParam1, string strParam2)
    {
		ReceiveMessage = false;
		comItem.Reset();

		// 相手の叫んだ数
		string[] tmp = new string[strParam1.Length];
		for (int i = 0; i < strParam1.Length; i++)
        {
			tmp[i] = strParam1[i].ToString();
		}
		Effect.Card.SetEnemyNumbers(tmp);

		if (string.Equals(strParam2, "1"))
        {
			comPopup.Close();
			comTimeBar.Visible = false;
			comTimeBar.Reset();
			Effect.BattleStart.LightingAndCamerawork.StartEffect();
			DefItemUse = DefenceItemUseStatus.Openning;
			INumer0nApp app = Numer0nSystem.Numer0nApp;
			app.PlayerInfo.Ticket -= battleInfo.BetTicket;
			app.PlayerInfo.Chip -= battleInfo.BetChip;
			app.PlayerInfo.Gold -= battleInfo.BetGold;
		}
        else {
			DefItemUse = DefenceItemUseStatus.PlayerCall;
		}
	}

	/// <summary>
	/// Steps through the defence-item phase: waits for the effect or popup, shows the opponent-turn
	/// notice, then starts the item timer and waits for Shuffle, Change or a timeout.
	/// </summary>
	private void OnDefenceItemUse()
    {
		INumer0nApp app = Numer0nSystem.Numer0nApp;

		switch (DefItemUse)
        {
			case DefenceItemUseStatus.Openning:
				if (!Effect.BattleStart.LightingAndCamerawork.isRunning)
                {
                    bolShowItemStampButton = true;
					comPopup.ShowOpponentTurnNotify(intTurnNotifyTime, false);
					DefItemUse = DefenceItemUseStatus.OpponentTurnNotify;
					turn = Turn.Opponent;
					comTimeBar.Visible = true;
					comLog.Visible = true;
				}
                else
                {
					return;
				}
				break;

			case DefenceItemUseStatus.PlayerCall:
				if (!comPopup.IsShow)
                {
					turn = Turn.Opponent;
					comPopup.ShowOpponentTurnNotify(intTurnNotifyTime, bolPlayerCallTimeout);
					DefItemUse = DefenceItemUseStatus.OpponentTurnNotify;
				}
				break;

			case DefenceItemUseStatus.OpponentTurnNotify:
				if (!comPopup.IsShow)
                {
					comTimeBar.StartTimer(intDefenceItemUseTime);//タイマースタート
					bolEnableUseItem = true;
					DefItemUse = DefenceItemUseStatus.DefenceItemUse;
					// The item picker opens automatically only when Change or Shuffle is held.
					// Otherwise the timer simply runs out.
					if (IsDefenseItemAvailable())
                    {
                        comItem.Show(BattleTiming.Defence);   
                        stampItem.Reset();
                    }
				}
				break;

			// A chosen Shuffle or Change takes one unit and moves to its status. On timeout the
			// server is told that no defence item is used and the defence turn begins.
			case DefenceItemUseStatus.DefenceItemUse:
				if (comItem.UseItem == BattleUseItem.Shuffle)
                {
					ChangeStatus(BattleScript.BattleStatus.PlayerShuffleUse, null, null);
					app.PlayerInfo.Item.Shuffle--;
					comItem.Reset();
					bolEnableUseItem = false;
				}
                else if (comItem.UseItem == BattleUseItem.Change)
                {
					ChangeStatus(BattleScript.BattleStatus.PlayerChangeUse, null, null);
                    app.PlayerInfo.Item.Change--;
                    comItem.Reset();
					bolEnableUseItem = false;
				}
                else if (comTimeBar.Timeout)
                {
					app.GameNotUseDefenceItem();
					ChangeStatus(BattleStatus.Defence, null, null);
					comItem.Reset();
					bolEnableUseItem = false;
				}
				break;
		}
	}

	/// <summary>
	/// Starts the player's Shuffle: hides the battle widgets and runs PlayerShuffleUse, whose
	/// completion flag OnPlayerShuffle polls.
	/// </summary>
	private void BeginPlayerShuffle()
    {
		turn = Turn.Opponent;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Visible = false;
		comTimeBar.Reset();
		bolShuffleComplate = false;
		StartCoroutine(PlayerShuffleUse());
	}

	bool bolShuffleComplate;

	/// <summary>
	/// Tells the server Shuffle is used, plays the logo and card effects, and ends the shuffle
	/// early if the item timer runs out. It then sends the new order taken from the effect and
	/// plays the final reveal.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerShuffleUse()
    {
        ReceiveMessage = false;

		INumer0nApp app = Numer0nSystem.Numer0nApp;

		app.GameUseShuffle();

		Effect.Shuffle.Common.DispLogo.StartEffect();
		while (Effect.Shuffle.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Shuffle.Defence.PresentShuffleCards.StartEffect();
		while (Effect.Shuffle.Defence.PresentShuffleCards.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Shuffle.Defence.ShuffleCards.StartEffect();
		comTimeBar.StartTimer(intItemThinkTime);

		while (Effect.Shuffle.Defence.ShuffleCards.isRunning)
        {
			if (comTimeBar.Timeout)
            {
				Effect.Shuffle.Defence.ShuffleCards.EndEffect();
			}

			yield return new WaitForSeconds(0f);
		}
		comTimeBar.Reset();

		// The new number comes from the effect result, so a forced end on timeout still yields a
		// number.
		string strNewNumber = Effect.Shuffle.Result.GetNewNumbers();

		app.GameSetShuffleNumber(strNewNumber);
		Effect.Shuffle.Defence.DispShuffleCards.StartEffect();

		while (Effect.Shuffle.Defence.DispShuffleCards.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolShuffleComplate = true;
	}

	/// <summary>
	/// After the shuffle, the player defends against the opponent's next call.
	/// </summary>
	private void OnPlayerShuffle()
    {
        if (bolShuffleComplate)
        {
			ChangeStatus(BattleStatus.Defence, null, null);
		}
	}

	/// <summary>
	/// Starts the player's Change and runs PlayerChangeUse; OnPlayerChange moves to Defence when it
	/// completes.
	/// </summary>
	private void BeginPlayerChange()
    {
		turn = Turn.Opponent;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolPlayerChangeComplate = false;
		StartCoroutine(PlayerChangeUse());
	}

	bool bolPlayerChangeComplate;

	/// <summary>
	/// Tells the server Change is used, plays the effects and lets the player pick a card until the
	/// item timer ends. It then sends the chosen digit and value and plays the reveal.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerChangeUse()
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameUseChange();

		Effect.Change.Common.DispLogo.StartEffect();
		while (Effect.Change.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Change.Defence.PresentChangeCards.StartEffect();
		while (Effect.Change.Defence.PresentChangeCards.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Change.Defence.SelectChangeCard.StartEffect();
		comTimeBar.StartTimer(intItemThinkTime);
		comLog.Visible = true;

		while (Effect.Change.Defence.SelectChangeCard.isRunning)
        {
			if (comTimeBar.Timeout)
            {
				Effect.Change.Defence.SelectChangeCard.EndEffect();
			}

			yield return new WaitForSeconds(0f);
		}
		comTimeBar.Reset();
		comTimeBar.Visible = false;

		string strChangeDigit = Effect.Change.Result.GetChangeDigit();
		string strNewNumber = Effect.Change.Result.GetNewNumber();

		// The effect reports "-1" when no new value was chosen, and that is sent as an empty
		// string.
		if (string.Equals(strNewNumber, "-1"))
        {
			strNewNumber = string.Empty;
		}

		app.GameSetChangeNumber(strChangeDigit, strNewNumber);
		Effect.Change.Defence.DispChangeCard.StartEffect();

		while (Effect.Change.Defence.DispChangeCard.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolPlayerChangeComplate = true;
	}

	private void OnPlayerChange()
    {
		if (bolPlayerChangeComplate)
        {
			ChangeStatus(BattleStatus.Defence, null, null);
		}
	}

	/// <summary>
	/// Starts the player's HighAndLow; OnPlayerHighLow returns to offence without items once it
	/// completes.
	/// </summary>
	private void BeginPlayerHighLow()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolPlayerHighLowComplate = false;
		StartCoroutine(PlayerHighLowUse());
	}

	bool bolPlayerHighLowComplate;

	/// <summary>
	/// Tells the server HighAndLow is used and plays the logo and the high/low display. There is no
	/// player input.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerHighLowUse()
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameUseHighAndLow();

		Effect.HighAndLow.Common.DispLogo.StartEffect();
		while (Effect.HighAndLow.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.HighAndLow.Attack.DispHighOrLow.StartEffect();
		while (Effect.HighAndLow.Attack.DispHighOrLow.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolPlayerHighLowComplate = true;
	}

	/// <summary>
	/// OffenceWithoutItem runs BeginOffence again, so the player makes the call after seeing the
	/// item result.
	/// </summary>
	private void OnPlayerHighLow()
    {
		if (bolPlayerHighLowComplate)
        {
			ChangeStatus(BattleStatus.OffenceWithoutItem, null, null);
		}
	}

	/// <summary>
	/// Starts the player's Slash; OnPlayerSlash returns to offence without items once it completes.
	/// </summary>
	private void BeginPlayerSlash()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolPlayerSlashComplate = false;
		StartCoroutine(PlayerSlashUse());
	}

	bool bolPlayerSlashComplate;

	/// <summary>
	/// Tells the server Slash is used and plays the logo and the slash-number display.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerSlashUse()
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameUseSlash();

		Effect.Slash.Common.DispLogo.StartEffect();
		while (Effect.Slash.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Slash.Attack.DispSlashNumber.StartEffect();
		while (Effect.Slash.Attack.DispSlashNumber.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolPlayerSlashComplate = true;
	}

	private void OnPlayerSlash()
    {
		if (bolPlayerSlashComplate)
        {
			ChangeStatus(BattleStatus.OffenceWithoutItem, null, null);
		}
	}

	/// <summary>
	/// Starts the player's Target; OnPlayerTarget returns to offence without items once it
	/// completes.
	/// </summary>
	private void BeginPlayerTarget()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolPlayerTargetComplate = false;
		StartCoroutine(PlayerTargetUse());
	}

	bool bolPlayerTargetComplate;

	/// <summary>
	/// Starts Target on the server, plays the effects, lets the player choose a number until the
	/// item timer ends, then sends the choice and plays the result.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerTargetUse()
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameStartTarget();

		Effect.Target.Common.DispLogo.StartEffect();
		while (Effect.Target.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Target.Attack.PresentTargetNumber.StartEffect();
		while (Effect.Target.Attack.PresentTargetNumber.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Target.Attack.SelectTargetNumber.StartEffect();
		comTimeBar.StartTimer(intItemThinkTime);
		comLog.Visible = true;

		while (Effect.Target.Attack.SelectTargetNumber.isRunning)
        {
			if (comTimeBar.Timeout)
            {
				Effect.Target.Attack.SelectTargetNumber.EndEffect();
			}

			yield return new WaitForSeconds(0f);
		}
		comTimeBar.Reset();

		string strNumber = Effect.Target.Result.GetTargetNumber();

		// The effect's "-1" for no choice is sent as an empty string.
		if (string.Equals(strNumber, "-1"))
        {
			strNumber = string.Empty;
		}

		app.GameUseTarget(strNumber);
		Effect.Target.Attack.DispTargetResult.StartEffect();

		while (Effect.Target.Attack.DispTargetResult.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolPlayerTargetComplate = true;
	}

	private void OnPlayerTarget()
    {
		if (bolPlayerTargetComplate)
        {
			ChangeStatus(BattleStatus.OffenceWithoutItem, null, null);
		}
	}

	/// <summary>
	/// Starts the player's Time item; OnPlayerTime returns to offence without items once the logo
	/// finishes.
	/// </summary>
	private void BeginPlayerTime()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolPlayerTimeComplate = false;
		StartCoroutine(PlayerTimeUse());
	}

	bool bolPlayerTimeComplate;

	/// <summary>
	/// Tells the server the Time item is used and plays only its logo.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerTimeUse()
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameUseTime();

		Effect.Time.Common.DispLogo.StartEffect();
		while (Effect.Time.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolPlayerTimeComplate = true;
	}

	private void OnPlayerTime()
    {
		if (bolPlayerTimeComplate)
        {
			ChangeStatus(BattleStatus.OffenceWithoutItem, null, null);
		}
	}

	/// <summary>
	/// Starts the player's Double. The open digit is reset to null so PlayerDoubleUse waits for a
	/// fresh value from the server.
	/// </summary>
	private void BeginPlayerDouble()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolPlayerDoubleComplete = false;
		strDoubleOpenDigit = null;
		StartCoroutine(PlayerDoubleUse());
	}

	bool bolPlayerDoubleComplete;
	string strDoubleOpenDigit;

	/// <summary>
	/// Tells the server Double is used, plays the logo and presents the cards, then reopens the
	/// gate until the DoubleCard state supplies the digit the opponent opened. It then reveals that
	/// card.
	/// </summary>
	private IEnumerator<WaitForSeconds> PlayerDoubleUse()
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameUseDouble();

		Effect.Double.Common.DispLogo.StartEffect();
		while (Effect.Double.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		comTimeBar.StartTimer(intItemThinkTime);
		Effect.Double.Attack.WaitSelectViewCard.StartEffect();

		while (Effect.Double.Attack.WaitSelectViewCard.isPresenting)
        {
			yield return new WaitForSeconds(0f);
		}

        // The gate must be open here, since the digit only arrives through a server state; it
        // closes again right after.
        ReceiveMessage = true;


        while (strDoubleOpenDigit == null)
        {
            yield return new WaitForSeconds(0f);
        }

        ReceiveMessage = false;

        comTimeBar.Reset();

		Effect.Double.Result.SetShownDigit(strDoubleOpenDigit);
		Effect.Double.Attack.WaitSelectViewCard.EndEffect();

		while (Effect.Double.Attack.WaitSelectViewCard.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.Double.Attack.ShowCard.StartEffect();
		while (Effect.Double.Attack.ShowCard.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolPlayerDoubleComplete = true;
	}

	/// <summary>
	/// After the reveal, the player makes the first of the two double calls, which uses the offence
	/// input and OffenceCoroutine.
	/// </summary>
	private void OnPlayerDouble()
    {
		if (bolPlayerDoubleComplete)
        {
			ChangeStatus(BattleStatus.PlayerDoubleCall1, null, null);
		}
	}

	/// <summary>
	/// Second double call: like BeginOffence, but it also clears the previous digits and leaves the
	/// item flags untouched.
	/// </summary>
	private void BeginPlayerDoubleCall2()
    {
		turn = Turn.Player;
		comNumber.Visible = true;
		comNumber.IsLock = false;
		comNumber.VisibleTimer = false;
		comNumber.Enter = false;
		comNumber.Number = string.Empty;
		bolPlayerCallTimeout = false;
		comLog.Visible = true;
		comItem.Reset();
		bolShowEatBite = true;
		comTimeBar.StartTimer(intOffenceTime);
		StartCoroutine(OffenceCoroutine());
	}

	/// <summary>
	/// Starts the opponent's Shuffle display; OnOpponentShuffle moves to offence once it completes.
	/// </summary>
	private void BeginOpponentShuffle()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolOpponentShuffle = false;
		StartCoroutine(OpponentShuffleUse());
	}

	bool bolOpponentShuffle;
	string strOpponentShuffleNewNumber;

	/// <summary>
	/// Plays the logo, then opens the gate and shows the waiting effect until the
	/// OpponentShuffleNumber state supplies the new order. It then reveals the shuffled cards.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentShuffleUse()
    {
        ReceiveMessage = false;

		Effect.Shuffle.Common.DispLogo.StartEffect();
		while (Effect.Shuffle.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}
        ReceiveMessage = true;
        Effect.Shuffle.Attack.WaitShuffleCards.StartEffect();
        comTimeBar.StartTimer(intItemThinkTime);
		while (strOpponentShuffleNewNumber == null)
        {
			yield return new WaitForSeconds(0f);
		}

        ReceiveMessage = false;
        comTimeBar.Reset();
		Effect.Shuffle.Result.SetNewNumbers(strOpponentShuffleNewNumber);
		// Cleared after use so the next opponent shuffle waits for its own value.
		strOpponentShuffleNewNumber = null;
		Effect.Shuffle.Attack.WaitShuffleCards.EndEffect();

		while (Effect.Shuffle.Attack.WaitShuffleCards.isRunning){
			yield return new WaitForSeconds(0f);
		}

		Effect.Shuffle.Attack.DispShuffleCards.StartEffect();
		while (Effect.Shuffle.Attack.DispShuffleCards.isRunning){
			yield return new WaitForSeconds(0f);
		}

        // The gate is reopened once the reveal is finished.
        bolOpponentShuffle = true;
        ReceiveMessage = true;
	}

	/// <summary>
	/// After the opponent's shuffle it is the player's turn to attack.
	/// </summary>
	private void OnOpponentShuffle()
    {
		if (bolOpponentShuffle)
        {
			ChangeStatus(BattleStatus.Offence, null, null);
		}
	}

	/// <summary>
	/// Starts the opponent's Change display. Both received values are reset so the coroutine waits
	/// for new ones.
	/// </summary>
	private void BeginOpponentChange()
    {
		turn = Turn.Player;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolOpponentChangeComplate = false;
		strOpponentChangeDigit = null;
		strOpponentChangeValue = null;
		StartCoroutine(OpponentChangeUse());
	}

	bool bolOpponentChangeComplate;
	string strOpponentChangeDigit;
	string strOpponentChangeValue;

	/// <summary>
	/// Plays the logo, waits with the gate open for the OpponentChangeSelect state, then feeds the
	/// digit and value to the effect and reveals the changed card.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentChangeUse()
    {
        ReceiveMessage = false;

		Effect.Change.Common.DispLogo.StartEffect();
		while (Effect.Change.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}
        ReceiveMessage = true;
        Effect.Change.Attack.WaitSelectChangeCard.StartEffect();
        comTimeBar.StartTimer(intItemThinkTime);
		while (strOpponentChangeDigit == null)
        {
			yield return new WaitForSeconds(0f);
		}

        ReceiveMessage = false;
        comTimeBar.Reset();

		Effect.Change.Attack.WaitSelectChangeCard.EndEffect();
		while (Effect.Change.Attack.WaitSelectChangeCard.isRunning){
			yield return new WaitForSeconds(0f);
		}

		Effect.Change.Result.SetChangeDigit(strOpponentChangeDigit);

        // An empty value is turned into "-1" for the effect, the reverse of what PlayerChangeUse
        // does.
        string strChangeValue = string.IsNullOrEmpty(strOpponentChangeValue) ? "-1" : strOpponentChangeValue;

        Effect.Change.Result.SetNewNumber(strChangeValue);
		Effect.Change.Attack.DispChangeCard.StartEffect();
		while (Effect.Change.Attack.DispChangeCard.isRunning){
			yield return new WaitForSeconds(0f);
		}

        bolOpponentChangeComplate = true;
        ReceiveMessage = true;
	}

	private void OnOpponentChange()
    {
		if (bolOpponentChangeComplate)
        {
			ChangeStatus(BattleStatus.Offence, null, null);
		}
	}

	/// <summary>
	/// Starts the opponent's HighAndLow display; the player then defends.
	/// </summary>
	private void BeginOpponentHighLow()
    {
		turn = Turn.Opponent;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolOpponentHighLowComplate = false;
		StartCoroutine(OpponentHighLowUse());
	}

	bool bolOpponentHighLowComplate;

	/// <summary>
	/// Plays the logo and the defence-side high/low display, with the gate closed throughout.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentHighLowUse()
    {
        ReceiveMessage = false;

		Effect.HighAndLow.Common.DispLogo.StartEffect();
		while (Effect.HighAndLow.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		Effect.HighAndLow.Defence.DispHighOrLow.StartEffect();
		while (Effect.HighAndLow.Defence.DispHighOrLow.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolOpponentHighLowComplate = true;
	}

	private void OnOpponentHighLow()
    {
		if (bolOpponentHighLowComplate)
        {
			ChangeStatus(BattleStatus.Defence, null, null);
		}
	}

	/// <summary>
	/// Starts the opponent's Slash display; the player then defends.
	/// </summary>
	private void BeginOpponentSlash()
    {
		turn = Turn.Opponent;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolOpponentSlashComplate = false;
		StartCoroutine(OpponentSlashUse());
	}

	bool bolOpponentSlashComplate;

	/// <summary>
	/// Plays the logo and the defence-side slash-number display, with the gate closed throughout.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentSlashUse()
    {
        ReceiveMessage = false;

		Effect.Slash.Common.DispLogo.StartEffect();
		while (Effect.Slash.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}
		Effect.Slash.Defence.DispSlashNumber.StartEffect();
		while (Effect.Slash.Defence.DispSlashNumber.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolOpponentSlashComplate = true;
	}

	private void OnOpponentSlash()
    {
		if (bolOpponentSlashComplate)
        {
			ChangeStatus(BattleStatus.Defence, null, null);
		}
	}

	/// <summary>
	/// Starts the opponent's Target display. The received number is reset so the coroutine waits
	/// for a new one.
	/// </summary>
	private void BeginOpponentTarget()
    {
		turn = Turn.Opponent;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		strOpponentTargetNumber = null;
		bolOpponentTargetComplate = false;
		StartCoroutine(OpponentTargetUse());
	}

	string strOpponentTargetNumber;
	bool bolOpponentTargetComplate;

	/// <summary>
	/// Plays the logo, waits with the gate open for the OpponentTargetSelect state, then sets the
	/// target in the effect and shows the result.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentTargetUse()
    {
        ReceiveMessage = false;

		Effect.Target.Common.DispLogo.StartEffect();
		while (Effect.Target.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        ReceiveMessage = true;
        Effect.Target.Defence.WaitSelectTargetNumber.StartEffect();
        comTimeBar.StartTimer(intItemThinkTime);
		while (strOpponentTargetNumber == null)
        {
			yield return new WaitForSeconds(0f);
		}

        ReceiveMessage = false;

		// An empty value or a single space means no choice and is passed to the effect as "-1".
		if (string.IsNullOrEmpty(strOpponentTargetNumber) || strOpponentTargetNumber==" "){
			strOpponentTargetNumber = "-1";
		}

		Effect.Target.Result.SetTargetNumber(strOpponentTargetNumber);
		Effect.Target.Defence.WaitSelectTargetNumber.EndEffect();
		while (Effect.Target.Defence.WaitSelectTargetNumber.isRunning){
			yield return new WaitForSeconds(0f);
		}
		Effect.Target.Defence.DispTargetResult.StartEffect();
		while (Effect.Target.Defence.DispTargetResult.isRunning){
			yield return new WaitForSeconds(0f);
		}

        bolOpponentTargetComplate = true;
	}

	private void OnOpponentTarget()
    {
		if (bolOpponentTargetComplate)
        {
			ChangeStatus(BattleStatus.Defence, null, null);
		}
	}

	/// <summary>
	/// Starts the opponent's Time display; the player then defends.
	/// </summary>
	private void BeginOpponentTime()
    {
		turn = Turn.Opponent;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolOpponentTimeComplate = false;
		StartCoroutine(OpponentTimeUse());
	}

	bool bolOpponentTimeComplate;

	/// <summary>
	/// Plays only the Time logo. Unlike the other opponent coroutines, it leaves ReceiveMessage
	/// unchanged.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentTimeUse()
    {
		Effect.Time.Common.DispLogo.StartEffect();
		while (Effect.Time.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolOpponentTimeComplate = true;
	}

	private void OnOpponentTime()
    {
		if (bolOpponentTimeComplate)
        {
			ChangeStatus(BattleStatus.Defence, null, null);
		}
	}

	/// <summary>
	/// Starts the opponent's Double; OnOpponentDouble waits for it to finish.
	/// </summary>
	private void BeginOpponentDouble()
    {
		turn = Turn.Opponent;
		comTimeBar.Visible = false;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();
		bolOpponentDoubleComplate = false;
		StartCoroutine(OpponentDoubleUse());
	}

	bool bolOpponentDoubleComplate;

	/// <summary>
	/// Plays the logo and presents the player's cards, lets the player pick which card to show
	/// until the item timer ends, then sends that digit to the server and plays the view effect.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentDoubleUse()
    {
        ReceiveMessage = false;

		Effect.Double.Common.DispLogo.StartEffect();
		while (Effect.Double.Common.DispLogo.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}
		Effect.Double.Defence.PresentViewCards.StartEffect();
		while (Effect.Double.Defence.PresentViewCards.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

		comTimeBar.StartTimer(intItemThinkTime);
		comLog.Visible = true;
		Effect.Double.Defence.SelectViewCard.StartEffect();
		while (Effect.Double.Defence.SelectViewCard.isRunning)
        {
			if (comTimeBar.Timeout)
            {
				Effect.Double.Defence.SelectViewCard.EndEffect();
			}
			yield return new WaitForSeconds(0f);
		}

		comTimeBar.Reset();
		string strDigit = Effect.Double.Result.GetShownDigit();//フロントエンドが開いたところ返す。

		INumer0nApp app = Numer0nSystem.Numer0nApp;

		// The digit read back from the effect is sent even when the timer forced the selection to
		// end.
		app.GameDoubleOpenDigit(strDigit);
		Effect.Double.Defence.ViewCard.StartEffect();

		while (Effect.Double.Defence.ViewCard.isRunning)
        {
			yield return new WaitForSeconds(0f);
		}

        bolOpponentDoubleComplate = true;
	}

	/// <summary>
	/// Runs once after the Double display. It restarts the offence timer for the opponent's call,
	/// clears the flag and opens the gate; the status stays OpponentDouble until the next server
	/// state.
	/// </summary>
	private void OnOpponentDouble()
    {
		if (bolOpponentDoubleComplate)
        {
			comNumber.Visible = false;
			comLog.Visible = true;
			comTimeBar.StartTimer(intOffenceTime);
			bolOpponentDoubleComplate = false;
			ReceiveMessage = true;
		}
	}

	/// <summary>
	/// Shows the result of the opponent's first double call; the second parameter holds the call.
	/// </summary>
	private void BeginOpponentDoubleCall1(string strNumber)
    {
		turn = Turn.Opponent;
		comNumber.Visible = false;
		comLog.Visible = true;
		comTimeBar.Reset();
		bolOpponentDoubleCall1Complate = false;
		StartCoroutine(OpponentDoubleCall1Coroutine(strNumber));
	}

	bool bolOpponentDoubleCall1Complate;

	/// <summary>
	/// A non-empty call is scored against the player's number in the eat/bite popup; an empty call
	/// shows the timeout popup. It waits for the popup to close.
	/// </summary>
	private IEnumerator<WaitForSeconds> OpponentDoubleCall1Coroutine(string strNumber)
    {
        ReceiveMessage = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		if (!string.IsNullOrEmpty(strNumber.Trim()))
        {
			comPopup.ShowEatBite(app.GameInfo.PlayerNumber, strNumber.Trim(), intShowEatBiteTime);
			gAudioSE.audio.clip = se_Answer;
			gAudioSE.audio.Play();
		}
        else
        {
			comPopup.ShowTimeout(intTurnNotifyTime);
		}
		while (comPopup.IsShow){
			yield return new WaitForSeconds(0f);
		}

        bolOpponentDoubleCall1Complate = true;
	}

	/// <summary>
	/// Runs once after the popup. It restarts the offence timer for the opponent's second call and
	/// opens the gate.
	/// </summary>
	private void OnOpponentDoubleCall1()
    {
		if (bolOpponentDoubleCall1Complate)
        {
			comNumber.Visible = false;
			comLog.Visible = true;
			comTimeBar.StartTimer(intOffenceTime);
			bolOpponentDoubleCall1Complate = false;
			ReceiveMessage = true;
		}
	}

	/// <summary>
	/// Switches straight to the defence-wait phase, passing the opponent's number and the second
	/// call, so that phase's eat/bite path handles it.
	/// </summary>
	private void BeginOpponentDoubleCall2(string strNumber)
    {
		turn = Turn.Opponent;
		comNumber.Visible = false;
		comLog.Visible = false;
		comTimeBar.Reset();

        INumer0nApp app = Numer0nSystem.Numer0nApp;
		ChangeStatus(BattleStatus.DefenceItemUseWait, app.GameInfo.OpponentNumber, strNumber);
	}

	private void OnOpponentDoubleCall2()
    {
	}

	private void BeginOpponent3Eat()
    {
	}

	private void OnOpponent3Eat()
    {
	}

	/// <summary>
	/// Enters the result sequence with the result name, starts the offline sync when needed and the
	/// result animation coroutine, and clears any earlier continue status.
	/// </summary>
	private void BeginResult(string strResult)
    {
		comNumber.Visible = false;
		comItem.Reset();
		comTimeBar.Reset();

		if (string.Equals(strResult, "WIN_GIVEUP")){
			comPopup.Close();
		}
		this.strResult = strResult;
		resultProg = ResultProg.Numer0n;
		bolContinueFalse = false;

        if (Numer0nSystem.Numer0nApp.Numer0nModeOffline)
        {
            StartCoroutine(SyncPracticedBattle());
        }

		StartCoroutine(ResultCoroutine());
		strContinueStatus = null;
	}

	string strResult;
	/// <summary>
	/// Steps of the result screen, advanced inside OnResult.
	/// </summary>
	enum ResultProg {
		Numer0n,	// なかなか戦えません演出
		Result,		// 説明ポップアップ
		TitleBounus,// 取得ポップアップ
		Marking,	// お気に入りに追加ポップアップ
		Continue,	//　続けるポップアップ
        DataSync,   //　Offline Data sync popup
		None,
	};
	ResultProg resultProg;

	/// <summary>
	/// Continue state from the server. It is null until one arrives, which makes the continue
	/// screen ask the player.
	/// </summary>
	string strContinueStatus;
	/// <summary>
	/// Once set, continue states from the server are ignored and the continue screen cannot reopen.
	/// </summary>
	bool bolContinueFalse;
    System.DateTime dtmStartTime;	// 開始時間
    int intTimerSetting = 0;						// 制限時間（ＭＳ）

	/// <summary>
	/// Waits for the last popup, plays the end logo that fits the result, picks the win or lose
	/// sound and then lets OnResult draw the result window.
	/// </summary>
	private IEnumerator<WaitForSeconds> ResultCoroutine()
    {
		while (comPopup.IsShow)
        {
			yield return new WaitForSeconds(0f);
		}

		// A normal win or loss plays the Numer0n end logo.
		if (string.Equals(strResult, "WIN") || string.Equals(strResult, "LOSE")){
			Effect.BattleEnd.Numer0n.DispLogo.StartEffect();
			while (Effect.BattleEnd.Numer0n.DispLogo.isRunning){
				yield return new WaitForSeconds(0f);
			}
		}
        else if (string.Equals(strResult, "WIN_GIVEUP"))
        {
			// A win by the opponent's give-up uses the opponent's icon, and the logo is skipped if
			// the icon never loaded.
			if (opponentIcon != null && opponentIcon.IconTexture != null){
				Effect.BattleEnd.GiveUp.DispLogo.StartEffect(opponentIcon.IconTexture, Effect_BattleEnd_GiveUp_DispLogo.WinOrLose.Win);
				while (Effect.BattleEnd.GiveUp.DispLogo.isRunning){
					yield return new WaitForSeconds(0f);
				}
			}
		}
        else if (playerIcon != null && playerIcon.IconTexture != null)
        {
			// Any other result, in practice LOSE_GIVEUP, uses the player's own icon in the lose
			// variant.
			Effect.BattleEnd.GiveUp.DispLogo.StartEffect(playerIcon.IconTexture, Effect_BattleEnd_GiveUp_DispLogo.WinOrLose.Lose);
			while (Effect.BattleEnd.GiveUp.DispLogo.isRunning){
				yield return new WaitForSeconds(0f);
			}
		}

		// Only the clip is chosen here. OnResult plays it once the window has finished sliding in.
		if (strResult == "WIN" || strResult == "WIN_GIVEUP")
        {
			gAudioSE.audio.clip = se_Win;
		}
        else
        {
			gAudioSE.audio.clip = se_Lose;
		}
		resultProg = ResultProg.Result;

		// On iOS with an ad ID configured, the item and stamp bar is hidden and the first ad is
		// shown.
		if (Application.platform == RuntimePlatform.IPhonePlayer && Numer0nSystem.GetiMobileAdID.Count > 0)
        {
            bolShowItemStampButton = false;
            Debug.Log("show ad called with id = " + Numer0nSystem.GetiMobileAdID[0]);
            Numer0nSystem.ShowiMobileAd(Numer0nSystem.GetiMobileAdID[0]);
        }
	}

	/// <summary>
	/// Runs on the timer's thread-pool thread and sends a stamp call with a fixed ID to keep the
	/// connection active.
	/// </summary>
	public void KeepAliveTimeElapsed(System.Object sender, System.Timers.ElapsedEventArgs e)
	{
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        app.GameUseStamp(999);
	}

	/// <summary>
	/// Current x position of the sliding result window. It is reset to the client width each time a
	/// new window should slide in.
	/// </summary>
	int intWindowLeft;

	/// <summary>
	/// Draws the result screens step by step: the summary window, the offline sync wait, the bonus
	/// popup, the bookmark prompt and the continue screen. bolResultAnimRunning stays set, which
	/// keeps stamps and the stamp button hidden.
	/// </summary>
	private void OnResult()
    {
		bolResultAnimRunning = true;
        stampItem.Reset();
		INumer0nApp app = Numer0nSystem.Numer0nApp;

		switch (resultProg){
		case ResultProg.Result:{

			Rect rcWindow = LangManager.GetCenter(LangMsg.I001);
			rcWindow.height = rcWindow.height * 0.9f;
			// The window is scaled to 90% height and placed logPadTopY + 40 above the bottom. For
			// example, with a client height of 1136 and a scaled height of 600, y = 1136 - 1027 +
			// 40 = 149.
			rcWindow.y = CommonFunc.ClientHeight - (rcWindow.height + logPadTopY)+40;
			int w_left = 80;
			int icon_height = 20;

			// Moves 30 units left on each OnGUI call. From a start of 720 toward a target of 100,
			// it passes the target on the 21st call and is clamped there.
			intWindowLeft -= 30;
			int cleft = (int)rcWindow.x;

			// The sound plays once, when the window first reaches its place, and only for WIN or
			// LOSE; give-up results stay silent.
			if (intWindowLeft < cleft)
            {

				if (bolResult_se){
					if (string.Equals(strResult, "WIN") || string.Equals(strResult, "LOSE")){
						if (string.Equals(strResult, "WIN") || string.Equals(strResult, "LOSE")){
							gAudioSE.audio.Play();
						}
						bolResult_se = false;
					}
				}
				intWindowLeft = cleft;
			}

			rcWindow.x = intWindowLeft;
			LangManager.DrawLabel(LangMsg.I001, rcWindow);

			LangManager.Draw(LangMsg.I177, w_left + (int)rcWindow.x, 227 + (int)rcWindow.y - icon_height);

			int opponentNumberTop = (int)rcWindow.y + 225 - icon_height;
			// In English the opponent's number is drawn 23 units lower.
			if (LangManager.GetCurrentLanguage() == NmLang.English)
			{
				opponentNumberTop += 23;
			}
			
			LangManager.DrawText(app.GameInfo.OpponentNumber.ToString(), NmLang.English, 34, new Rect(w_left + 270 + rcWindow.x, opponentNumberTop, 300, 50));

            // Chip lines are drawn only when the battle had a chip bet.
            if (battleInfo.BetChip > 0)
            {
			    LangManager.Draw(LangMsg.I178, w_left + (int)rcWindow.x, (int)rcWindow.y + 297 - icon_height);
            }

			LangManager.Draw(LangMsg.I179, w_left + (int)rcWindow.x, (int)rcWindow.y + 367 - icon_height);
			LangManager.DrawText(app.PlayerInfo.Chip.ToString(), NmLang.English, 34, new Rect(w_left + 270 + rcWindow.x, (int)rcWindow.y + 360 - icon_height, 300, 50));

			switch (strResult){
			case "WIN":
                if (battleInfo.BetChip > 0)
                {
                    LangManager.DrawText("+" + app.GameInfo.ResultInfo.GameResultInfo.GetChip, NmLang.English, 34, new Rect(w_left + 270 + rcWindow.x, (int)rcWindow.y + 290 - icon_height, 300, 50));
                }
				w_left = LangManager.GetLeftCenter(LangMsg.I173, (int)rcWindow.width);
				LangManager.DrawLabel(LangMsg.I173, w_left + (int)rcWindow.x, (int)rcWindow.y + 40);
				break;

			case "WIN_GIVEUP":
                if (battleInfo.BetChip > 0)
                {
				    LangManager.DrawText("+" + app.GameInfo.ResultInfo.GameResultInfo.GetChip, NmLang.English, 34, new Rect(w_left + 270 + rcWindow.x, (int)rcWindow.y + 290 -icon_height, 300, 50));
			    }
                
                w_left = LangManager.GetLeftCenter(LangMsg.I173, (int)rcWindow.width);
				LangManager.DrawLabel(LangMsg.I173, w_left + (int)rcWindow.x, (int)rcWindow.y + 30);
				w_left = LangManager.GetLeftCenter(LangMsg.I175, (int)rcWindow.width);
				LangManager.DrawLabel(LangMsg.I175, w_left + (int)rcWindow.x, (int)rcWindow.y + 160);
				break;

			case "LOSE":
                if (battleInfo.BetChip > 0)
                {
				    LangManager.DrawText("-" + app.GameInfo.ResultInfo.GameResultInfo.LostChip, NmLang.English, 34, new Rect(w_left + 270 + rcWindow.x, (int)rcWindow.y + 290 -icon_height, 300, 50));
			    }
                
                w_left = LangManager.GetLeftCenter(LangMsg.I174, (int)rcWindow.width);

				LangManager.DrawLabel(LangMsg.I174, w_left + (int)rcWindow.x, (int)rcWindow.y + 40);
				break;

			case "LOSE_GIVEUP":
                if (battleInfo.BetChip > 0)
                {
				    LangManager.DrawText("-" + app.GameInfo.ResultInfo.GameResultInfo.LostChip, NmLang.English, 34, new Rect(w_left + 270 + rcWindow.x, (int)rcWindow.y + 290 -icon_height, 300, 50));
			    }
                
                w_left = LangManager.GetLeftCenter(LangMsg.I174, (int)rcWindow.width);
				LangManager.DrawLabel(LangMsg.I174, w_left + (int)rcWindow.x, (int)rcWindow.y + 30);
				w_left = LangManager.GetLeftCenter(LangMsg.I176, (int)rcWindow.width);
				LangManager.DrawLabel(LangMsg.I176, w_left + (int)rcWindow.x, (int)rcWindow.y + 160);
				break;
			}
			w_left = LangManager.GetLeftCenter(LangMsg.I006, (int)rcWindow.width);
			// Offline play first waits for the practice sync; online play goes straight to the
			// bonus popup, flagged as a win for WIN and WIN_GIVEUP.
			if (LangManager.DrawButton(LangMsg.I006, w_left + (int)rcWindow.x, (int)(rcWindow.y + rcWindow.height) - 130)){
                if (app.Numer0nModeOffline)
                {
                    resultProg = ResultProg.DataSync;
                }
                else
                {
                    resultProg = ResultProg.TitleBounus;
                    intWindowLeft = CommonFunc.ClientWidth;
                    
                    switch (strResult)
                    {
                        case "WIN":
                        case "WIN_GIVEUP":
                            comAcquistionPopup.Show(app.GameInfo.ResultInfo, app.PlayerInfo, true);
                            break;
                        default:
                            comAcquistionPopup.Show(app.GameInfo.ResultInfo, app.PlayerInfo, false);
                            break;
                    }
                }
                
			}
		}
		break;

        case ResultProg.DataSync:
            // Waits until the sync has finished or timed out. The bonus popup appears only when
            // the sync produced bonus info; otherwise IsComplate, set true by SyncPracticedBattle,
            // lets the next step pass at once.
            if (app.PractiBattleInfoSynced)
            {
                resultProg = ResultProg.TitleBounus;
                intWindowLeft = CommonFunc.ClientWidth;

                switch (strResult)
                {
                    case "WIN":
                    case "WIN_GIVEUP":
                        if (app.PracticeBattleBonusTitleInfo != null)
                        {
                            comAcquistionPopup.Show(app.PracticeBattleBonusTitleInfo, app.PlayerInfo, true);
                            app.PracticeBattleBonusTitleInfo = null;
                        }                        
                        break;
                    default:
                        if (app.PracticeBattleBonusTitleInfo != null)
                        {
                            comAcquistionPopup.Show(app.PracticeBattleBonusTitleInfo, app.PlayerInfo, false);
                            app.PracticeBattleBonusTitleInfo = null;
                        }
                        break;
                }
            }
            break;

		case ResultProg.TitleBounus:
			// Waits until the bonus popup is closed. An opponent who is not yet bookmarked in an
			// online game leads to the bookmark prompt.
			if (comAcquistionPopup.IsComplate){
				if (app.GameInfo.OpponentBookmark == OpponentBookmark.None && !bolCPU){
                    resultProg = ResultProg.Marking;
                }
				else {
                    Debug.Log("this.battleInfo.BattleType = " + battleInfo.BattleType);
                    
                    // Only friend matches offer a continue. Other battles decline it and leave,
                    // for the slideshow when the tutorial option is on or for MainMenu otherwise.
                    if (battleInfo.BattleType == BattleType.FriendMatch){
                        resultProg = ResultProg.Continue;
                    } else {
                        HideiMobileAd();
				        app.GameContinue(false);
					    bolContinueFalse = true;
                        
                        if (comNmSetting.EnableTutorial)
                        {
                            comSceneChanger.RelayObject = WebSlideShowInfo.CreateAfterBattleTutorialInfo(LangManager.GetCurrentLanguage());
                            comSceneChanger.Change("WebSlideShow");
                        }
                        else
                        {
					        comSceneChanger.Change("MainMenu");
                        }

					    resultProg = ResultProg.None;
                    }
				}
			}
			break;

		case ResultProg.Marking:{
			Rect rcWindow = LangManager.GetCenter(LangMsg.I004);
			LangManager.DrawLabel(LangMsg.I004, (int)rcWindow.x, (int)rcWindow.y);
			int w_left = GetWindowCenter(rcWindow);
			LangManager.DrawLabel(LangMsg.I180, w_left, 80 + (int)rcWindow.y);

			bool bolComp = false;

			// Places the OK button 20 units left of the window's middle and Cancel 20 units right
			// of it.
			w_left = (int)(rcWindow.width / 2) - LangManager.GetTextureWidth(LangMsg.I006) - 20;
			int w_top = (int)rcWindow.y + (int)rcWindow.height - LangManager.GetTextureHeight(LangMsg.I006) - 80;
			if (LangManager.DrawButton(LangMsg.I006, w_left + 16, w_top)){
				// ＯＫ
				app.RegistFriend(app.GameInfo.OpponentInfo.UserID);
				bolComp = true;
			}

			w_left = (int)(rcWindow.width / 2) + 20;
			if (LangManager.DrawButton(LangMsg.I007, w_left + 16, w_top)){
				// Cancel
				bolComp = true;
			}

			// Either button leads on the same way as the bonus step: continue for friend matches,
			// leave for any other battle.
			if (bolComp){

                if (battleInfo.BattleType == BattleType.FriendMatch){
                    resultProg = ResultProg.Continue;
                } else {
                    HideiMobileAd();
				    app.GameContinue(false);
					bolContinueFalse = true;
                    
                    if (comNmSetting.EnableTutorial)
                    {
                        comSceneChanger.RelayObject = WebSlideShowInfo.CreateAfterBattleTutorialInfo(LangManager.GetCurrentLanguage());
                        comSceneChanger.Change("WebSlideShow");
                    }
                    else
                    {
					    comSceneChanger.Change("MainMenu");
                    }

					resultProg = ResultProg.None;
                }
			}
			break;
		}

		case ResultProg.None:
			break;

		// Continue screen for friend matches. What it shows depends on the continue status last
		// received from the server, or null if none has arrived.
		case ResultProg.Continue:
			int w_leftResult;
			int left_timerBar;
			Rect rcWindowResult = LangManager.GetCenter(LangMsg.I001);
            LangManager.DrawLabel(LangMsg.I001, (int)rcWindowResult.x, (int)rcWindowResult.y);

			switch (strContinueStatus){
			// For this status it shows message I186 and an OK button that leaves the battle.
			case "00":
				w_leftResult = GetWindowCenter(rcWindowResult);
				LangManager.Draw(LangMsg.I186, w_leftResult, (int)rcWindowResult.y + 100);
				w_leftResult = LangManager.GetLeftCenter(LangMsg.I006);
				if (LangManager.DrawButton(LangMsg.I006, w_leftResult, (int)rcWindowResult.yMax - 150)){
					bolContinueFalse = true;
                    
                    if (comNmSetting.EnableTutorial)
                    {
                        comSceneChanger.RelayObject = WebSlideShowInfo.CreateAfterBattleTutorialInfo(LangManager.GetCurrentLanguage());
                        comSceneChanger.Change("WebSlideShow");
                    }
                    else
                    {
					    comSceneChanger.Change("MainMenu");
                    }

					resultProg = ResultProg.None;
				}
				break;

			// For this status only the background window is drawn.
			case "01":
				break;

			// Shown after the player asked to continue. It lists tickets, chips and the bet, and a
			// bar shrinks over the wait time.
			case "02":
				w_leftResult = GetWindowCenter(rcWindowResult);
				LangManager.Draw(LangMsg.I185, w_leftResult, (int)rcWindowResult.y + 100);
				w_leftResult = 100;
				LangManager.Draw(LangMsg.I182, w_leftResult + 4, (int)rcWindowResult.y + 196);
				LangManager.DrawText(app.PlayerInfo.Ticket.ToString(), NmLang.English, 34, new Rect(w_leftResult + 250, (int)rcWindowResult.y + 190, 300, 50));
				LangManager.Draw(LangMsg.I183, w_leftResult + 4, (int)rcWindowResult.y + 296);
				LangManager.DrawText(app.PlayerInfo.Chip.ToString(), NmLang.English, 34, new Rect(w_leftResult + 250, (int)rcWindowResult.y + 290, 300, 50));

                if (battleInfo.BetChip > 0)
                {
				    LangManager.Draw(LangMsg.I184, w_leftResult + 4, (int)rcWindowResult.y + 396);
				    LangManager.DrawText(battleInfo.BetChip.ToString(), NmLang.English, 34, new Rect(w_leftResult + 250, (int)rcWindowResult.y + 390, 300, 50));
                }

				w_leftResult = LangManager.GetLeftCenter(LangMsg.I085);
				LangManager.DrawLabel(LangMsg.I085, w_leftResult, (int)rcWindowResult.yMax - 150);

				Texture2D texBar = LangManager.GetNormalTexture(LangMsg.I086);
				TimeSpan ts = DateTime.Now - dtmStartTime;

				// After expiry dtmStartTime is set to DateTime.MaxValue, so this branch keeps the
				// bar empty and the decline is sent only once.
				if (dtmStartTime > DateTime.Now)
                {
					left_timerBar = 0;
				}
                else if (ts.TotalMilliseconds > intTimerSetting)
                {
					left_timerBar = 0;
                    dtmStartTime = DateTime.MaxValue;

					app.GameContinue(false);

                    HideiMobileAd();
				}
                else
                {
					// The bar width is proportional to the time left. For example, with a 40000 ms
					// setting and 10000 ms elapsed, div is 0.75, so the bar is 75% of the texture
					// width.
					double div = (intTimerSetting - ts.TotalMilliseconds) / intTimerSetting;
					left_timerBar = (int)(LangManager.GetTextureWidth(LangMsg.I086) * div);
				}

				LangManager.DrawLabel(LangMsg.I086, new Rect(w_leftResult + 20, (int)rcWindowResult.yMax - 150, left_timerBar, LangManager.GetTextureHeight(LangMsg.I086)));
				LangManager.DrawLabel(LangMsg.I087, w_leftResult + 35, (int)rcWindowResult.yMax - 145);
				break;

			// No continue status yet: the player is asked whether to continue, with their balances
			// shown.
			case null:
                app = Numer0nSystem.Numer0nApp;
				if (!bolContinueNG){
					w_leftResult = GetWindowCenter(rcWindowResult);
					LangManager.Draw(LangMsg.I181, (int)rcWindowResult.x + w_leftResult, (int)rcWindowResult.y + 100);
					w_leftResult = (int)rcWindowResult.x + 100;
					LangManager.Draw(LangMsg.I182, w_leftResult + 4, (int)rcWindowResult.y + 195);
					LangManager.DrawText(app.PlayerInfo.Ticket.ToString(), NmLang.English, 34, new Rect(w_leftResult + 250, (int)rcWindowResult.y + 190, 300, 50));
					LangManager.Draw(LangMsg.I183, w_leftResult + 4, (int)rcWindowResult.y + 245);
					LangManager.DrawText(app.PlayerInfo.Chip.ToString(), NmLang.English, 34, new Rect(w_leftResult + 250, (int)rcWindowResult.y + 240, 300, 50));
	                if (battleInfo.BetChip > 0)
	                {
		                LangManager.Draw(LangMsg.I184, w_leftResult + 4, (int)rcWindowResult.y + 295);
					    LangManager.DrawText(battleInfo.BetChip.ToString(), NmLang.English, 34, new Rect(w_leftResult + 250, (int)rcWindowResult.y + 290, 300, 50));
	                }

					if (app.BattleRequestInfoList != null && app.BattleRequestInfoList.Length > 0){
						w_leftResult = LangManager.GetLeftCenter(LangMsg.I187, (int)rcWindowResult.width);
						LangManager.DrawLabel(LangMsg.I187, w_leftResult + (int)rcWindowResult.x, (int)rcWindowResult.y + 380);
					}

                    if (LangManager.DrawButton(LangMsg.I006, (int)rcWindowResult.x + 60, (int)rcWindowResult.yMax - 150))
                    {
						// Continuing needs enough tickets, chips and gold for another round of the
						// same bets; otherwise bolContinueNG switches to the shortage message.
						if (app.PlayerInfo.Ticket >= battleInfo.BetTicket && app.PlayerInfo.Chip >= battleInfo.BetChip && app.PlayerInfo.Gold >= battleInfo.BetGold)
                        {
                            bool returnValue = false;

                            // In quest mode the continue may advance the stage or end the quest; a
                            // true result means the scene is already leaving.
                            if (app.Numer0nQuestMode)
                            {
                                returnValue = SetQuestModeContinue();
                            }

                            if (app.Numer0nModeOffline)
                            {
                                // With more than 49 stored practice entries, the continue is
                                // cancelled and practice mode ends.
                                if (GetSavedPracticeBattleCount() > 49)
                                {
                                    returnValue = true;
                                    ContinueCancel(false);
                                }
                            }

                            // The continue request is sent, the screen moves to the waiting status
                            // "02", the result sound is re-armed and the countdown starts.
                            if (!returnValue)
                            {
							    bolContinueNG = false;
							    app.GameContinue(true);
							    strContinueStatus = "02";
							    bolResult_se = true;
							    initContinueWait(intContinueWaitTime);
                            }
						}
                        else
                        {
							bolContinueNG = true;
						}
					}

					// Stop sends the decline and leaves, through the tutorial slideshow if
					// enabled.
					if (LangManager.DrawButton(LangMsg.I007, (int)rcWindowResult.xMax - 60 - LangManager.GetTextureWidth(LangMsg.I007), (int)rcWindowResult.yMax - 150))
                    {
                        HideiMobileAd();
						app.GameContinue(false);
						bolContinueFalse = true;
                        
                        if (comNmSetting.EnableTutorial)
                        {
                            comSceneChanger.RelayObject = WebSlideShowInfo.CreateAfterBattleTutorialInfo(LangManager.GetCurrentLanguage());
                            comSceneChanger.Change("WebSlideShow");
                        }
                        else
                        {
						    comSceneChanger.Change("MainMenu");
                        }

						resultProg = ResultProg.None;
					}
				}
                else
                {
					// 引き継げないとき
					LangMsg id1;
					LangMsg id2;

					// The shortage message checks gold first, then tickets; anything else falls to
					// the third message.
					if (app.PlayerInfo.Gold < battleInfo.BetGold)
                    {
						id1 = LangMsg.I533;		// For gold
						id2 = LangMsg.I238;
					}
                    else if (app.PlayerInfo.Ticket < battleInfo.BetTicket)
                    {
						id1 = LangMsg.I235;
						id2 = LangMsg.I238;
					}
                    else
                    {
						id1 = LangMsg.I236;
						id2 = LangMsg.I238;
					}
					w_leftResult = GetWindowCenter(rcWindowResult);
					LangManager.Draw(id1, w_leftResult, (int)rcWindowResult.y + 180);
					w_leftResult = GetWindowCenter(rcWindowResult);
					LangManager.Draw(id2, w_leftResult, (int)rcWindowResult.y + 250);
					w_leftResult = LangManager.GetLeftCenter(LangMsg.I006);
					if (LangManager.DrawButton(LangMsg.I006, w_leftResult, (int)rcWindowResult.yMax - 150)){
						HideiMobileAd();
						bolContinueFalse = true;
						app.GameContinue(false);
						comSceneChanger.Change("MainMenu");
						resultProg = ResultProg.None;
					}
				}
				break;
			}
		break;
		}
	}

    /// <summary>
    /// Decides what a quest continue does. When the current stage's item is no longer held, meaning
    /// it was used, the stage advances and the next item is granted. Stage 6 with Change used, or a
    /// stage outside 1 to 6, ends the quest. Returns true when the scene is leaving.
    /// </summary>
    private bool SetQuestModeContinue()
    {
        bool returnValue = false;

        INumer0nApp app = Numer0nSystem.Numer0nApp;

        if ((app.RunningQuestNo > 0 && app.RunningQuestNo < 7))
        {
            // For example, stage 1 with Slash used moves to stage 2 and grants HighAndLow; stage 1
            // with Slash still held stays on stage 1.
            if (app.RunningQuestNo == 1 && (!app.GameInfo.PlayerHasItemInfo.Slash))
            {
                app.RunningQuestNo = 2;
                app.GameInfo.PlayerHasItemInfo.HighAndLow = true;
            }
            else if (app.RunningQuestNo == 2 && (!app.GameInfo.PlayerHasItemInfo.HighAndLow))
            {
                app.RunningQuestNo = 3;
                app.GameInfo.PlayerHasItemInfo.Double = true;
            }
            else if (app.RunningQuestNo == 3 && (!app.GameInfo.PlayerHasItemInfo.Double))
            {
                app.RunningQuestNo = 4;
                app.GameInfo.PlayerHasItemInfo.Target = true;
            }
            else if (app.RunningQuestNo == 4 && (!app.GameInfo.PlayerHasItemInfo.Target))
            {
                app.RunningQuestNo = 5;
                app.GameInfo.PlayerHasItemInfo.Shuffle = true;
            }
            else if (app.RunningQuestNo == 5 && (!app.GameInfo.PlayerHasItemInfo.Shuffle))
            {
                app.RunningQuestNo = 6;
                app.GameInfo.PlayerHasItemInfo.Change = true;
            }
            else if (app.RunningQuestNo == 6 && (!app.GameInfo.PlayerHasItemInfo.Change))
            {
                returnValue = true;
                ContinueCancel(true);
            }
        }
        else
        {
            returnValue = true;
            ContinueCancel(true);
        }

        // When the quest goes on, the game is marked as quest mode again on the server.
        if (!returnValue)
        {
            app.GameSetQuestMode();
        }       

        return returnValue;
    }

    /// <summary>
    /// Declines the continue and leaves. Quest mode goes to the Room scene with a relay object;
    /// otherwise practice mode is switched off and MainMenu loads.
    /// </summary>
    private void ContinueCancel(bool questMode)
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

        HideiMobileAd();
        app.GameContinue(false);
        bolContinueFalse = true;

        if (questMode)
        {
            app.Numer0nQuestMode = false;
            comSceneChanger.Change("Room");
            comSceneChanger.RelayObject = "ID";
        }
        else
        {
            app.Numer0nModeOffline = false;
            comSceneChanger.Change("MainMenu");
        }

        resultProg = ResultProg.None;
    }

    /// <summary>
    /// Counts the stored practice entries by splitting on commas. An empty value still counts as 1,
    /// because splitting an empty string returns one empty element.
    /// </summary>
    private int GetSavedPracticeBattleCount()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        string rawPracticedBattleInfo = PlayerPrefs.GetString("OFFLINE_" + app.PlayerInfo.UserID, string.Empty);
        string[] parsedPracticedBattleInfo = rawPracticedBattleInfo.Split(",".ToCharArray());
        return parsedPracticedBattleInfo.Length;
    }

	/// <summary>
	/// Starts the continue countdown that the "02" screen draws.
	/// </summary>
	private void initContinueWait(int intContinueWaitTime)
    {
		dtmStartTime = DateTime.Now;	// カウントダウン開始
		intTimerSetting = intContinueWaitTime;	// 制限時間
	}

	/// <summary>
	/// Ends the game by the player's own give-up: hides the battle widgets, opens the gate and
	/// tells the server. The result then arrives as a server state.
	/// </summary>
	private void BeginPlayerGiveup()
    {
		bolResultAnimRunning = true;
        stampItem.Reset();
		comItem.Reset();
		comNumber.Visible = false;
		comTimeBar.Reset();
		// The gate opens here so the server's give-up result can be applied.
		ReceiveMessage = true;
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.GameGiveUp();
	}

	private void OnPlayerGiveup()
    {
	}

	/// <summary>
	/// Shows the final eat/bite popup using the player's own number as both secret and call, so
	/// every digit shows as a full match, and plays the answer sound.
	/// </summary>
	private void BeginPlayerLose()
    {
		bolResultAnimRunning = true;
        stampItem.Reset();
		comItem.Reset();
		comNumber.Visible = false;
		comTimeBar.Reset();
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		comPopup.ShowEatBite(app.GameInfo.PlayerNumber, app.GameInfo.PlayerNumber, intShowEatBiteTime);
		gAudioSE.audio.clip = se_Answer;
		gAudioSE.audio.Play();
	}

	/// <summary>
	/// Moves to Result on the next pass. ResultCoroutine waits for the eat/bite popup to close
	/// before playing the end logo.
	/// </summary>
	private void OnPlayerLose()
    {
		ChangeStatus(BattleStatus.Result, "LOSE", null);
	}

	private void BeginOpponentGiveup()
    {
	}

	/// <summary>
	/// Only sets the flag; OnGUI draws the disconnect popup on its next pass.
	/// </summary>
	private void ServerDisconnect()
    {
		bolServerDisconnect = true;
	}

	/// <summary>
	/// Cleans up when the scene ends: practice data in the app, the keep-alive timer, the receive
	/// thread (through its run flag), language textures, unused assets and any ad.
	/// </summary>
	private void OnDestroy()
    {
		Debug.Log("BattleScript onDestroy called.....");
		Numer0nSystem.Numer0nApp.CleanUpPractice();
        keepAliveTimer.Enabled = false;
        keepAliveTimer = null;
		StopGameStateReceive();
		LangManager.ReleaseAll();
		Resources.UnloadUnusedAssets();
        HideiMobileAd();
	}

    /// <summary>
    /// Hides the first configured ad, and only on iOS when at least one ad ID exists.
    /// </summary>
    private void HideiMobileAd()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer && Numer0nSystem.GetiMobileAdID.Count > 0)
        {
            Numer0nSystem.HideiMobileAd(Numer0nSystem.GetiMobileAdID[0]);
        }
    }

	/// <summary>
	/// Returns about half the client width. For example, with a client width of 640 and a window
	/// width of 500 it gives 70 + 250 = 320.
	/// </summary>
	private int GetWindowCenter(Rect rcWindow)
    {
		return (CommonFunc.ClientWidth - (int)rcWindow.width) / 2 + (int)rcWindow.width / 2;
	}

	/// <summary>
	/// One queued server state with its status and two string parameters. It is set only in the
	/// constructor, so a queued entry does not change after it is created.
	/// </summary>
	private class MngGameState
    {
		public MngGameState(GameStatus status, string strParam1, string strParam2)
        {
			Status = status;
			Param1 = strParam1;
			Param2 = strParam2;
		}
		public GameStatus Status { get; private set; }
		public string Param1 { get; private set; }
		public string Param2 { get; private set; }
	}

	private enum Turn
    {
		None,
		Player,
		Opponent
	}

    /// <summary>
    /// True when the player holds Change or Shuffle. This decides whether the item picker opens
    /// automatically in the defence-item phase.
    /// </summary>
    private bool IsDefenseItemAvailable()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        PlayerHasItemInfo item = null;

        if (app.GameInfo != null)
            item = app.GameInfo.PlayerHasItemInfo;

        if (item.Change || item.Shuffle)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True during any player or opponent item effect. While it holds, received stamps are not
    /// shown, so they do not cover the effect.
    /// </summary>
    private bool IsItemUseAnimationIsInEffect()
    {
        bool bolInEffect = false;

        switch (btlSt)
        {
            case BattleStatus.OpponentChange:
            case BattleStatus.OpponentDouble:
            case BattleStatus.OpponentHighLow:
            case BattleStatus.OpponentShuffle:
            case BattleStatus.OpponentSlash:
            case BattleStatus.OpponentTarget:
            case BattleStatus.OpponentTime:
            case BattleStatus.PlayerChangeUse:
            case BattleStatus.PlayerDoubleUse:
            case BattleStatus.PlayerHighLowUse:
            case BattleStatus.PlayerShuffleUse:
            case BattleStatus.PlayerSlashUse:
            case BattleStatus.PlayerTargetUse:
            case BattleStatus.PlayerTimeUse:
                bolInEffect = true;
                break;

            default:
                bolInEffect = false;
                break;
        }

        return bolInEffect;
    }

    /// <summary>
    /// Infers whose turn it is from the kind and class of the last received and last sent messages,
    /// each written as "kind/class". Only the listed received pairs can return true; any other pair
    /// returns false. OnGUI shows the disconnect wait only when this is false.
    /// </summary>
    private bool IsPlayerTurn()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

        string received = app.LastReceivedMsgKind + "/" + app.LastReceivedMsgClass;
        string sent = app.LastSentMsgKind + "/" + app.LastSentMsgClass;

        // These two are not opposites: when only one of the ID and class is set, both are false.
        bool hasDefenceItemRe = !string.IsNullOrEmpty(app.LastSentDefenceItemUseReID) && !string.IsNullOrEmpty(app.LastSentDefenceItemUseReClass);
        bool noDefenceItemRe = string.IsNullOrEmpty(app.LastSentDefenceItemUseReID) && string.IsNullOrEmpty(app.LastSentDefenceItemUseReClass);

        switch (received)
        {
            case "1033/IN":
                return sent == "1051/NT" || sent == "1023/NT"
                    || (sent == "1033/RE" && hasDefenceItemRe);

            case "1032/NT":
                return (sent == "1033/RE" && noDefenceItemRe)
                    || sent == "1035/NT" || sent == "1036/NT" || sent == "1023/NT"
                    || sent == "1037/NT" || sent == "1065/NT" || sent == "1053/NT" || sent == "1047/NT";

            case "1042/NT":
                return (sent == "1033/RE" && hasDefenceItemRe)
                    || sent == "1039/NT" || sent == "1043/NT" || sent == "1045/NT";

            case "1040/NT":
                return (sent == "1033/RE" && noDefenceItemRe)
                    || sent == "1035/NT" || sent == "1036/NT";

            case "1022/NT":
                return sent == "1021/RQ";

            default:
                return false;
        }
    }

    /// <summary>
    /// Stops the keep-alive timer and sets the flag that makes OnGUI show the disconnect popup.
    /// </summary>
    private void GameDisconnect()
    {
        if (keepAliveTimer.Enabled)
        {
            keepAliveTimer.Enabled = false;
        }
        bolOponentDisconnect = true;
    }

    /// <summary>
    /// Allows OnGUI to start a new connection-retry process the next time the connection times out.
    /// </summary>
    private void GameReConnect()
    {
        connRetryProcessRunning = false;
    }

    /// <summary>
    /// Moves arrowDeltaY by 2 every 0.1 s, bouncing between 10 and 0. From the initial 10 the first
    /// step goes to 12, which is clamped back to 10 and turns the direction, then it falls 8, 6, 4,
    /// 2, 0. A full up-and-down cycle takes about 1 s.
    /// </summary>
    private IEnumerator ArrowAnimCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (bolArrowUp)
            {
                arrowDeltaY -= 2f;
            }
            else
            {
                arrowDeltaY += 2f;
            }

            if (arrowDeltaY >= 10f)
            {
                bolArrowUp = true;
                arrowDeltaY = 10f;
            }

            if (arrowDeltaY <= 0f)
            {
                bolArrowUp = false;
                arrowDeltaY = 0f;
            }
        }
    }

    /// <summary>
    /// Loads the arrow texture through Resources.Load on each call and draws it at 64 by 64 units.
    /// </summary>
    private void DrawAnimatedArrow(float x, float y)
    {
        GUI.DrawTexture(new Rect(x, y, 64, 64), (Texture2D)Resources.Load("tutorial/UserJoinTutorial/itemArrow"));
    }

	/// <summary>
	/// All battle phases. Each value that OnGUI handles has a Begin method, run once after
	/// ChangeStatus, and an On method, run on every pass.
	/// </summary>
	private enum BattleStatus
    {
		None,
		Wait,

		SelectRoom,
		DenialFriendBattle,

		SelectUseItem,
		SetNumber,
		SetNumberBeforeDisconnect,
		EnterNumber,

		DefenceItemUseWait,
		Offence,
		OffenceWithoutItem,
		DefenceItemUse,

		PlayerShuffleUse,
		PlayerHighLowUse,
		PlayerTargetUse,
		PlayerTimeUse,
		PlayerDoubleUse,
		PlayerDoubleCall1,
		PlayerDoubleCall2,
		PlayerChangeUse,
		PlayerSlashUse,

		Defence,

		OpponentShuffle,
		OpponentChange,
		OpponentHighLow,
		OpponentTarget,
		OpponentTargetComplate,
		OpponentTime,
		OpponentDouble,
		OpponentDoubleCall1,
		OpponentDoubleCall2,
		OpponentSlash,

		Result,

		PlayerGiveup,
		PlayerLose,
	};

	/// <summary>
	/// Server states waiting for the background thread. Every access locks this object.
	/// </summary>
	private Queue<MngGameState> queGameState; 
	/// <summary>
	/// The single state released by the thread and not yet applied by Update. The thread releases
	/// nothing more while it is set.
	/// </summary>
	private MngGameState pendingGameState;
	private bool bolRunGameStateReceive;
	private Thread trdNextGameState;

	/// <summary>
	/// Set when the game starts. It enables the stamp button and received-stamp display.
	/// </summary>
	private bool bolRoomSelected;
	/// <summary>
	/// Frame-rate sums for the current averaging window, reset each time Update computes FPS.
	/// </summary>
	private float accum = 0f;
    private int frames = 0;
	float timeleft;
    float FPS;

	/// <summary>
	/// Set during give-up, loss and the result screens. It hides stamps and the stamp button.
	/// </summary>
	private bool bolResultAnimRunning;
    /// <summary>
    /// Set when the opening effect ends, and cleared at game start and when the iOS result ad
    /// shows. It controls the bottom bar and the number input's in-game mode.
    /// </summary>
    private bool bolShowItemStampButton;  // mark to true if meshow and all element are ready

	/// <summary>
	/// Set while the disconnect wait popup is showing; it makes OnGUI disable the battle widgets.
	/// </summary>
	private bool connError;
	private bool opponentDisconnected;
	/// <summary>
	/// Prevents starting a second retry process before GameReConnect clears it.
	/// </summary>
	private bool connRetryProcessRunning;

	/// <summary>
	/// Set by ChangeStatus and cleared by OnGUI just before it runs the Begin method of the new
	/// status.
	/// </summary>
	private bool bolChangeStatus;
	private string strChangeStatusParam1;
	private string strChangeStatusParam2;
	

	/// <summary>
	/// When true, OnGUI draws the give-up confirmation over the battle UI.
	/// </summary>
	private bool bolShowPlayerGiveup;

}
