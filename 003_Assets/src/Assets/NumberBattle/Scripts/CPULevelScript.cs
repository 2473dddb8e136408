/*
 * Draws a Unity immediate-mode GUI screen where the player picks a three- or four-digit battle and
 * then a CPU opponent level, and starts an offline battle or a quest step from that choice. OnGUI
 * splits the screen into a digit band, a body and a footer. The digit choice is kept in
 * practiceBattleLevel, which gates the level buttons and picks the room code passed to
 * ChangeScene. In play-cycle mode the normal screen is drawn disabled under a dim overlay, and
 * HandleQuest draws a guided path whose parts appear as popup coroutines set their flags. Blink
 * and arrow coroutines only update fields that the draw code reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Ms;

/// <summary>
/// CPULevelScriptのクラスです。
/// </summary>
public class CPULevelScript : MonoBehaviour {

    /// CPULevelScript内のローカル定数

    /// ヘッダの高さ
    private int HeaderHeight = 70;

    /// 数字部分の高さ
    private int DigitHeight = 240;

    /// フッタの高さ
    private int FooterHeight = 300;

    /// シーンチェンジャー
    private SceneChanger comSceneChanger = null;

    /// Numer0n用の設定
    private Numer0nSetting comNmSetting = null;

    /// @brief クエスト情報ポップアップ
    private QuestInfoPopup comQuestInfoPopup = null;

    /// @brief 黒背景テクスチャ
    private Texture2D texBack = null;

    /// BGM再生用
    public AudioSource gAudio = null;

    /// <summary>
    /// Seconds shown in the footer as play time. Awake sets 20, and Start replaces it outside
    /// play-cycle mode.
    /// </summary>
    int intSetNumberTime;

    /// <summary>
    /// Vertical offset of the quest arrow, kept between 0 and 10 by ArrowAnimCoroutine.
    /// </summary>
    float arrowDeltaY = 10f;

    /// <summary>
    /// Stays None until a digit button is pressed. While it is None the CPU level buttons are
    /// disabled, and no code sets it back to None.
    /// </summary>
    BattleLevel practiceBattleLevel = BattleLevel.None;

    /// <summary>
    /// Set true once the first quest popup closes and false when the three-digit quest button is
    /// pressed. While true, HandleQuest draws the digit band and its arrow.
    /// </summary>
    bool bolBattleLevelAnimation = false;

    /// <summary>
    /// Set true only after both CPU-type popups are closed. It gates the quest body and its arrow.
    /// </summary>
    bool bolCPUTypeAnimation = false;

    /// <summary>
    /// Flipped every 0.5 seconds by BlinkCoroutine.
    /// </summary>
    bool bolBlink = false;

    /// <summary>
    /// Direction of the arrow bounce. True lowers arrowDeltaY, so the arrow moves up the screen.
    /// </summary>
    bool bolArrowUp = false;

    /// <summary>
    /// バトルのレベルです。
    /// </summary>
    enum BattleLevel{
        /// <summary>
        /// 指定なしです。
        /// </summary>
        None = 0,
        /// <summary>
        /// 三桁のバトルです。
        /// </summary>
        Three = 1,
        /// <summary>
        /// 四桁のバトルです。
        /// </summary>
        Four = 2,
    }

    /// <summary>
    /// 利用するインスタンスの参照などを取得します。
    /// </summary>
    void Awake()
    {
        // コンポーネントを取得
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
        // The as-casts leave null when a component is missing. Start reads comNmSetting and the
        // quest coroutines call comQuestInfoPopup without checks, so both must be on this
        // GameObject.
        comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
        comQuestInfoPopup = GetComponent("QuestInfoPopup") as QuestInfoPopup;
        // 黒背景テクスチャを初期化する
        texBack = new Texture2D(1, 1);
        // One black pixel at 70% alpha. HandleQuest stretches it over the whole client area to dim
        // the disabled screen. Apply uploads the pixel change so it can be drawn.
        texBack.SetPixel(0, 0, new Color(0f, 0f, 0f, 0.7f));
        texBack.Apply();

        // Fallback play time, kept only in play-cycle mode, where Start does not overwrite it.
        intSetNumberTime = (int)20.0f;

        practiceBattleLevel = BattleLevel.None;
    }

    /// <summary>
    /// BGM再生状態及び言語リソースの初期化在呼出を行います。
    /// </summary>
    void Start()
    {
        // 再生タイプ
        gAudio.GetComponent<AudioSource>().mute = !comNmSetting.EnableBGM;

        Effect.SetLanguage (LangManager.GetCurrentLanguage().ToString());

        // These coroutines run until this component is disabled or destroyed. The blink and arrow
        // loops never end on their own.
        StartCoroutine(CallCameraRotate ());
        StartCoroutine (BlinkCoroutine ());
        StartCoroutine (ArrowAnimCoroutine ());
        if (!Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode) {
            var setting = Numer0nSystem.Instance.MsManager.MsGameSetting;
            // The setting is divided by 1000 with integer truncation. The default 10000 gives 10,
            // and a stored 15500 would give 15.
            intSetNumberTime = setting.GetIntValue("10001", 10000) / 1000;
        }
        if (Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode) {
            // Only in play-cycle mode does the popup sequence run; it eventually sets the flags
            // HandleQuest draws from.
            StartCoroutine (ShowQuestInfoBattleLevelCoroutine ());
        }
    }

    /// <summary>
    /// カメラを回転をさせた後カードを表へ返します。
    /// </summary>
    IEnumerator CallCameraRotate() {
        // Waiting for the end of the first frame starts the camera effect only after the scene has
        // rendered once.
        yield return new WaitForEndOfFrame ();
        Effect.BattleStart.CameraRotate.StartEffect ();
        Effect.Card.SetDigitCount (0);
    }

    /// <summary>
    /// 画面表示を行います。
    /// </summary>
    void OnGUI()
    {
        // Matrix4x4を使って画面の解像度を指定した領域にあわせる -------- (1)
        GUI.matrix = CommonFunc.GetClientMatrix();

        // 標準スクロールバー無し
        GUI.skin.horizontalScrollbar = null;
        GUI.skin.horizontalScrollbarThumb = null;
        GUI.skin.verticalScrollbar = null;
        GUI.skin.verticalScrollbarThumb = null;

        // In play-cycle mode the normal controls are drawn but cannot be clicked. HandleQuest sets
        // GUI.enabled back to true for its own controls.
        GUI.enabled = !Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode;

        GUI.BeginGroup(new Rect (0, 0, CommonFunc.ClientWidth, DigitHeight));
        DrawBattleDigit ();
        GUI.EndGroup();

        // The body takes whatever height is left between the 240-pixel digit band and the
        // 300-pixel footer. For example, a client height of 1136 gives a body 596 pixels tall.
        GUI.BeginGroup(new Rect (0, DigitHeight, CommonFunc.ClientWidth, CommonFunc.ClientHeight - (DigitHeight + FooterHeight)));
        DrawBody ();
        GUI.EndGroup();

        // DrawBody can leave GUI.enabled false. Resetting it here keeps the footer and its back
        // button usable whenever play-cycle mode is off.
        GUI.enabled = !Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode;
        
        GUI.BeginGroup(new Rect(0, CommonFunc.ClientHeight - FooterHeight, CommonFunc.ClientWidth, FooterHeight));
        DrawFooter();
        GUI.EndGroup();

        // This is drawn last, so the overlay and quest controls appear above the disabled normal
        // screen.
        if (Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode) {
            HandleQuest ();
        }
    }

    /// <summary>
    /// Uses the same group rectangles as the normal screen, so the quest buttons sit exactly over
    /// the controls they stand in for.
    /// </summary>
    private void HandleQuest(){
        GUI.enabled = true;
        GUI.DrawTexture(new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight), texBack);
        if (bolBattleLevelAnimation) {
            GUI.BeginGroup (new Rect (0, 0, CommonFunc.ClientWidth, DigitHeight));
            DrawBattleDigitForQuest ();
            GUI.EndGroup ();
        } 
        if (bolCPUTypeAnimation) {
            GUI.BeginGroup (new Rect (0, DigitHeight, CommonFunc.ClientWidth, CommonFunc.ClientHeight - (DigitHeight + FooterHeight)));
            DrawBodyForQuest ();
            GUI.EndGroup ();
        }
    }

    /// <summary>
    /// ボディ部分の描画を行います。
    /// </summary>
    private void DrawBody() {
        var app = Numer0nSystem.Numer0nApp;
        LangManager.Draw(LangMsg.MSG_CHOICE_LEVEL, CommonFunc.ClientWidth / 2, 0, true, TextAnchor.UpperCenter);
        // The level buttons turn off when no digit count is chosen, fewer than 1 ticket remains,
        // or fewer than 10 chips remain. The 10 chips match the chip value passed to ChangeScene.
        // Disabled labels also render greyed out.
        if (practiceBattleLevel == BattleLevel.None || app.PlayerInfo.Ticket < 1 || app.PlayerInfo.Chip < 10) {
            GUI.enabled = false;
        }
        // The first button's size sets all six slots in three columns: center minus 1.5w minus 30,
        // center minus 0.5w, and center plus 0.5w plus 30. With w = 200 and a center of 540, that
        // is 210, 440 and 670, leaving 30-pixel gaps.
        var width = LangManager.GetTextureWidth (LangMsg.SE_CPU_LEVEL_0);
        var height = LangManager.GetTextureHeight (LangMsg.SE_CPU_LEVEL_0);
        var top = 40;
        LangManager.DrawLabel(LangMsg.CPU_LEVEL_LIST_TEXT_1, 0, top);
        top += LangManager.GetTextureHeight (LangMsg.CPU_LEVEL_LIST_TEXT_1) + 5;
        if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_0, CommonFunc.ClientWidth / 2 - (int)(width * 1.5f) - 30, top)) {
            // The first argument is the CPU level, from 1 to 6. The room code is "0001" for three
            // digits and "4001" otherwise.
            ChangeScene (1, (practiceBattleLevel == BattleLevel.Three ? "0001" : "4001"), 10);
        }
        // Levels unlock at player level 5, 10, 15, 20 and 25. Below each threshold, a lock label
        // takes the button's place.
        if (app.PlayerInfo.Level >= 5) {
            if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_1, CommonFunc.ClientWidth / 2 - (int)(width * 0.5f), top)) {
                ChangeScene(2, (practiceBattleLevel == BattleLevel.Three ? "0001" : "4001"), 10);
            }
        } else {
            LangManager.DrawLabel(LangMsg.SE_CPU_LEVEL_LOCK_1, CommonFunc.ClientWidth / 2 - (int)(width * 0.5f), top);
        }
        if (app.PlayerInfo.Level >= 10) {
            if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_2, CommonFunc.ClientWidth / 2 + (int)(width * 0.5f) + 30, top)) {
                ChangeScene (3, (practiceBattleLevel == BattleLevel.Three ? "0001" : "4001"), 10);
            }
        } else {
            LangManager.DrawLabel(LangMsg.SE_CPU_LEVEL_LOCK_2, CommonFunc.ClientWidth / 2 + (int)(width * 0.5f) + 30, top);
        }
        // Moves down to the second row, 10 pixels below the first row's buttons.
        top += height + 10;
        if (app.PlayerInfo.Level >= 15) {
            if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_3, CommonFunc.ClientWidth / 2 - (int)(width * 1.5f) - 30, top)) {
                ChangeScene (4, (practiceBattleLevel == BattleLevel.Three ? "0001" : "4001"), 10);
            }
        } else {
            LangManager.DrawLabel(LangMsg.SE_CPU_LEVEL_LOCK_3, CommonFunc.ClientWidth / 2 - (int)(width * 1.5f) - 30, top);
        }
        if (app.PlayerInfo.Level >= 20) {
            if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_4, CommonFunc.ClientWidth / 2 - (int)(width * 0.5f), top)) {
                ChangeScene (5, (practiceBattleLevel == BattleLevel.Three ? "0001" : "4001"), 10);
            }
        } else {
            LangManager.DrawLabel(LangMsg.SE_CPU_LEVEL_LOCK_4, CommonFunc.ClientWidth / 2 - (int)(width * 0.5f), top);
        }
        if (app.PlayerInfo.Level >= 25) {
            if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_5, CommonFunc.ClientWidth / 2 + (int)(width * 0.5f) + 30, top)) {
                ChangeScene (6, (practiceBattleLevel == BattleLevel.Three ? "0001" : "4001"), 10);
            }
        } else {
            LangManager.DrawLabel(LangMsg.SE_CPU_LEVEL_LOCK_5, CommonFunc.ClientWidth / 2 + (int)(width * 0.5f) + 30, top);
        }
        top += height + 10;
        LangManager.DrawLabel(LangMsg.CPU_LEVEL_LIST_TEXT_2, 0, top);
    }

    /// <summary>
    /// Records quest progress as level 2 on the Facebook quest profile or the Numer0n one,
    /// depending on the quest user type.
    /// </summary>
    private void UpdateQuestLevel() {
        if (comNmSetting.QuestUserType == QuestUserType.Facebook) {
            comNmSetting.FacebookQuestLevel = 2;
        }
        else{
            comNmSetting.Numer0nQuestLevel = 2;
        }
    }

    /// <summary>
    /// Offers only the first CPU button. Pressing it saves quest progress and loads "QuestLevel"
    /// instead of starting a battle. The invisible first label row is still counted so the button
    /// lines up with the disabled one below it.
    /// </summary>
    private void DrawBodyForQuest(){
        LangManager.Draw(LangMsg.MSG_CHOICE_LEVEL, CommonFunc.ClientWidth / 2, 0, true, TextAnchor.UpperCenter);

        var width = LangManager.GetTextureWidth (LangMsg.SE_CPU_LEVEL_0);
        var height = LangManager.GetTextureHeight (LangMsg.SE_CPU_LEVEL_0);
        var top = 40;

        top += LangManager.GetTextureHeight (LangMsg.CPU_LEVEL_LIST_TEXT_1) + 5;
        if (LangManager.DrawButton (LangMsg.SE_CPU_LEVEL_0, CommonFunc.ClientWidth / 2 - (int)(width * 1.5f) - 30, top)) {
            UpdateQuestLevel();
            comSceneChanger.Change ("QuestLevel");
        }
        if (bolCPUTypeAnimation) {
            // The arrow hovers about 74 pixels above the button row and bobs by arrowDeltaY.
            DrawAnimatedArrow (CommonFunc.ClientWidth / 2 - width - 30 - 32, top +  arrowDeltaY - 74);
        }
    }

    /// <summary>
    /// バトルの桁数を描画します。
    /// </summary>
    private void DrawBattleDigit() {
        DrawHeader ();
        var width = LangManager.GetTextureWidth (LangMsg.CPU_DESC_TEXT_3_DIGIT);
        // In each state the current choice is drawn as a _SELECTED button whose click is ignored,
        // so only the other option can change the value.
        if (practiceBattleLevel == BattleLevel.None) {
            if (LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_3_DIGIT, CommonFunc.ClientWidth / 2 - width - 30, HeaderHeight)) {
                practiceBattleLevel = BattleLevel.Three;
            }
            if (LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_4_DIGIT, CommonFunc.ClientWidth / 2 + 30, HeaderHeight)) {
                practiceBattleLevel = BattleLevel.Four;
            }
        } else if (practiceBattleLevel == BattleLevel.Three) {
            if (LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_4_DIGIT, CommonFunc.ClientWidth / 2 + 30, HeaderHeight)) {
                practiceBattleLevel = BattleLevel.Four;
            }
            LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_3_DIGIT_SELECTED, CommonFunc.ClientWidth / 2 - width - 30, HeaderHeight);
        } else {
            if (LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_3_DIGIT, CommonFunc.ClientWidth / 2 - width - 30, HeaderHeight)) {
                practiceBattleLevel = BattleLevel.Three;
            }
            LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_4_DIGIT_SELECTED, CommonFunc.ClientWidth / 2 + 30, HeaderHeight);
        }
    }
    
    /// <summary>
    /// バトルの桁数を描画します。
    /// </summary>
    private void DrawBattleDigitForQuest() {
        DrawHeader ();

        var width = LangManager.GetTextureWidth (LangMsg.CPU_DESC_TEXT_3_DIGIT);
        var height = LangManager.GetTextureHeight (LangMsg.CPU_DESC_TEXT_3_DIGIT);
        // Only the three-digit option is offered. Clearing bolBattleLevelAnimation makes
        // HandleQuest stop drawing this band, so the press cannot start the next coroutine twice.
        if (LangManager.DrawButton(LangMsg.CPU_DESC_TEXT_3_DIGIT, CommonFunc.ClientWidth / 2 - width - 30, HeaderHeight)) {
            practiceBattleLevel = BattleLevel.Three;
            bolBattleLevelAnimation = false;
            StartCoroutine (ShowQuestInfoCPUTypeCoroutine ());
        }
        if (bolBattleLevelAnimation) {
            DrawAnimatedArrow (CommonFunc.ClientWidth / 2 - width / 2 - 30 - 32, 0 + arrowDeltaY);
            if (bolBlink) {
                DrawAnimatedBox (CommonFunc.ClientWidth / 2 - width - 30, HeaderHeight, width, height);
            }
        }
    }

    /// <summary>
    /// シーンを変更します。
    /// </summary>
    /// <param name="level">レベル</param>
    /// <param name="room">部屋</param>
    /// <param name="chip">チップ</param>
    private void ChangeScene(int level, string room, int chip) {
        // Builds the room from the room code and chip count, wraps it in a normal battle, and
        // switches the app to offline mode at the chosen CPU level. The battle then reaches the
        // Battle scene through RelayObject, which is assigned before the change is requested.
        var app = Numer0nSystem.Numer0nApp;
        var roomInfo = new RoomInfo (room, chip);
        var battleInfo = BattleInfo.CreateNormalBattle (roomInfo);
        app.SetOfflineNumer0nMode (level);
        comSceneChanger.RelayObject = battleInfo;
        comSceneChanger.Change ("Battle");
    }

    /// <summary>
    /// ヘッダを描画します。
    /// </summary>
    private void DrawHeader() {
        LangManager.Draw(LangMsg.CPU_DESC_TEXT_1, CommonFunc.ClientWidth / 2, 30, true, TextAnchor.UpperCenter);
    }

    /// <summary>
    /// フッダを描画します。
    /// </summary>
    private void DrawFooter() {
        // Per-language offsets that line up the time number with the title image. The current
        // language must be one of these three keys, or the indexer throws KeyNotFoundException.
        Dictionary<NmLang, int> adjustX = new Dictionary<NmLang, int>() {
            { NmLang.English, 0 },
            { NmLang.Japanese, -115 },
            { NmLang.Korean, 10}
        };

        Dictionary<NmLang, int> adjustY = new Dictionary<NmLang, int>() {
            { NmLang.English, 0 },
            { NmLang.Japanese, -5 },
            { NmLang.Korean, -1}
        };

        var playerInfo = Numer0nSystem.Numer0nApp.PlayerInfo;
        var startX = CommonFunc.ClientWidth / 2;
        LangManager.Draw(LangMsg.SE_PLAY_TIME_TITLE, startX, 5, true, TextAnchor.UpperCenter);
        // The number is drawn in orange at size 21. In English it sits at center minus 55, y 6; in
        // Japanese at center minus 170, y 1.
        LangManager.DrawText(intSetNumberTime.ToString(), NmLang.Japanese, 21, startX - 55 + adjustX[LangManager.GetCurrentLanguage()], 6 + adjustY[LangManager.GetCurrentLanguage()], new Color(1.0f, 0.5f, 0.0f, 1.0f), true);
        DrawCommon.DrawGold(playerInfo.Gold, FooterHeight);
        DrawCommon.DrawTicket(playerInfo.Ticket, FooterHeight);
        DrawCommon.DrawChip(playerInfo.Chip, FooterHeight);
        var center = LangManager.GetCenter(LangMsg.SE_BACK);
        // Puts the back button 20 pixels above the bottom edge of the footer group, keeping the
        // centered x from GetCenter.
        center.y = FooterHeight - 20 - center.height;
        if (LangManager.Draw(LangMsg.SE_BACK, (int)center.x, (int)center.y, true))
        {
            comSceneChanger.Change("MainMenu");
        }
    }

    private void DrawAnimatedArrow(float x, float y){
        // The arrow texture is loaded from Resources on each call and drawn at 64 by 64 pixels.
        GUI.DrawTexture (new Rect (x, y, 64, 64), (Texture2D)Resources.Load ("tutorial/UserJoinTutorial/itemArrow")); 
    }

    private void DrawAnimatedBox(float x, float y, float w, float h){
    }

    /// <summary>
    /// Toggles bolBlink twice a second for as long as the coroutine runs.
    /// </summary>
    IEnumerator BlinkCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            bolBlink = !bolBlink;
        }
    }

    /// <summary>
    /// The arrow moves 2 pixels every 0.1 seconds. Starting at 10 while moving down, the first step
    /// gives 12, which is clamped to 10 and reverses direction. The offset then runs 8, 6, 4, 2, 0
    /// and back, a full bounce taking about one second.
    /// </summary>
    IEnumerator ArrowAnimCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (bolArrowUp) {
                arrowDeltaY -= 2;
            } else {
                arrowDeltaY += 2;
            }
            if (arrowDeltaY >= 10) {
                bolArrowUp = true;
                arrowDeltaY = 10;
            }
            if (arrowDeltaY <= 0) {
                bolArrowUp = false;
                arrowDeltaY = 0;
            }
        }
    }

    /// <summary>
    /// Shows the first quest message after 0.5 seconds and polls once per frame until it closes,
    /// then reveals the digit band and arrow.
    /// </summary>
    IEnumerator ShowQuestInfoBattleLevelCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        comQuestInfoPopup.Show(LangMsg.QUEST_PRACTICE_MODE_1);
        while (comQuestInfoPopup.Visible) {
            yield return new WaitForSeconds(0);
        }
        bolBattleLevelAnimation = true;
    }

    /// <summary>
    /// Shows two messages in a row, 0.5 seconds apart, each waiting until the previous one is
    /// hidden. The second is sized at 1.35 times the height of the CPU_DESC_TEXT_3 image. Only
    /// after both close does the quest body appear.
    /// </summary>
    IEnumerator ShowQuestInfoCPUTypeCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        comQuestInfoPopup.Show(LangMsg.QUEST_PRACTICE_MODE_2, -1, -1, QuestInfoPopup.BGWindow.MENU, QuestInfoPopup.WindowType.YES_ONLY, TextAnchor.MiddleLeft);
        while (comQuestInfoPopup.Visible) {
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(0.5f);
        comQuestInfoPopup.Show(LangMsg.QUEST_PRACTICE_MODE_3, -1, (int)(LangManager.GetTextureHeight(LangMsg.CPU_DESC_TEXT_3) * 1.35f), QuestInfoPopup.BGWindow.MENU, QuestInfoPopup.WindowType.OK_ONLY, TextAnchor.MiddleCenter);
        while (comQuestInfoPopup.Visible) {
            yield return new WaitForSeconds(0);
        }
        bolCPUTypeAnimation = true;
    }
}
