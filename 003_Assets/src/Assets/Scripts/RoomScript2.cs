/*
 * Shows the room-selection screen. The header lets the player pick a three-digit or four-digit
 * battle level. The body is a scrollable two-column grid of bet rooms, filtered by that level and
 * by normal or friend mode. The footer shows the set time, the player's gold, tickets and chips,
 * and a back button. Start reads the mode from the scene relay object, builds the filtered room
 * list and hooks the server-disconnect callback. OnGUI then redraws header, body and footer every
 * frame, and picking an affordable room hands a battle or the room itself to the next scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Ms;
using UnityEngine;

public class RoomScript2 : MonoBehaviour
{
    /// <summary>
    /// Header and footer are both 300 units high, and the body takes whatever height is left
    /// between them.
    /// </summary>
    private const int HeaderHeight = 300;
    private const int FooterHeight = HeaderHeight;
    /// <summary>
    /// Vertical step between rows of room icons; two icons share each row.
    /// </summary>
    private const int RoomIconDrawHeight = 200;
    private RoomMode roomMode;
    /// <summary>
    /// Rebuilt by PopulateRoomInfoArray; its indices are what SetRoomInfo and DrawRoomIcon read.
    /// </summary>
    private RoomInfo[] roomInfos;
    public AudioSource gAudio;
    private SceneChanger comSceneChanger;
    private Numer0nSetting comNmSetting;
    private MessageBox comMsgBox;
    private Texture2D texBack;
    /// <summary>
    /// Set only by the ServerDisconnect callback; OnGUI then disables the GUI and heads back to
    /// Login.
    /// </summary>
    private bool bolServerDisconnect;
    private Rect recBodyArea = new Rect();
    /// <summary>
    /// Same size as recBodyArea but at y 0, because it is used inside the body group where
    /// positions are already relative to that group.
    /// </summary>
    private Rect recBodyAreaScroll = new Rect();
    /// <summary>
    /// Full height of the room list, so the scroll view knows how far it can scroll.
    /// </summary>
    private Rect recBodyContents = new Rect();
    /// <summary>
    /// Swipe delta sampled in Update; DrawBody adds it to the list position and decays it, and a
    /// nonzero y blocks room taps.
    /// </summary>
    private Vector2 vecMoveVolume = new Vector2();
    private Vector2 vecListPosition = new Vector2();
    private GUIStyle Font21Left;
    private int intSetNumberTime;
    private Metaps objMetaps;
    private RewardConfirmPopup comRewardPopup;

    private readonly StyleName[] snBetNum = new[] { StyleName.price6_0, StyleName.price6_1, StyleName.price6_2, StyleName.price6_3, StyleName.price6_4, StyleName.price6_5, StyleName.price6_6, StyleName.price6_7, StyleName.price6_8, StyleName.price6_9 };

    /// <summary>
    /// Indexed by a digit 0–9 to pick the image drawn for that digit of a bet amount.
    /// </summary>
    private readonly LangMsg[] betNumLangMsgId = new[] { LangMsg.Number0, LangMsg.Number1, LangMsg.Number2, LangMsg.Number3, LangMsg.Number4, LangMsg.Number5, LangMsg.Number6, LangMsg.Number7, LangMsg.Number8, LangMsg.Number9 };
    /// <summary>
    /// Starts as None, the enum default, until the player taps a digit button.
    /// </summary>
    private BattleLevel currentBattleLevel;
    private int DigitTitleHeight = 70;

    private enum BattleLevel
    {
        None,
        Three,
        Four,
    }

    private enum RoomMode
    {
        Normal,
        Friend,
    }

    void Awake()
    {
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
        comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
        comMsgBox = GetComponent("MessageBox") as MessageBox;
        comRewardPopup = GetComponent("RewardConfirmPopup") as RewardConfirmPopup;

        // A 1×1 half-transparent black texture that OnGUI stretches over the whole client area as
        // the backdrop.
        texBack = new Texture2D(1, 1);
        texBack.SetPixel(0, 0, new Color(0f, 0f, 0f, 0.5f));
        texBack.Apply();

        // For example, with a client height of 1280 the body starts at y 300 and is 680 high.
        recBodyArea = new Rect(0, HeaderHeight, CommonFunc.ClientWidth, CommonFunc.ClientHeight - HeaderHeight - FooterHeight);
        recBodyAreaScroll = recBodyArea;
        recBodyAreaScroll.y = 0;
    }

    /// <summary>
    /// Copies the app's room list, keeps friend rooms or non-friend rooms by mode, then filters by
    /// level, and sizes the scroll contents; it runs in Start and again whenever the level changes.
    /// </summary>
    private void PopulateRoomInfoArray()
    {
        var app = Numer0nSystem.Numer0nApp;
        var ri = new List<RoomInfo>(app.RoomInfo);
        if (roomMode == RoomMode.Normal)
        {
            ri.RemoveAll(ele => ele.RoomType == RoomType.FriendRoom);
        }
        else
        {
            ri.RemoveAll(ele => !(ele.RoomType == RoomType.FriendRoom));
        }

        if (currentBattleLevel == BattleLevel.Four)
        {
            // Four-digit rooms are recognised only by a room ID beginning with "4"; level None
            // takes the else branch, the same as Three.
            ri.RemoveAll(ele => !ele.RoomID.StartsWith("4"));
        }
        else
        {
            ri.RemoveAll(ele => ele.RoomID.StartsWith("4"));
        }
        roomInfos = ri.ToArray();
        // Two rooms per 200-unit row, plus 150 for a half-filled last row; for example, 5 rooms
        // give 2*200+150 = 550.
        var intContentsHeight = (ri.Count / 2) * RoomIconDrawHeight;
        if (ri.Count % 2 != 0) intContentsHeight += 150; //奇数ならもうひとつ
        recBodyContents = new Rect(recBodyAreaScroll.x, recBodyAreaScroll.y, recBodyAreaScroll.width, intContentsHeight);
    }

    private void Start()
    {
        gAudio.audio.mute = !comNmSetting.EnableBGM;

        // Only the exact string "FRIEND" selects friend mode; null or any other object gives
        // Normal.
        var strMessage = comSceneChanger.RelayObject as string;
        if (!string.IsNullOrEmpty(strMessage) && "FRIEND".Equals(strMessage))
        {
            roomMode = RoomMode.Friend;
        }
        else
        {
            roomMode = RoomMode.Normal;
        }
        // Cleared so the value is not read again by a later scene.
        comSceneChanger.RelayObject = null;

        PopulateRoomInfoArray();

        var app = Numer0nSystem.Numer0nApp;
        // The callback only sets a flag; the actual disconnect and scene change happen in OnGUI.
        app.ServerDisconnect = ServerDisconnect;

        var setting = Numer0nSystem.Instance.MsManager.MsGameSetting;
        // 登録したゲーム設定から、デフォルト値で設定時間を取得　ミリ秒/1000して秒取得
        intSetNumberTime = setting.GetIntValue("10001", 10000) / 1000;
        Font21Left = FontStyleManager.Create(
            FontType.Size21Bold,
            new Color(1f, 0.5f, 0f, 1f),
            TextAnchor.UpperCenter, TextClipping.Overflow);

        bolServerDisconnect = false;
        // Metaps exists only off Amazon, and every use of objMetaps in OnGUI and
        // DrawRoomForAndroid sits behind the same IsAmazon check.
        if (!Numer0nSystem.IsAmazon)
        {
            objMetaps = new GameObject("Metaps").AddComponent<Metaps>();
            objMetaps.Initialize(comRewardPopup);
        }

        Effect.BattleStart.CameraRotate.StartEffect();
    }

    private void Update()
    {
        // Samples the swipe over the body area once per frame for OnGUI to consume.
        vecMoveVolume = CommonFunc.GetSwipeVolume(recBodyArea);
    }

    private void OnGUI()
    {
        // Maps the fixed ClientWidth × ClientHeight coordinates used below onto the real screen.
        GUI.matrix = CommonFunc.GetClientMatrix();

        //背景色を描画
        GUI.DrawTexture(new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight), texBack);

        //通信エラー発生中はボタンを使用不可能にする
        if (bolServerDisconnect) GUI.enabled = false;

        // Input is also blocked while the Metaps result popup is showing.
        if (!Numer0nSystem.IsAmazon && objMetaps.IsEnableResultPopup()) GUI.enabled = false;

        //通信エラー発生
        if (bolServerDisconnect && comMsgBox.MessageBoxNum == 0 && !comSceneChanger.IsProcess)
        {
            // Waits until every message box is closed, and the IsProcess check stops Change from
            // being called again while a scene change is running.
            Numer0nSystem.Numer0nApp.Disconnect();
            comSceneChanger.Change("Login");
        }

        //GUI.skinのスクロールバーを非表示
        GUI.skin.horizontalScrollbar = null;
        GUI.skin.horizontalScrollbarThumb = null;
        GUI.skin.verticalScrollbar = null;
        GUI.skin.verticalScrollbarThumb = null;

        // Header, body and footer are drawn in separate groups, so each draw method uses
        // coordinates relative to its own group.
        GUI.BeginGroup(new Rect(0, 0, CommonFunc.ClientWidth, HeaderHeight));
        DrawBattleDigit();
        GUI.EndGroup();

        GUI.BeginGroup(recBodyArea);
        DrawBody();
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, CommonFunc.ClientHeight - FooterHeight, CommonFunc.ClientWidth, FooterHeight));
        DrawFooter();
        GUI.EndGroup();
    }

    private void DrawRoomTitle()
    {
        switch (roomMode)
        {
            case RoomMode.Normal:
                // The title sits at y 250 in the header, below the level buttons, and its text
                // depends on the room mode.
                LangManager.Draw(
                    LangMsg.Battle, CommonFunc.ClientWidth / 2, 250,
                    true, TextAnchor.UpperCenter);
                break;
            case RoomMode.Friend:
                LangManager.Draw(
                    LangMsg.FriendBattle, CommonFunc.ClientWidth / 2, 250,
                    true, TextAnchor.UpperCenter);
                break;
        }
    }

    private void DrawFooter()
    {
        // Turns input back on so the back button works even after a disconnect or when no level is
        // chosen; it stays on for the rest of this OnGUI pass.
        GUI.enabled = true;

        //セット数描画(言語によって数値直接指定の処理を入れる)
        var dict = new Dictionary<NmLang, int>();
        // Per-language x offset for the set-time number; the dictionary below holds the y offsets.
        dict.Add(NmLang.ENGLISH, 0);
        dict.Add(NmLang.JAPANESE, -115);
        dict.Add(NmLang.SCHINESE, 10);
        var dictLeft = new Dictionary<NmLang, int>();
        dictLeft.Add(NmLang.ENGLISH, 0);
        dictLeft.Add(NmLang.JAPANESE, -5);
        dictLeft.Add(NmLang.SCHINESE, -1);
        var info = Numer0nSystem.Numer0nApp.PlayerInfo;

        var x = CommonFunc.ClientWidth / 2;
        LangManager.Draw(LangMsg.Set, x, 5, true, TextAnchor.UpperCenter);
        // For example, in Japanese the number is drawn at x - 55 - 115 = x - 170 and y 6 - 5 = 1.
        LangManager.DrawText(intSetNumberTime.ToString(), NmLang.JAPANESE, 21, x - 55 + dict[LangManager.GetCurrentLanguage()], 6 + dictLeft[LangManager.GetCurrentLanguage()], new Color(1f, 0.5f, 0f, 1f), true);

        DrawCommon.DrawGold(info.Gold, 300);
        DrawCommon.DrawTicket(info.Ticket, 300);
        DrawCommon.DrawChip(info.Chip, 300);

        var rectBack = LangManager.GetCenter(LangMsg.ButtonBack);
        // Puts the back button's bottom edge at y 280 inside the 300-high footer.
        rectBack.y = 280 - rectBack.height;
        if (LangManager.Draw(LangMsg.ButtonBack, (int)rectBack.x, (int)rectBack.y, true))
        {
            comSceneChanger.Change("MainMenu");
        }

    }

    private void DrawBody()
    {
        if (currentBattleLevel == BattleLevel.None)
        {
            // With no level chosen, every room button is drawn disabled; this holds until
            // DrawFooter turns input back on.
            GUI.enabled = false;
        }

        if (roomInfos == null)
        {
            return;
        }

        // Inertial scrolling: the swipe delta is added, then shrunk to 80% each frame, so 50
        // becomes 40, then 32, and so on.
        vecListPosition += vecMoveVolume;
        vecMoveVolume.Scale(new Vector2(0.8f, 0.8f));
        //スクロールの描画開始
        vecListPosition = GUI.BeginScrollView(recBodyAreaScroll, vecListPosition, recBodyContents);

        // Off Amazon, and unless the reward given was free credit, the first grid slot holds the
        // offer-wall button.
        if (!Numer0nSystem.IsAmazon && Numer0nSystem.Numer0nApp.RewardInfo.gaveItemKind != RewardInfo.GaveItemKind.FreeCredit)
        {
            DrawRoomForAndroid();
        }
        else
        {
            DrawRoom();
        }

        // スクロールの終了宣言
        GUI.EndScrollView();
    }

    /// <summary>
    /// All three bet amounts must be covered, whatever the room's bet type.
    /// </summary>
    bool IsEnableRoomButton(RoomInfo roomInfo)
    {
        var info = Numer0nSystem.Numer0nApp.PlayerInfo;
        return info.Ticket >= roomInfo.BetTicket
          && info.Chip >= roomInfo.BetChip
          && info.Gold >= roomInfo.BetGold;
    }

    /// <summary>
    /// サーバー切断発生
    /// </summary>
    void ServerDisconnect()
    {
        bolServerDisconnect = true;
    }

    /// <summary>
    /// Picks the button image and the amount shown from the bet type; only gold rooms vary by mode,
    /// and any type other than gold or royal ticket is treated as chips.
    /// </summary>
    private void SetRoomInfo(out LangMsg langMsgId, out string strBet, int roomIndex)
    {
        if (roomInfos[roomIndex].RoomBetType == RoomBetType.Gold)
        {
            langMsgId = (roomMode == RoomMode.Friend) ? LangMsg.ButtonFriendBet : LangMsg.ButtonBet;
            strBet = roomInfos[roomIndex].BetGold.ToString();
        }
        else if (roomInfos[roomIndex].RoomBetType == RoomBetType.RoyalTicket)
        {
            langMsgId = LangMsg.ButtonTicketBet;
            strBet = roomInfos[roomIndex].BetTicket.ToString();
        }
        else
        {
            langMsgId = LangMsg.ButtonChipBet;
            strBet = roomInfos[roomIndex].BetChip.ToString();
        }
    }
    private void DrawRoomIcon(int intRoomIndex, LangMsg langMsgId, string strBet, int intLeft, int intTop)
    {
        Color color = GUI.color;
        bool isOK = IsEnableRoomButton(roomInfos[intRoomIndex]);

        // Every digit takes the width of the "0" image, so the total width is that width times the
        // number of digits.
        int intWidth = LangManager.GetTextureWidth(betNumLangMsgId[0]);
        int intMyWidth = intWidth * strBet.Length;
        if (!isOK)
        {
            // An unaffordable room is drawn at 40% opacity as a plain image that cannot be
            // pressed; its digits are still drawn below it.
            GUI.color = new Color(1f, 1f, 1f, 0.4f);
            LangManager.Draw(langMsgId, intLeft, intTop, LangManager.ImageDrawType.Normal, true);
        }
        else if (LangManager.Draw(langMsgId, intLeft, intTop, LangManager.ImageDrawType.Button, true) && vecMoveVolume.y == 0)
        {
            // Reached only when the button is pressed with no vertical swipe left, so a scroll is
            // not taken as a selection; normal rooms start a battle directly, while friend rooms
            // pass the room on to BattleRequest.
            if (roomMode == RoomMode.Normal)
            {
                var battleInfo = BattleInfo.CreateNormalBattle(roomInfos[intRoomIndex]);
                comSceneChanger.RelayObject = battleInfo;
                comSceneChanger.Change("Battle");
            }
            else
            {
                comSceneChanger.RelayObject = roomInfos[intRoomIndex];
                comSceneChanger.Change("BattleRequest");
            }
            // Returning here skips drawing the digits in the frame the scene change starts.
            return;
        }

        for (int i = 0; i < strBet.Length; i++)
        {
            string strBetTemp = strBet.Substring(i, 1);
            int intTmp = int.Parse(strBetTemp);
            // Digits are right-aligned to intLeft + 100; for example, with 20-wide digits and
            // "500" they start at intLeft + 40, + 60 and + 80, 115 below the icon top.
            var rect = new Rect(intLeft + 100 - intMyWidth + intWidth * i, intTop + 115, 32, 32);
            LangManager.Draw(betNumLangMsgId[intTmp], rect, true);
        }
        // Restores the colour so the 40% opacity does not spread to later controls.
        GUI.color = color;
    }

    private void DrawRoom()
    {
        int intCommonWidth = LangManager.GetTextureWidth(LangMsg.ButtonFriendBet);

        // Draws at most six rooms in three rows: even indices in the left column and odd indices
        // in the right, each 40 units from the centre.
        for (int intRoomIndex = 0; intRoomIndex < roomInfos.Length && intRoomIndex < 6; intRoomIndex++)
        {
            LangMsg langMsgId;
            string strBet;
            SetRoomInfo(out langMsgId, out strBet, intRoomIndex);

            int intTop = (intRoomIndex / 2) * RoomIconDrawHeight;
            int intLeft;
            if (intRoomIndex % 2 == 0)
            {
                intLeft = CommonFunc.ClientWidth / 2 - 40 - intCommonWidth;
            }
            else
            {
                intLeft = CommonFunc.ClientWidth / 2 + 40;
            }

            DrawRoomIcon(intRoomIndex, langMsgId, strBet, intLeft, intTop);
        }
    }

    private void DrawRoomForAndroid()
    {
        int intCommonWidth = LangManager.GetTextureWidth(LangMsg.ButtonFriendBet);

        // Slot 0 is the offer wall, and room i sits in slot i + 1, so at most five rooms are
        // shown.
        for (int intRoomIndex = 0; intRoomIndex < roomInfos.Length + 1 && intRoomIndex < 6; intRoomIndex++)
        {
            // Placeholder values for slot 0, which never uses them.
            LangMsg langMsgId = 0;
            string strBet = string.Empty;
            if (intRoomIndex != 0) SetRoomInfo(out langMsgId, out strBet, intRoomIndex - 1);
            int intTop = (intRoomIndex / 2) * RoomIconDrawHeight;
            int intLeft;
            if (intRoomIndex % 2 == 0)
            {
                intLeft = CommonFunc.ClientWidth / 2 - 40 - intCommonWidth;
            }
            else
            {
                intLeft = CommonFunc.ClientWidth / 2 + 40;
            }
            if (intRoomIndex == 0)
            {
                var info = Numer0nSystem.Numer0nApp.PlayerInfo; 
                // The offer-wall button is inset 18 and 14 units inside its slot.
                objMetaps.DrawOfferWallButtonRoomSelect(info.UserID, String.Empty, intLeft + 18, intTop + 14);
            }
            else
            {
                DrawRoomIcon(intRoomIndex - 1, langMsgId, strBet, intLeft, intTop);
            }

        }
    }

    private void DrawRoomForIOS()
    {
    }

    void OnDestroy()
    {
        texBack = null;

        // Releases the language images and unloads unused assets when the scene is torn down.
        LangManager.ReleaseAll();
        Resources.UnloadUnusedAssets();
    }

    private void DrawBattleLevelTitle()
    {
        LangManager.Draw(LangMsg.BattleLevelSelect, CommonFunc.ClientWidth / 2, 30, true, TextAnchor.UpperCenter);
    }

    private void DrawBattleDigit()
    {

        DrawBattleLevelTitle();
        DrawRoomTitle();

        var intCommonWidth = LangManager.GetTextureWidth(LangMsg.ButtonThreeDigit);

        // The current level is shown as a label and the other level as a button; with None, both
        // are buttons. Every switch rebuilds the room list.
        switch (currentBattleLevel)
        {
            case BattleLevel.None:
                if (LangManager.DrawButton(LangMsg.ButtonThreeDigit, CommonFunc.ClientWidth / 2 - intCommonWidth - 30, DigitTitleHeight))
                {
                    currentBattleLevel = BattleLevel.Three;
                    PopulateRoomInfoArray();
                }
                if (LangManager.DrawButton(LangMsg.ButtonFourDigit, CommonFunc.ClientWidth / 2 + 30, DigitTitleHeight))
                {
                    currentBattleLevel = BattleLevel.Four;
                    PopulateRoomInfoArray();
                }
                break;
            case BattleLevel.Three:
                if (LangManager.DrawButton(LangMsg.ButtonFourDigit, CommonFunc.ClientWidth / 2 + 30, DigitTitleHeight))
                {
                    currentBattleLevel = BattleLevel.Four;
                    PopulateRoomInfoArray();
                }
                LangManager.DrawLabel(LangMsg.ButtonToThreeDigitBattle, CommonFunc.ClientWidth / 2 - intCommonWidth - 30, DigitTitleHeight);
                break;
            case BattleLevel.Four:
                if (LangManager.DrawButton(LangMsg.ButtonThreeDigit, CommonFunc.ClientWidth / 2 - intCommonWidth - 30, DigitTitleHeight))
                {
                    currentBattleLevel = BattleLevel.Three;
                    PopulateRoomInfoArray();
                }
                LangManager.DrawLabel(LangMsg.ButtonToFourDigitBattle, CommonFunc.ClientWidth / 2 + 30, DigitTitleHeight);
                break;
        }
    }
}
