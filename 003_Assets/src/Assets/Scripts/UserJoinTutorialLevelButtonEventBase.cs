/*
 * Runs one tutorial level of a number-guessing game from its menu button. The button unlocks once
 * the previous level's completion flag is saved in PlayerPrefs, and a click starts
 * StartTutorialLevel. That coroutine fades out, switches to the battle camera and waits on the
 * subclass's RunTutorialLevel, which builds its script from the protected helpers here: text
 * window, number keyboard, log entries, item and stamp selection, and eat/bite scoring. Most
 * visible state lives on the parent UserJoinTutorialScript reached through the button's
 * parentScreen, and its isRunning flag blocks a second level while one runs. StopTutorial sets
 * isExit and isFailed, which the text, keyboard, item and stamp wait loops poll so the level can
 * unwind early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Numer0n.Core.App;

/// <summary>
/// Start reads each of these components from this same GameObject, so the attributes make Unity add
/// them alongside this script.
/// </summary>
[RequireComponent(typeof(TutorialStampPopup))]
[RequireComponent(typeof(GUIButtonScript))]
[RequireComponent(typeof(BattleSetNumberScript))]
[RequireComponent(typeof(BattlePopup))]
[RequireComponent(typeof(Numer0nSetting))]
[RequireComponent(typeof(BattleShowSelfStampPopup))]
public abstract class UserJoinTutorialLevelButtonEventBase : MonoBehaviour
{
    public GUILabelScript clearLabel;
    public GUITextScript titleText;
    public TutorialStampPopup stampPopup;
    public BattleShowSelfStampPopup stampShowSelf;
    /// <summary>
    /// Created in Start with the answer clip and muted when setting.EnableSE is false; ShowEatBite
    /// plays it.
    /// </summary>
    protected AudioSource anserSound;

    /// <summary>
    /// GUIButtonScriptのIDを</br>
    /// UserJoinTutrialScriptリストのIndexにセットしてください
    /// </summary>
    public int level = -1;

    /// <summary>
    /// Set only by StopTutorial and reset at level start; the text, keyboard, item and stamp wait
    /// loops poll it and return early.
    /// </summary>
    protected bool isExit;
    /// <summary>
    /// Reset to false at level start; if it is still false after RunTutorialLevel ends, the level
    /// is saved as cleared.
    /// </summary>
    protected bool isFailed;

    /// <summary>
    /// True only in set-number mode; OnGUI shows the confirm button only when this is true and
    /// setNumber has tutorialDigit characters.
    /// </summary>
    private bool isSetNumber;
    /// <summary>
    /// Raised by OnGUI (confirm button or keyboard Enter) and ends the StartWaitKeybord loop;
    /// VisibleKeybord clears it so an earlier confirm does not carry over.
    /// </summary>
    protected bool isEnterNumber;
    protected string setNumber = string.Empty;
    /// <summary>
    /// Set when a Clear-type text is queued; the next StartTextWindow then leaves the menu button
    /// untouched instead of showing it, and resets this flag.
    /// </summary>
    private bool willBeClear = false;

    /// <summary>
    /// 1 when the level's PlayerPrefs key says completed; Update re-reads it every frame.
    /// </summary>
    private int isCleared = 0;
    private UserJoinTutorialScript parent;
    private GUIButtonScript myButton;
    private Numer0nSetting setting;
    private BattleSetNumberScript keybord;
    private BattlePopup popup;
    /// <summary>
    /// Assigned by SetButtonInfo, which must run before a click: StartTutorialLevel looks this
    /// value up in its opponent-name dictionary, and the default 0 has no entry there.
    /// </summary>
    private TutorialLevel thisLevel;

    /// <summary>
    /// Turn number written with each log entry; starts at 1, advanced by AddLog, reset by ClearLog
    /// and overridable through SetNextLogTurn.
    /// </summary>
    private int logCount = 1;

    /// <summary>
    /// Together with doubleCallCount, makes the two AddLog calls after AddDoubleLog share a single
    /// turn.
    /// </summary>
    private bool isDoubleUse;

    private int doubleCallCount;

    private bool isStampButtonClick;
    private bool isStampSelected;
    private bool isStampDecision;
    private bool isItemButtonClick;
    private bool isItemSelected;
    private bool isItemDecision;

    /// <summary>
    /// Digit count of tutorial numbers; it limits OnGUI's confirm check and DrawSelectNumber's
    /// loop, and is passed to Effect.Card.SetDigitCount while a level runs.
    /// </summary>
    protected static int tutorialDigit = 3;

    /// <summary>
    /// SetItem enables exactly one icon/button pair for each non-None value; None leaves all six
    /// disabled.
    /// </summary>
    public enum Items
    {
        None = 0,
        Double = 1,
        HighAndLow = 2,
        Target = 3,
        Slash = 4,
        Shuffle = 5,
        Change = 6
    }

    /// <summary>
    /// Starts at 1, so (int)level equals the level number used in scene object names and LangMsg
    /// keys.
    /// </summary>
    public enum TutorialLevel
    {
        One = 1,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight
    }

    /// <summary>
    /// 子クラスの機能です
    /// </summary>
    /// <returns>The tutorial level.</returns>
    protected abstract IEnumerator RunTutorialLevel();

    void Start()
    {
        // These public fields are overwritten here with the components on this GameObject,
        // replacing any inspector assignment.
        stampPopup = gameObject.GetComponent("TutorialStampPopup") as TutorialStampPopup;
        stampShowSelf = gameObject.GetComponent("BattleShowSelfStampPopup") as BattleShowSelfStampPopup;
        myButton = GetComponent<GUIButtonScript>();
        // Almost every helper dereferences parent, so the button's parentScreen must carry a
        // UserJoinTutorialScript.
        parent = myButton.parentScreen.GetComponent<UserJoinTutorialScript>();
        // フォントのセット
        parent.textWindow.SetFont();
        setting = GetComponent<Numer0nSetting>();
        keybord = GetComponent<BattleSetNumberScript>();
        // Places the keyboard at x 0 and y ClientHeight - 510; the last argument has the same
        // value as tutorialDigit.
        keybord.Initialize(0, CommonFunc.ClientHeight - 510, 3);
        popup = GetComponent<BattlePopup>();
        popup.Enable = (true);

        // GetInt returns 0 when the key is missing; for level 4 the key read is
        // "Tutorial_Comp_Lv4".
        isCleared = PlayerPrefs.GetInt(string.Format("Tutorial_Comp_Lv{0}", level), 0);
        // Added at runtime with playOnAwake off, so it sounds only when ShowEatBite calls Play.
        anserSound = gameObject.AddComponent<AudioSource>();
        anserSound.mute = !setting.EnableSE;
        anserSound.playOnAwake = false;
        anserSound.clip = Resources.Load("Sound/se_Answer") as AudioClip;
    }

    void Update()
    {
        // Re-read every frame so the clear label reflects a flag written by StartTutorialLevel
        // without any other notification.
        isCleared = PlayerPrefs.GetInt(string.Format("Tutorial_Comp_Lv{0}", level), 0);

        clearLabel.renderer.enabled = (isCleared == 1);

        // Levels below 2 are never locked here; level 3, for example, unlocks only when
        // "Tutorial_Comp_Lv2" holds 1, and otherwise is dimmed to 0.4 alpha and disabled.
        if (level >= 2)
        {
            int beforeClearFlag = PlayerPrefs.GetInt(string.Format("Tutorial_Comp_Lv{0}", level - 1), 0);
            if (beforeClearFlag == 1)
            {
                myButton.alpha = (0.8f);
                myButton.buttonEnabled = (true);
            }
            else
            {
                myButton.alpha = (0.4f);
                myButton.buttonEnabled = (false);
            }
        }
    }

    void ButtonClicked()
    {
        // parent.isRunning is shared by every level button on the same parent, so any click during
        // a running level is ignored.
        if (parent.isRunning)
        {
            return;
        }

        StartCoroutine(StartTutorialLevel());
    }

    /// <summary>
    /// Full level lifecycle: fade out, switch cameras and texts, run the subclass script, clean up,
    /// save the clear flag, then restore the menu camera and fade back in.
    /// </summary>
    IEnumerator StartTutorialLevel()
    {
        Dictionary<TutorialLevel, LangMsg> dicOpponentName = new Dictionary<TutorialLevel, LangMsg>();
        dicOpponentName.Add(TutorialLevel.One, LangMsg.Turorial_Oppnent_Name1);
        dicOpponentName.Add(TutorialLevel.Two, LangMsg.Turorial_Oppnent_Name2);
        dicOpponentName.Add(TutorialLevel.Three, LangMsg.Turorial_Oppnent_Name3);
        dicOpponentName.Add(TutorialLevel.Four, LangMsg.Turorial_Oppnent_Name4);
        dicOpponentName.Add(TutorialLevel.Five, LangMsg.Turorial_Oppnent_Name5);
        dicOpponentName.Add(TutorialLevel.Six, LangMsg.Turorial_Oppnent_Name6);
        dicOpponentName.Add(TutorialLevel.Seven, LangMsg.Turorial_Oppnent_Name7);
        dicOpponentName.Add(TutorialLevel.Eight, LangMsg.Turorial_Oppnent_Name8);

        // Set before the first yield so clicks during the fade are already rejected.
        parent.isRunning = true;
        yield return StartCoroutine(FadeOut());

        // カメラ切り替え
        parent.camera.enabled = false;
        parent.battleGUIScreen.camera.enabled = true;
        // Disables all item icons and select buttons before the level script enables any.
        SetItem(Items.None);

        // タイトルメッセージ
        parent.tutorialTitleText.text = LangManager.GetWording(dicOpponentName[thisLevel]);
        // チュートリアルレベルメッセージ
        parent.tutorialLevelText.text = level.ToString();

        // 現在実行されているレベルデータを切り替え
        parent.runningTutorial = this;

        // 衝撃的な必殺技演出を使える桁数に変更
        Effect.Card.SetDigitCount(tutorialDigit);

        // フラグ設定
        isFailed = false;
        // Both flags are reset here so an earlier StopTutorial does not end this run at once.
        isExit = false;

        // メニューボタン表示
        SetMenuButtonEnabled(true);

        // チュートリアル本編
        yield return StartCoroutine(RunTutorialLevel());

        // 終了処理
        InvisibleKeybord();
        // This cleanup runs whether the level finished or was stopped through StopTutorial.
        InvisibleItemArrow();
        InvisibleLog();
        yield return StartCoroutine(FadeOut());

        // On failure isCleared keeps the value last read from PlayerPrefs, so a level cleared
        // earlier stays cleared after a failed retry.
        if (isFailed == false)
        {
            isCleared = 1;
        }

        // クリアフラグのセット
        PlayerPrefs.SetInt(string.Format("Tutorial_Comp_Lv{0}", level), isCleared);

        // 衝撃的な必殺技演出の桁数を元に戻す
        Effect.Card.SetDigitCount(0);

        // カメラ切り替え
        parent.camera.enabled = true;
        Effect.BattleStart.CameraRotate.StartEffect();
        parent.battleGUIScreen.camera.enabled = false;
        // Closes any item window and resets the item button even when the level ended in the
        // middle of an item selection.
        yield return StartCoroutine(EndSelectItem());
        yield return StartCoroutine(FadeIn());
        // Cleared only after the fade-in, so new clicks are accepted once the menu is fully shown.
        parent.isRunning = false;
    }

    public void StopTutorial()
    {
        // Every polling loop then returns, RunTutorialLevel can finish, and StartTutorialLevel
        // saves without setting the clear flag.
        isFailed = true;
        isExit = true;
    }

    /// <summary>
    /// Hides the menu button, starts the lighting effect between a fade-out and a fade-in, then
    /// waits until the effect stops running; this loop does not check isExit.
    /// </summary>
    protected IEnumerator BattleStart()
    {
        SetMenuButtonEnabled(false);
        yield return StartCoroutine(FadeOut());
        Effect.BattleStart.LightingAndCamerawork.StartEffect();
        yield return StartCoroutine(FadeIn());

        while (Effect.BattleStart.LightingAndCamerawork.isRunning)
        {
            yield return 0;
        }
    }

    #region サポートメソッド群

    protected void SetMenuButtonEnabled(bool flag)
    {
        // Renderer and collider are switched together so a hidden menu button cannot be clicked.
        parent.tutorialMenuButton.renderer.enabled = (flag);
        parent.tutorialMenuButton.collider.enabled = (flag);
    }

    protected void SetIcon(string iconNumber)
    {
        parent.iconPath = iconNumber;
    }

    protected void AddText(string text)
    {
        parent.textWindow.AddText(text, TextWindowScript.TextType.Normal);
    }

    /// <summary>
    /// Any Clear-type text marks the coming text window as the clear message, which keeps the menu
    /// button from being shown again.
    /// </summary>
    protected void AddText(string text, TextWindowScript.TextType textType)
    {
        parent.textWindow.AddText(text, textType);

        if (textType == TextWindowScript.TextType.Clear)
        {
            willBeClear = true;
        }
    }

    /// <summary>
    /// Runs the parent's text window and waits until it stops running; if isExit is raised
    /// meanwhile, it ends the window before returning.
    /// </summary>
    protected IEnumerator StartTextWindow()
    {
        if (willBeClear == false)
        {
            SetMenuButtonEnabled(true);
        }

        willBeClear = false;
        yield return StartCoroutine(parent.textWindow.StartTextWindow());

        while (parent.textWindow.isRunning)
        {
            if (isExit)
            {
                yield return StartCoroutine(parent.textWindow.EndWindow());
                yield break;
            }

            yield return 0;
        }
    }

    protected IEnumerator FadeOut()
    {
        yield return StartCoroutine(parent.FadeOut());
    }

    protected IEnumerator FadeIn()
    {
        yield return StartCoroutine(parent.FadeIn());
    }

    protected void SceneChange(string scene)
    {
        parent.SceneChange(scene);
    }

    #endregion

    #region 数字キーボードに関するメソッド群

    /// <summary>
    /// Draws nothing while the keyboard is disabled; otherwise it draws the typed digits and
    /// collects the confirm signal into isEnterNumber.
    /// </summary>
    void OnGUI()
    {
        if (keybord.Enable == false)
        {
            return;
        }

        // Scales GUI drawing to client coordinates so the fixed y positions 150 and 325 hold on
        // any screen size.
        GUI.matrix = CommonFunc.GetClientMatrix();
        DrawSelectNumber(setNumber);

        // In call mode isSetNumber is false, so only the keyboard's Enter confirms there.
        if (isSetNumber && setNumber.Length == tutorialDigit)
        {
            Rect setNumberButtonRect = LangManager.GetCenter(LangMsg.Battle_Set_Number_Button);

            if (LangManager.DrawButton(LangMsg.Battle_Set_Number_Button, (int)setNumberButtonRect.x, 325))
            {
                isEnterNumber = true;
            }
        }

        // keybord.Enter counts as confirmation in both modes; VisibleKeybord resets it.
        if (keybord.Enter)
        {
            isEnterNumber = true;
        }
    }

    /// <summary>
    /// Each typed digit appears as a localized label at x = nameX + 110 + i * 150 and y 220; with
    /// "52", 5 sits at nameX + 110, 2 at nameX + 260, and the third slot stays empty.
    /// </summary>
    void DrawSelectNumber(string strNumber)
    {
        LangMsg[] orderNames = { LangMsg.Common_Number_0, LangMsg.Common_Number_1, LangMsg.Common_Number_2, LangMsg.Common_Number_3, LangMsg.Common_Number_4, LangMsg.Common_Number_5, LangMsg.Common_Number_6, LangMsg.Common_Number_7, LangMsg.Common_Number_8, LangMsg.Common_Number_9 };
        Rect rect = LangManager.GetCenter(LangMsg.Number_Battle_Call);
        int nameX = (int)rect.x;
        int nameY = 150;
        LangManager.DrawLabel(LangMsg.Number_Battle_Call, nameX, nameY);

        for (int i = 0; i < tutorialDigit; i++)
        {
            if (strNumber.Length > i)
            {
                // int.Parse throws on a character that is not a digit.
                int copy = int.Parse(strNumber[i].ToString());

                LangManager.DrawLabel(orderNames[copy], nameX + 110 + (i * 150), nameY + 70);
            }
        }
    }

    protected IEnumerator ShowEatBite(string anser, string callNumber)
    {
        // Shows the result popup with 2000 as its duration argument, plays the answer sound and
        // holds the coroutine for 2 seconds.
        popup.ShowEatBite(anser, callNumber, 2000);
        anserSound.Play();
        yield return new WaitForSeconds(2.0f);
    }

    protected struct EatBite
    {
        public int eatCount;
        public int biteCount;
    }

    /// <summary>
    /// Compares every position of callNumber with every position of anser: an equal character at
    /// the same index is an eat, at another index a bite. With anser "123" and call "132", 1 eats,
    /// 3 and 2 bite, giving 1 eat and 2 bites. Each matching pair of positions counts once.
    /// </summary>
    protected EatBite GetEatBite(string anser, string callNumber)
    {
        EatBite info = new EatBite();

        for (int i = 0; i < callNumber.Length; i++)
        {
            for (int n = 0; n < anser.Length; n++)
            {
                if (callNumber[i] == anser[n])
                {
                    if (i == n)
                    {
                        info.eatCount++;
                    }
                    else
                    {
                        info.biteCount++;
                    }
                }
            }
        }

        return info;
    }

    /// <summary>
    /// Shows a locked keyboard with an empty number and clears both confirm signals; drawing begins
    /// only once one of the Enable methods turns keybord.Enable on.
    /// </summary>
    protected void VisibleKeybord()
    {
        keybord.IsLock = (true);
        keybord.Enter = false;
        keybord.Number = string.Empty;
        keybord.Visible = true;
        isEnterNumber = false;
    }

    protected void InvisibleKeybord()
    {
        // Enable false also stops OnGUI drawing the digits and the confirm button.
        keybord.Enable = (false);
        keybord.IsLock = (false);
        keybord.Visible = (false);
        isSetNumber = (false);
    }

    protected void LockCallKeybord()
    {
        keybord.IsLock = (true);
    }

    /// <summary>
    /// Unlocks and enables the keyboard without touching isSetNumber, so the confirm button stays
    /// hidden in call mode.
    /// </summary>
    protected void EnableCallKeybord()
    {
        keybord.IsLock = (false);
        keybord.Enable = (true);
    }

    /// <summary>
    /// StartWaitKeybordの前に呼んでください
    /// </summary>
    protected void EnableSetNumberKeybord()
    {
        keybord.Enable = (true);
        isSetNumber = (true);
    }

    /// <summary>
    /// Set-number mode: confirmed by the on-screen button once tutorialDigit digits are typed, or
    /// by the keyboard's Enter.
    /// </summary>
    protected IEnumerator StartSetNumber()
    {
        EnableSetNumberKeybord();
        yield return StartCoroutine(StartWaitKeybord());
    }

    protected IEnumerator StartCallNumber()
    {
        EnableCallKeybord();
        yield return StartCoroutine(StartWaitKeybord());
    }

    /// <summary>
    /// Copies the typed number into setNumber each frame until confirmation, then hides the
    /// keyboard; on isExit it returns with the keyboard still shown, and StartTutorialLevel's
    /// cleanup hides it.
    /// </summary>
    IEnumerator StartWaitKeybord()
    {
        SetMenuButtonEnabled(true);

        while (true)
        {
            // Copied before the checks so setNumber holds the final number on the frame of
            // confirmation.
            setNumber = keybord.Number;

            if (isEnterNumber) break;
            if (isExit) yield break;
            yield return 0;
        }

        InvisibleKeybord();
    }

    #endregion

    #region ログ関連のメソッド群

    protected void SetOpponentNumber(string number)
    {
        parent.logInfo.OpponentNumber = number;
    }

    /// <summary>
    /// Also leaves double mode and restarts turn numbering at 1.
    /// </summary>
    protected void ClearLog()
    {
        parent.logInfo.PlayerLog.Clear();
        isDoubleUse = false;
        logCount = 1;
    }

    protected void DeleteLog(int index)
    {
        // The index is one-based: DeleteLog(1) removes element 0.
        parent.logInfo.PlayerLog.RemoveAt(index - 1);
    }

    protected void SetNextLogTurn(int count)
    {
        logCount = count;
    }

    /// <summary>
    /// Normal calls log with true and advance the turn. After AddDoubleLog on turn 2, the first
    /// call logs with true on turn 2, the second logs with false and moves to turn 3, and further
    /// calls only raise doubleCallCount and log nothing until ClearLog ends double mode.
    /// </summary>
    protected void AddLog(string logNumber)
    {
        // Set before each entry so the entry carries the current turn, even for the second call of
        // a double.
        parent.logInfo.Turn = logCount;

        // 通常のログなら
        if (isDoubleUse == false)
        {
            parent.logInfo.PlayerCallNumber(logNumber, true);
            logCount++;
        }
        else
        {
            if (doubleCallCount == 0)
            {
                parent.logInfo.PlayerCallNumber(logNumber, true);
            }
            if (doubleCallCount == 1)
            {
                parent.logInfo.PlayerCallNumber(logNumber, false);
                logCount++;
            }
            doubleCallCount++;
        }
    }

    /// <summary>
    /// Logs the double item under the current turn and arms AddLog's two-call pairing.
    /// </summary>
    protected void AddDoubleLog()
    {
        parent.logInfo.Turn = logCount;
        parent.logInfo.PlayerDouble();
        isDoubleUse = true;
        doubleCallCount = 0;
    }

    protected void AddHighLowLog()
    {
        parent.logInfo.PlayerHighAndLow();
    }

    protected void AddTargetLog(string TargetNumber)
    {
        parent.logInfo.PlayerTarget(TargetNumber);
    }

    protected void AddSlashLog()
    {
        parent.logInfo.PlayerSlash();
    }

    protected void VisibleLog()
    {
        parent.log.Visible = (true);
    }

    protected void InvisibleLog()
    {
        parent.log.Visible = (false);
    }

    #endregion

    #region アイテムに関連するメソッド群
    protected void VisibleItemArrow(float offset)
    {
        // Only the first child's horizontal draw position is moved to offset; with no children the
        // group is just shown.
        List<GameObject> arrows = parent.arrowGroup.GetChildObjects();

        if (arrows.Count > 0)
        {
            ItemArrowScript script = arrows[0].GetComponent("ItemArrowScript") as ItemArrowScript;
            script.vctArrowDrawPosition.x = offset;
        }

        parent.arrowGroup.visible = true;
    }

    void InvisibleItemArrow()
    {
        List<GameObject> arrows = parent.arrowGroup.GetChildObjects();
        parent.arrowGroup.visible = false;
    }

    /// <summary>
    /// Disables all six icons and, through ItemSelectDisable, all six select buttons, then enables
    /// only the chosen pair and sets the label texture and title; None changes neither label nor
    /// title.
    /// </summary>
    protected void SetItem(Items setItem)
    {
        parent.doubleIcon.buttonEnabled = (false);
        parent.highAndLowIcon.buttonEnabled = (false);
        parent.targetIcon.buttonEnabled = (false);
        parent.slashIcon.buttonEnabled = (false);
        parent.shuffleIcon.buttonEnabled = (false);
        parent.changeIcon.buttonEnabled = (false);

        ItemSelectDisable();

        switch (setItem)
        {
            case Items.Double:
                parent.doubleIcon.buttonEnabled = (true);
                parent.doubleButton.buttonEnabled = (true);
                parent.itemLabel.material.mainTexture = ResourceManager.Load<Texture>("item/icon_double");
                parent.itemText.text = LangManager.GetWording(LangMsg.Item_MsgBox_Title_Double);
                break;

            case Items.HighAndLow:
                parent.highAndLowIcon.buttonEnabled = (true);
                parent.highAndLowButton.buttonEnabled = (true);
                parent.itemLabel.material.mainTexture = ResourceManager.Load<Texture>("item/icon_highlow");
                parent.itemText.text = LangManager.GetWording(LangMsg.Item_MsgBox_Title_HighAndLow);
                break;

            case Items.Target:
                parent.targetIcon.buttonEnabled = (true);
                parent.targetButton.buttonEnabled = (true);
                parent.itemLabel.material.mainTexture = ResourceManager.Load<Texture>("item/icon_target");
                parent.itemText.text = LangManager.GetWording(LangMsg.Item_MsgBox_Title_Target);
                break;

            case Items.Slash:
                parent.slashIcon.buttonEnabled = (true);
                parent.slashButton.buttonEnabled = (true);
                parent.itemLabel.material.mainTexture = ResourceManager.Load<Texture>("item/icon_slash");
                parent.itemText.text = LangManager.GetWording(LangMsg.Item_MsgBox_Title_Slash);
                break;

            case Items.Shuffle:
                parent.shuffleIcon.buttonEnabled = (true);
                parent.shuffleButton.buttonEnabled = (true);
                parent.itemLabel.material.mainTexture = ResourceManager.Load<Texture>("item/icon_shuffle");
                parent.itemText.text = LangManager.GetWording(LangMsg.Item_MsgBox_Title_Shuffle);
                break;

            case Items.Change:
                parent.changeIcon.buttonEnabled = (true);
                parent.changeButton.buttonEnabled = (true);
                parent.itemLabel.material.mainTexture = ResourceManager.Load<Texture>("item/icon_change");
                parent.itemText.text = LangManager.GetWording(LangMsg.Item_MsgBox_Title_Change);
                break;
        }
    }

    void ItemSelectDisable()
    {
        parent.doubleButton.buttonEnabled = (false);
        parent.highAndLowButton.buttonEnabled = (false);
        parent.targetButton.buttonEnabled = (false);
        parent.slashButton.buttonEnabled = (false);
        parent.shuffleButton.buttonEnabled = (false);
        parent.changeButton.buttonEnabled = (false);
    }

    /// <summary>
    /// Once a stamp has been chosen (useItem above 0) the stamp button stays disabled; otherwise it
    /// becomes usable again.
    /// </summary>
    void StampSelectDisable()
    {
        // スタンプ処理
        if (stampPopup.useItem > 0)
        {
            parent.stampButton.buttonEnabled = (false);
        }
        else
        {
            parent.stampButton.buttonEnabled = (true);
        }
    }

    /// <summary>
    /// アイテムの選択に関するCoroutine
    /// </summary>
    protected IEnumerator StartSelectItem()
    {
        // Three stages (item button click, pick in the select window, confirm in the decision
        // window), each released by a public callback below. Flags are reset first so earlier
        // clicks cannot skip a stage.
        isItemButtonClick = false;
        isItemSelected = false;
        isItemDecision = false;

        yield return StartCoroutine(EnableItemButton());

        while (isItemButtonClick == false)
        {
            if (isExit)
            {
                // Returning here leaves any item window open; StartTutorialLevel's EndSelectItem
                // closes it.
                yield break;
            }

            yield return 0;
        }

        parent.itemButton.buttonEnabled = (false);
        InvisibleItemArrow();

        yield return StartCoroutine(OpenItemSelectWindow());

        while (isItemSelected == false)
        {
            if (isExit)
            {
                yield break;
            }

            yield return 0;
        }

        // Locks the select buttons before the decision window opens so the choice cannot change.
        ItemSelectDisable();

        yield return StartCoroutine(OpenItemDecisionWindow());

        while (isItemDecision == false)
        {
            if (isExit)
            {
                yield break;
            }

            yield return 0;
        }

        yield return StartCoroutine(EndSelectItem());
    }

    /// <summary>
    /// スタンプの選択に関するCoroutine
    /// </summary>
    protected IEnumerator StartSelectStamp()
    {
        // Waits for the stamp button click, then for the stamp popup to close, then shows the
        // chosen stamp and waits until that display ends.
        isStampButtonClick = false;
        isStampSelected = false;
        isStampDecision = false;

        yield return StartCoroutine(EnableStampButton());

        while (isStampButtonClick == false)
        {
            if (isExit)
            {
                yield break;
            }

            yield return 0;
        }

        parent.stampButton.buttonEnabled = (false);
        InvisibleItemArrow();

        yield return StartCoroutine(OpenStampSelectWindow());

        while (stampPopup.IsShow)
        {
            if (isExit)
            {
                yield break;
            }

            yield return 0;
        }

        StampSelectDisable();

        // Shows the chosen stamp only when one was picked; with no pick, stampShowSelf.IsShow is
        // presumably false and the last loop ends at once.
        yield return StartCoroutine(EndSelectStamp());

        // スタンプの表示が終わるまで待機
        while (stampShowSelf.IsShow)
        {
            if (isExit)
            {
                yield break;
            }

            yield return 0;
        }
    }

    IEnumerator EnableItemButton()
    {
        // Starts the overlay opaque and drives its alpha from 1.0 toward 0.0 over a 0.2 timer; the
        // item button becomes clickable only after that.
        parent.inactiveItemButton.alpha = (1.0f);
        Time2Progress timer = new Time2Progress(0.2f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(1.0f, 0.0f);

        while (timer.isRunning)
        {
            parent.inactiveItemButton.alpha = (alphaAnim.GetNowValue(timer.progress));
            yield return 0;
        }

        parent.itemButton.buttonEnabled = (true);
    }

    IEnumerator EnableStampButton()
    {
        parent.inactiveStampButton.alpha = (1.0f);
        Time2Progress timer = new Time2Progress(0.2f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(1.0f, 0.0f);

        while (timer.isRunning)
        {
            parent.inactiveStampButton.alpha = (alphaAnim.GetNowValue(timer.progress));
            yield return 0;
        }

        parent.stampButton.buttonEnabled = (true);
        yield return 0;
    }

    /// <summary>
    /// Reverse of EnableItemButton: fades the overlay from 0.0 back up toward 1.0; EndSelectItem
    /// then sets it to 1.0 exactly.
    /// </summary>
    IEnumerator DisableItemButton()
    {
        parent.inactiveItemButton.alpha = (0.0f);
        Time2Progress timer = new Time2Progress(0.2f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(0.0f, 1.0f);

        while (timer.isRunning)
        {
            parent.inactiveItemButton.alpha = (alphaAnim.GetNowValue(timer.progress));
            yield return 0;
        }
    }

    IEnumerator DisableStampButton()
    {
        parent.inactiveStampButton.alpha = (0.0f);
        Time2Progress timer = new Time2Progress(0.2f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(0.0f, 1.0f);

        while (timer.isRunning)
        {
            parent.inactiveStampButton.alpha = (alphaAnim.GetNowValue(timer.progress));
            yield return 0;
        }
    }

    IEnumerator OpenItemSelectWindow()
    {
        parent.itemSelectGroup.GetChildObjects();
        // Made visible at alpha 0 so the window fades in instead of popping up.
        parent.itemSelectGroup.alpha = (0.0f);
        parent.itemSelectGroup.visible = (true);
        Time2Progress timer = new Time2Progress(0.5f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(0.0f, 1.0f);

        while (timer.isRunning)
        {
            parent.itemSelectGroup.alpha = (alphaAnim.GetNowValue(timer.progress));
            yield return 0;
        }
    }

    IEnumerator OpenStampSelectWindow()
    {
        // Locks the stamp button and covers it with the opaque overlay while the popup is open.
        parent.stampButton.buttonEnabled = (false);
        parent.inactiveStampButton.alpha = ((1.0f));

        stampPopup.Show();

        yield return 0;
    }

    IEnumerator OpenItemDecisionWindow()
    {
        parent.itemDectionGroup.GetChildObjects();
        parent.itemDectionGroup.alpha = (0.0f);
        parent.itemDectionGroup.visible = (true);
        Time2Progress timer = new Time2Progress(0.5f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(0.0f, 1.0f);

        while (timer.isRunning)
        {
            parent.itemDectionGroup.alpha = (alphaAnim.GetNowValue(timer.progress));
            yield return 0;
        }
    }

    /// <summary>
    /// Fades out whichever item windows are visible over a 0.5 timer, leaving the loop early when
    /// neither is, and finally hides both groups.
    /// </summary>
    IEnumerator CloseItemWindow()
    {
        Time2Progress timer = new Time2Progress(0.5f);
        Progress2Value<float> alphaAnim = new Progress2Value<float>(1.0f, 0.0f);

        parent.itemSelectGroup.GetChildObjects();
        parent.itemDectionGroup.GetChildObjects();

        while (timer.isRunning)
        {
            if (parent.itemSelectGroup.visible)
            {
                parent.itemSelectGroup.alpha = (alphaAnim.GetNowValue(timer.progress));
            }
            if (parent.itemDectionGroup.visible)
            {
                parent.itemDectionGroup.alpha = (alphaAnim.GetNowValue(timer.progress));
            }
            if (!parent.itemSelectGroup.visible&&!parent.itemDectionGroup.visible)
            {
                break;
            }
            yield return 0;
        }

        parent.itemSelectGroup.visible = (false);
        parent.itemDectionGroup.visible = (false);
    }

    /// <summary>
    /// Order matters: items are disabled first, then windows close, then the button fades and ends
    /// locked behind an opaque overlay.
    /// </summary>
    IEnumerator EndSelectItem()
    {
        SetItem(Items.None);
        yield return StartCoroutine(CloseItemWindow());

        yield return StartCoroutine(DisableItemButton());
        parent.itemButton.buttonEnabled = (false);
        parent.inactiveItemButton.alpha = ((1.0f));
    }

    IEnumerator EndSelectStamp()
    {
        parent.stampButton.buttonEnabled = (false);
        parent.inactiveStampButton.alpha = ((1.0f));

        // スタンプが選択されているならスタンプを表示
        if (stampPopup.useItem > 0)
        {
            // Builds package 1 with a locale table and shows the selected stamp (useItem) through
            // stampShowSelf using 60f as the first argument.
            StampInfo tutStampInfo = new StampInfo();
            tutStampInfo.PkgID = 1;
            System.Collections.Hashtable localeHash = new System.Collections.Hashtable();
            localeHash["en"] = "en";
            localeHash["jp"] = "ja";
            localeHash["ko"] = "ko";
            tutStampInfo.LocaleHashTable = localeHash;
            stampShowSelf.Show(60f, new StampItem(tutStampInfo, stampPopup.useItem, 1, "2", true, 640, 110));
        }

        yield return 0;
    }

    /// <summary>
    /// These public callbacks only raise flags; the matching wait loops in StartSelectItem and
    /// StartSelectStamp react on their next frame.
    /// </summary>
    public void ItemButtonClick()
    {
        isItemButtonClick = true;
    }

    public void StampButtonClick()
    {
        isStampButtonClick = true;
    }

    public void ItemSelected()
    {
        isItemSelected = true;
    }

    public void ItemDecision()
    {
        isItemDecision = true;
    }
    #endregion

    #region チュートリアルレベルテキスト関連のメソッド

    protected void SetFont(string strObjectName)
    {
        // Uses the current language; the overload below lets a caller pick the language the text
        // will actually be shown in.
        SetFont(strObjectName, LangManager.GetCurrentLanguage());
    }

    protected void SetFont(string strObjectName, NmLang languageType)
    {
        // ゲームオブジェクトを探す
        GameObject gameObj = GameObject.Find(strObjectName);
        // コンポーネントを得る
        TextMesh comp = (TextMesh)gameObj.GetComponent("TextMesh");
        comp.font = LangManager.GetFont(LangManager.FontFileSizeKind.Size20, languageType);
        // Copies the font atlas into the renderer's material, which the mesh needs to draw the new
        // font's glyphs.
        comp.renderer.material.mainTexture = comp.font.material.mainTexture;
    }

    protected void SetText(string strObjectName, string strText)
    {
        // ゲームオブジェクトを探す
        GameObject gameObj = GameObject.Find(strObjectName);
        // コンポーネントを得る
        TextMesh comp = (TextMesh)gameObj.GetComponent("TextMesh");
        comp.text = strText;
    }

    protected void SetLabelTexturePath(string strObjectName, LangMsg langMsgId)
    {
        // ゲームオブジェクトを探す
        GameObject gameObj = GameObject.Find(strObjectName);
        // コンポーネントを得る
        GUILabelScript comp = (GUILabelScript)gameObj.GetComponent("GUILabelScript");
        // Uses the normal texture path of the localized wording for the current language.
        comp.texturePath = LangManager.GetWordingData(langMsgId).GetNormalTexturePath(LangManager.GetCurrentLanguage());
    }

    protected void SetButtonTexturePath(string strObjectName, LangMsg langMsgId)
    {
        // ゲームオブジェクトを探す
        GameObject gameObj = GameObject.Find(strObjectName);
        // コンポーネントを得る
        GUIButtonScript comp = (GUIButtonScript)gameObj.GetComponent("GUIButtonScript");
        // Sets both the normal and the pushed texture so the button's states follow the current
        // language.
        comp.normalTexturePath = LangManager.GetWordingData(langMsgId).GetNormalTexturePath(LangManager.GetCurrentLanguage());
        comp.overTexturePath = LangManager.GetWordingData(langMsgId).GetPushTexturePath(LangManager.GetCurrentLanguage());
    }

    public static void SetButtonSize(string strObjectName)
    {
        // ゲームオブジェクトを探す
        GameObject gameObj = GameObject.Find(strObjectName);
        // コンポーネントを得る
        GUIButtonScript comp = (GUIButtonScript)gameObj.GetComponent("GUIButtonScript");
        // Fixed 195 by 65 size, shared by the Next, Start and OK buttons.
        comp.textureSize = new Vector2(195, 65);
    }

    /// <summary>
    /// Titleがゲームオブジェクトにアタッチされていないとエラーなのだよ
    /// </summary>
    /// <param name="level"></param>
    protected void SetButtonInfo(TutorialLevel level)
    {
        // Stores the level in thisLevel and fills every localized text, font and texture of this
        // level's screen; the two tables hold the name digit and the Japanese title offset for
        // each level.
        Dictionary<TutorialLevel, string> dicLevel = new Dictionary<TutorialLevel, string>();
        dicLevel.Add(TutorialLevel.One, "1");
        dicLevel.Add(TutorialLevel.Two, "2");
        dicLevel.Add(TutorialLevel.Three, "3");
        dicLevel.Add(TutorialLevel.Four, "4");
        dicLevel.Add(TutorialLevel.Five, "5");
        dicLevel.Add(TutorialLevel.Six, "6");
        dicLevel.Add(TutorialLevel.Seven, "7");
        dicLevel.Add(TutorialLevel.Eight, "8");

        Dictionary<TutorialLevel, int> dicPos = new Dictionary<TutorialLevel, int>();
        dicPos.Add(TutorialLevel.One, -55);
        dicPos.Add(TutorialLevel.Two, -65);
        dicPos.Add(TutorialLevel.Three, -65);
        dicPos.Add(TutorialLevel.Four, -65);
        dicPos.Add(TutorialLevel.Five, -55);
        dicPos.Add(TutorialLevel.Six, -55);
        dicPos.Add(TutorialLevel.Seven, -65);
        dicPos.Add(TutorialLevel.Eight, -65);

        thisLevel = level;

        // For level Three this gives "Level 3 Level Text" and "Tutorial_Level3_Level"; Enum.Parse
        // throws if the LangMsg member is missing.
        string objectName = string.Format("Level {0} Level Text", dicLevel[level]);
        LangMsg msgId = (LangMsg)System.Enum.Parse(typeof(LangMsg), string.Format("Tutorial_Level{0}_Level", dicLevel[level]));
        // Built from (int)level rather than dicLevel; both give the same digit because the enum
        // starts at 1.
        string title = string.Format("Level {0} Title Text", ((int)level).ToString());
        LangMsg titleId = (LangMsg)System.Enum.Parse(typeof(LangMsg), string.Format("Tutorial_Level{0}_Title", dicLevel[level]));
        // The font follows the language this message is shown in, which GetUseLanguageType can
        // report as differing from the current language.
        SetFont(objectName, LangManager.GetUseLanguageType(msgId));
        SetText(objectName, LangManager.GetWording(msgId));

        if (LangManager.GetCurrentLanguage() == NmLang.Japanese)
        {
            // Only in Japanese, passes -55 or -65 from dicPos as the second coordinate and leaves
            // the other coordinates null.
            GameObjectEditor.SetPosition(title, null, dicPos[level], null);
        }

        SetFont(title, LangManager.GetUseLanguageType(titleId));
        titleText.text = LangManager.GetWording(titleId);

        SetFont("Title Text");
        SetLabelTexturePath("Level Label", LangMsg.Tutorial_LevelLabel);
        SetButtonTexturePath("Menu Button", LangMsg.Tutorial_Menu_Button);
        SetLabelTexturePath("Menu Label", LangMsg.Tutorial_Menu_Label);

        SetFont("Tutorial Text");
        SetText("Tutorial Text", LangManager.GetWording(LangMsg.Turorial_Operation_Explain));

        SetFont("Use Text");
        SetFont("Use Item Text");
        SetText("Use Item Text", LangManager.GetWording(LangMsg.Item_Common_Use_Message));

        SetButtonTexturePath("Next Button", LangMsg.Tutorial_Next_Button);
        SetButtonSize("Next Button");
        SetButtonTexturePath("Start Button", LangMsg.Tutorial_Start_Button);
        SetButtonSize("Start Button");
        SetButtonSize("OK Button");
        GameObjectEditor.SetTargetNumberPositionX();
    }
    #endregion
}
