/*
 * Shows a sequence of reward pages in one popup that slides in from the right: a level-up page,
 * one page per bonus, one per earned title, and then an optional login notice. Show stores the
 * reward data and picks the first page through GetNextShowInfo. OnGUI then draws the current page
 * on every GUI pass, and the OK button advances to the next page, so one call to Show drives the
 * whole sequence. When no page remains, IsComplate becomes true and Visible false, which callers
 * can poll. Each page's item list is totalled into a GetItemInfo and drawn by DrawGetItemInfo in a
 * fixed row layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Numer0n.Core.App;

/// <summary>
/// 獲得ポップアップのビューエンジン定義クラスです。
/// </summary>
public class AcquistionPopup : MonoBehaviour
{
    /// <summary>
    /// Awakeメソッド
    /// </summary>
    void Awake()
    {
        // 終了していない
        IsComplate = false;

        // ポップアップは非表示
        Visible = false;

        // マスターデータは未設定
        bonusTitleInfo = null;

        // 表示情報は未設定
        showInfo = null;

        // フォント設定
        font = FontStyleManager.Create(FontType.Font34, Color.white, TextAnchor.MiddleLeft);
    }


    // Use this for initialization
    void Start()
    {
        // Numer0nSetting is expected on the same GameObject; its EnableSE value decides whether
        // the SE source is muted.
        comNmSetting = (GetComponent("Numer0nSetting") as Numer0nSetting);

        // 言語とメッセージ名を取得
        strLang = LangManager.GetCurrentLanguage().ToString();
        // Mute is set once here in Start, so a later change to the setting is not picked up by
        // this component.
        SE.audio.mute = !comNmSetting.EnableSE;
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region プロパティ
    /// <summary>
    /// 処理が終了したかどうかを示すフラグです。
    /// </summary>
    public bool IsComplate { get; set; }

    /// <summary>
    /// 表示・非表示状態を示すフラグです。
    /// </summary>
    public bool Visible { get; set; }
    #endregion プロパティ

    #region Show メソッド

    /// <summary>
    /// 獲得ポップアップを表示します。
    /// </summary>
    /// <param name="bti">ボーナスと称号の権利情報</param>
    /// <param name="playerInfo">プレイヤー情報</param>
    /// <param name="bolIsWin">タイトルページに戻る場合はtrue、ログインボーナスを受け取る場合はfalseが設定されている</param>
    public void Show(BonusTitleInfo bti, PlayerInfo playerInfo, bool bolIsWin)
    {
        // 終了していない
        IsComplate = false;

        // ポップアップ表示
        Visible = true;

        // ボーナスと称号権利情報を取得
        bonusTitleInfo = bti;

        // マスターログインボーナスフラグ
        bolLoginBonus = false;

        // プレイヤー情報を取得
        this.playerInfo = playerInfo;

        // 次表示する情報を取得
        showInfo = GetNextShowInfo(null);

        // 開始座標
        intWindowLeft = CommonFunc.ClientWidth;

        // SE再生
        bolSe = true;

        // The clip is loaded on every Show but only played later, from OnGUI, once the window
        // reaches its resting position.
        ac = Resources.Load("Sound/se_title_get") as AudioClip;

        // 表示する情報が無い場合はポップアップ表示しない
        if (showInfo == null)
        {
            // With no page to show, the popup finishes at once and OnGUI returns without drawing.
            IsComplate = true;
            Visible = false;
        }
    }
    #endregion Show メソッド

    /// <summary>
    /// Unity may call OnGUI several times per frame, once for each GUI event, so the slide, the
    /// sound trigger and the OK check advance per call rather than per frame.
    /// </summary>
    void OnGUI()
    {
        // Both checks are needed: Visible gates drawing, and showInfo is null before Show runs and
        // after the last page.
        if(Visible==false)
        {
            return;
        }
        // 表示する情報が無い場合は何もしない
        if (showInfo == null)
        {
            return;
        }

        // クライアント領域サイズで自動リサイズ
        GUI.matrix = CommonFunc.GetClientMatrix();

        // 前面に表示する
        GUI.depth = -1;

        // ウィンドウ矩形
        Rect rcWindow = LangManager.GetCenter(LangMsg.Window);

        // ウィンドウの幅
        int intWindowWidth = (int)rcWindow.x;

        // X座標を30づつ左に増やす
        intWindowLeft -= 30;

        // ウィンドウの矩形の幅より小さくなったら、SEを一回再生して停止する
        if (intWindowLeft < intWindowWidth)
        {
            // intWindowLeft starts at ClientWidth and moves 30 left per call until it passes the
            // resting X, which is the Window rectangle's x despite the variable name. It is then
            // pinned there. For example, with ClientWidth 1280 and x 200, the 36th call lands
            // exactly on 200 and the 37th clamps and plays the sound.
            intWindowLeft = intWindowWidth;

            // SE再生
            if (bolSe)
            {
                // bolSe lets the sound play once per page; Show and the OK branch set it again
                // whenever a new page starts sliding in.
                SE.GetComponent<AudioSource>().clip = ac;
                SE.GetComponent<AudioSource>().Play();
                bolSe = false;
            }
        }

        // ウィンドウ矩形にオフセットを足す
        rcWindow.x = intWindowLeft;

        // 獲得ポップアップ背景を表示
        LangManager.DrawLabel(LangMsg.Window, (int)rcWindow.x, (int)rcWindow.y);

        // rcWindow already carries the slid X, so every page's content moves together with the
        // window background.
        switch (showInfo.AcquistionProg)
        {
            // There is at most one level-up page, and it reads the single LevelUpInfo rather than
            // an indexed entry.
            case AcquistionProg.LevelUp:            // レベルアップ
                // レベルアップボーナスを表示
                DrawLevel(bonusTitleInfo.LevelUpInfo, rcWindow);
                break;
            case AcquistionProg.Bonus:              // ボーナス
                // 獲得ボーナスを表示
                BonusInfo biInfo = bonusTitleInfo.BonusInfo[showInfo.Index];
                // The index comes from GetNextShowInfo, which returns a Bonus page only for an
                // index inside BonusInfo.
                DrawBonus(biInfo, rcWindow);
                break;
            case AcquistionProg.Title:              // 称号
                // 称号獲得情報を表示　
                DrawTitle(bonusTitleInfo.GetTitleInfo, showInfo.Index, rcWindow);
                break;

            // The notice page has no items; after it, GetNextShowInfo returns null, so OK closes
            // the popup.
            case AcquistionProg.LoginCaution:       // ログインボーナス取得遷移
                // ログイン警告を表示
                DrawLoginCausion(rcWindow);
                break;
        }

        // OKボタンを表示
        int intButtonLeft = ((int)rcWindow.width - LangManager.GetTextureWidth(LangMsg.OkButton)) / 2 + (int)rcWindow.x;
        // The button is centred in the window, 150 pixels above its bottom edge. A click moves to
        // the next page and restarts the slide from the right edge; with no page left the popup
        // closes.
        if (LangManager.DrawButton(LangMsg.OkButton, intButtonLeft, (int)rcWindow.yMax - 150))
        {
            // 表示する情報を取得
            showInfo = GetNextShowInfo(showInfo);

            // データを取得できた場合は、
            if (showInfo != null)
            {
                // 開始座標
                intWindowLeft = CommonFunc.ClientWidth;

                // SE再生
                bolSe = true;
            }
            else
            {
                // 終了
                IsComplate = true;
                Visible = false;
            }
        }
    }
    #region DrawLevel メソッド

    /// <summary>
    /// レベルアップ獲得情報を表示する
    /// </summary>
    /// <param name="info">レベルアップの権利情報</param>
    /// <param name="rcWindow">表示矩形エリア</param>
    private void DrawLevel(LevelUpInfo info, Rect rcWindow)
    {
        // タイトル文言を表示
        int width = 503;
        // Centres a 503-wide title box in the window; a 703-wide window at x 200 gives left = (703
        // - 503) / 2 + 200 = 300.
        int left = ((int)rcWindow.width - width) / 2 + (int)rcWindow.x;

        // The title box sits 50 pixels below the window top and is 77 pixels high.
        Rect rc = new Rect(left, (int)rcWindow.y + 50, width, 77);

        // レベルアップボーナスを表示
        LangManager.DrawLabel(LangMsg.LevelUpBonusTitle, rc);

        // レベル文言を表示
        LangManager.DrawLabel(LangMsg.AfterLevel, (int)rcWindow.x + 100, (int)rcWindow.y + 180);

        // レベルを取得
        Rect rcLv = new Rect((int)rcWindow.x + 400, (int)rcWindow.y + 175, 60f, 30f);

        // 到達レベルを右詰で表示
        LangManager.DrawText(info.AfterLevel.ToString(), NmLang.en, 34, rcLv);


        // レベルアップボーナスを表示
        LangManager.Draw(LangMsg.LevelUpBonus, (int)rcWindow.x + 100, (int)rcWindow.y + 250);

        // アイテム情報を作る
        GetItemInfo git = CreateGetItemInfo(info.Items);

        // 獲得情報を表示
        DrawGetItemInfo(git, rcWindow, (int)rcWindow.y + 300, 50);
    }
    #endregion DrawLevel メソッド

    #region DrawBonus メソッド

    /// <summary>
    /// ボーナス獲得情報を表示する
    /// </summary>
    /// <param name="info">ボーナスの権利情報</param>
    /// <param name="rcWindow">表示矩形エリア</param>
    private void DrawBonus(BonusInfo info, Rect rcWindow)
    {
        // シリアルログインボーナスの数字テクスチャ
        LangMsg[] lmSerial = new LangMsg[]{
            LangMsg.Serial0,
            LangMsg.Serial1,
            LangMsg.Serial2,
            LangMsg.Serial3,
            LangMsg.Serial4,
            LangMsg.Serial5,
            LangMsg.Serial6,
            LangMsg.Serial7,
            LangMsg.Serial8,
            LangMsg.Serial9
        };

        // タイトル文言
        LangMsg titleLang;

        // シリアル連続ログイン日数
        int serialDay = 0;

        // クエストクリアレベル
        int intQuestLevel = 0;

        // ボーナスに応じた文言を表示
        switch (info.BonusID)
        {
            // Bonus IDs choose the heading. Registration, daily and serial login bonuses also set
            // bolLoginBonus. GetNextShowInfo reads that flag later to decide whether a login
            // notice page follows, which works because bonus pages are always drawn before that
            // decision.
            case "000001":      // 会員登録ボーナス
                titleLang = LangMsg.RegistBonus;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000002":      // 通常ログインボーナス
                titleLang = LangMsg.LoginBonus;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            // Both invitation IDs share one heading and set no extra state.
            case "000003":      // 招待したユーザーのボーナス
            case "000004":      // 招待されたユーザーのボーナス
                titleLang = LangMsg.InviteBonus;
                break;
            case "000301":      // エントリー1分経過ボーナス
                titleLang = LangMsg.TimeBonus;
                break;
            case "000401":      // チュートリアル終了ボーナス
                titleLang = LangMsg.TutorialCompleteBonus;
                break;
            // Serial login bonuses also record their day count, which is drawn below as digit
            // textures next to the heading.
            case "000005":      // 連続ログインボーナス：２日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 2;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000006":      // 連続ログインボーナス：３日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 3;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000007":      // 連続ログインボーナス：５日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 5;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000008":      // 連続ログインボーナス：１０日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 10;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000009":      // 連続ログインボーナス：１５日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 15;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000010":      // 連続ログインボーナス：２０日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 20;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000011":      // 連続ログインボーナス：３０日
                titleLang = LangMsg.SerialLoginBonus;

                // シリアルログイン日数を設定
                serialDay = 30;

                // ログイン遷移警告をするフラグをセット
                bolLoginBonus = true;
                break;
            case "000501":      // クエスト【to be G】クリアボーナス
                // Quest clear bonuses record a level from 1 to 20, which is used below to read the
                // quest name from PlayerPrefs under "QUEST_NAME_LEVEL" plus that level.
                intQuestLevel = 1;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000502":      // クエスト【メガネベア君】クリアボーナス
                intQuestLevel = 2;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000503":      // クエスト【新宮在住】クリアボーナス
                intQuestLevel = 3;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000504":      // クエスト【三年どころか四年経っても】クリアボーナス
                intQuestLevel = 4;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000505":      // クエスト【東大卒ドンマイ】クリアボーナス
                intQuestLevel = 5;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000506":      // クエスト【上司は間違っていない】クリアボーナス
                intQuestLevel = 6;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000507":      // クエスト【最近想像通りかも】クリアボーナス
                intQuestLevel = 7;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000508":      // クエスト【大したことじゃない】クリアボーナス
                intQuestLevel = 8;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000509":      // クエスト【後悔したと証明したい】クリアボーナス
                intQuestLevel = 9;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000510":      // クエスト【自分は正しいと思う訳で】クリアボーナス
                intQuestLevel = 10;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000511":      // クエスト【話の続きは後程お伺いします】クリアボーナス
                intQuestLevel = 11;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000512":      // クエスト【隣の芝生】クリアボーナス
                intQuestLevel = 12;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000513":      // クエスト【舌打ちしていい相手】クリアボーナス
                intQuestLevel = 13;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000514":      // クエスト【今日がオープンキャンパス】クリアボーナス
                intQuestLevel = 14;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000515":      // クエスト【どれもおいしい】クリアボーナス
                intQuestLevel = 15;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000516":      // クエスト【しばらく出会えなかった人】クリアボーナス
                intQuestLevel = 16;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000517":      // クエスト【記憶力に聞きたいです】クリアボーナス
                intQuestLevel = 17;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000518":      // クエスト【会いに行く時間】クリアボーナス
                intQuestLevel = 18;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000519":      // クエスト【逆の可能性もある】クリアボーナス
                intQuestLevel = 19;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000520":      // クエスト【出すのは思いだけでいいと思った】クリアボーナス
                intQuestLevel = 20;
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            case "000521":      // クエスト【うまくいかなかった時のための数】クリアボーナス
                // This ID sets the heading but no level, so no quest name is drawn for it.
                titleLang = LangMsg.Quest_Clear_Bonus;

                break;
            default:
                // Unknown IDs draw no heading, but their items are still listed below.
                titleLang = LangMsg.None;
                break;
        }

        if (titleLang != LangMsg.None)
        {
            // タイトル文言を表示
            Rect rcTitle = LangManager.GetCenter(titleLang);
            // Centres the heading using the rectangle width that LangManager.GetCenter reports for
            // that message.
            int left = ((int)rcWindow.width - (int)rcTitle.width) / 2 + (int)rcWindow.x;
            LangManager.DrawLabel(titleLang, left, (int)rcWindow.y + 50);
        }

        // シリアルがセットされている場合は捕捉文言を表示
        if (serialDay > 0)
        {
            // 日数部分を3桁の文字列にします
            string strSerialDay = string.Format("{0,3}", serialDay);

            // Digits are placed right to left. Each one ends where the previous one began,
            // measured from an anchor at window x + 290.
            int left = 0;

            // 1の位から検査
            for (int i = strSerialDay.Length - 1; i >= 0; i--)
            {
                // 0～9の配列に格納できる場合
                int intSerialDay;
                // "{0,3}" pads on the left with spaces, and spaces fail TryParse and are skipped.
                // For 15 (" 15"), '5' is drawn ending at the anchor, then '1' to its left, and the
                // leading space draws nothing.
                if (int.TryParse(strSerialDay.Substring(i, 1), out intSerialDay))
                {
                    // 文字幅を計算する
                    left -= LangManager.GetTextureWidth(lmSerial[intSerialDay]);

                    // シリアル連続ログインボーナスの日数を表示
                    LangManager.DrawLabel(lmSerial[intSerialDay], (int)rcWindow.x + 290 + left, (int)rcWindow.y + 40);
                }

            }
        }

        // クエストレベルがセットされている場合は文字列を表示
        if (intQuestLevel > 0)
        {
            // キーを生成
            string strQuestName = PlayerPrefs.GetString("QUEST_NAME_LEVEL" + intQuestLevel, string.Empty);

            // クリアしたクエスト名を表示
            LangManager.DrawText(strQuestName, NmLang.ja, 36, (int)(rcWindow.x + (rcWindow.width / 2f)), (int)rcWindow.y + LangManager.GetTextureHeight(LangMsg.Quest_Clear_Bonus) + 100, TextAnchor.MiddleCenter);
        }

        // アイテム情報を作る
        GetItemInfo git = CreateGetItemInfo(info.Items);

        // 獲得情報を表示
        DrawGetItemInfo(git, rcWindow, (int)rcWindow.y + 240, 50);
    }
    #endregion DrawBonus メソッド

    #region DrawTitle メソッド

    /// <summary>
    /// 称号獲得情報を表示する
    /// </summary>
    /// <param name="info">称号の権利情報</param>
    /// <param name="intIndex">称号の配列位置</param>
    /// <param name="rcWindow">表示矩形エリア</param>
    private void DrawTitle(AcquistionTitleInfo info, int intIndex, Rect rcWindow)
    {
        // タイトル文言を表示
        Rect rcTitle = LangManager.GetCenter(LangMsg.TitleBonusTitle);
        // Centres the heading. The title ID at intIndex must parse as an integer and have a
        // LangMsg member named Title_Caption plus three digits (7 becomes Title_Caption007),
        // otherwise the parse calls that follow throw.
        int left = ((int)rcWindow.width - (int)rcTitle.width) / 2 + (int)rcWindow.x;
        LangManager.DrawLabel(LangMsg.TitleBonusTitle, left, (int)rcWindow.y + 20);

        // アイコンテクスチャID
        string strIconTextureID = info.GetTitleID[intIndex];

        // 称号アイコンテクスチャを取得
        Texture2D icon = Resources.Load("title/icon/" + strIconTextureID) as Texture2D;

        // 称号ID
        strIconTextureID = string.Format("Title_Caption{0:D3}", int.Parse(strIconTextureID));

        // 称号式Id
        LangMsg titleId = (LangMsg)System.Enum.Parse(typeof(LangMsg), strIconTextureID);

        // 称号テクスチャを取得
        Texture2D title = LangManager.GetNormalTexture(titleId);

        // アイコンを中心に表示
        if (icon != null)
        {
            // The icon is a 100 by 100 square centred horizontally; a missing resource just skips
            // it.
            left = ((int)rcWindow.width - 100) / 2 + (int)rcWindow.x;
            GUI.DrawTexture(new Rect(left, (int)rcWindow.y + 115, 100, 100), icon, ScaleMode.ScaleToFit);
        }

        // 称号を表示
        if (title != null)
        {
            // The caption texture is drawn at two thirds of its size and centred using that scaled
            // width.
            left = ((int)rcWindow.width - (int)(LangManager.GetTextureWidth(titleId) * 0.66666666f)) / 2 + (int)rcWindow.x;
            GUI.DrawTexture(new Rect(left, (int)rcWindow.y + 220, LangManager.GetTextureWidth(titleId) * 0.66666666f, LangManager.GetTextureHeight(titleId) * 0.66666666f), title, ScaleMode.ScaleToFit);
        }

        // 称号を獲得しましたを表示
        LangManager.DrawLabel(LangMsg.TitleBonus, (int)rcWindow.x + 100, (int)rcWindow.y + 260);

        // アイテム情報を作る
        GetItemInfo git = CreateGetItemInfo(info.Items);

        // 獲得情報を表示
        DrawGetItemInfo(git, rcWindow, (int)rcWindow.y + 300, 40);

        // 称号情報はプロフィールで確認できますを表示
        left = (int)rcWindow.width / 2 + (int)rcWindow.x;
        // The left edge is the window centre, so this label starts at the middle rather than being
        // centred on it.
        LangManager.DrawLabel(LangMsg.TitleShowProfile, left, (int)rcWindow.y + 430);
    }
    #endregion DrawTitle メソッド

    #region DrawLoginCausion メソッド

    /// <summary>
    /// ログイン時の注意点を表示する
    /// </summary>
    /// <param name="rcWindow">表示矩形エリア</param>
    private void DrawLoginCausion(Rect rcWindow)
    {
        // GetLeftCenter gives an offset inside the window width, which is then added to the
        // window's X.
        int left = LangManager.GetLeftCenter(LangMsg.LoginCaution, (int)rcWindow.width);
        LangManager.DrawLabel(LangMsg.LoginCaution, (int)rcWindow.x + left, (int)rcWindow.y + 100);
    }
    #endregion DrawLoginCausion メソッド

    #region DrawGetItemInfo メソッド

    /// <summary>
    /// アイテム情報を表示する
    /// </summary>
    /// <param name="gii">アイテム情報</param>
    /// <param name="rcWindow">表示矩形エリア</param>
    /// <param name="intTop">表示開始座標</param>
    /// <param name="intMargin">縦マージン</param>
    private void DrawGetItemInfo(GetItemInfo gii, Rect rcWindow, int intTop, int intMargin)
    {
        // 縦位置
        int top = intTop;

        // Each currency row is drawn only for a positive amount and pushes later rows down by
        // intMargin. Ten more pixels then separate the currencies from the item row. For example,
        // with gold and chips only, top 300 and margin 50, gold is at 300, chips at 350 and the
        // item row at 410.
        if (gii.Gold > 0)
        {
            LangManager.Draw(LangMsg.BonusGold, (int)rcWindow.x + 100, top);
            LangManager.DrawText(gii.Gold.ToString(), NmLang.en, 34, new Rect(rcWindow.x + 300f, top - 5, 100f, 30f));
            top += intMargin;
        }

        if (gii.Ticket > 0)
        {
            LangManager.Draw(LangMsg.BonusTicket, (int)rcWindow.x + 100, top);
            LangManager.DrawText(gii.Ticket.ToString(), NmLang.en, 34, new Rect(rcWindow.x + 300f, top - 5, 100f, 30f));
            top += intMargin;
        }

        if (gii.Chip > 0)
        {
            LangManager.Draw(LangMsg.BonusChip, (int)rcWindow.x + 100, top);
            LangManager.DrawText(gii.Chip.ToString(), NmLang.en, 34, new Rect(rcWindow.x + 300f, top - 5, 100f, 30f));
            top += intMargin;
        }

        top += 10;

        // One row holds an icon for each item kind with a positive count, in fixed order, 40
        // pixels apart from window x + 300. The counts themselves are not drawn.
        if (gii.Change > 0 || gii.Double > 0 || gii.HighLow > 0 || gii.Shuffle > 0 || gii.Target > 0 || gii.Time > 0 || gii.Slash > 0)
        {
            LangManager.Draw(LangMsg.BonusGetItem, (int)rcWindow.x + 100, top);

            // ボーナスアイテムのX座標
            int left = (int)rcWindow.x + 300;

            if (gii.Shuffle > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusShuffle, left, top - 10);
                left += 40;
            }
            if (gii.Target > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusTarget, left, top - 10);
                left += 40;
            }
            if (gii.Change > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusChange, left, top - 10);
                left += 40;
            }
            if (gii.Double > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusDouble, left, top - 10);
                left += 40;
            }
            if (gii.HighLow > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusHighLow, left, top - 10);
                left += 40;
            }
            if (gii.Time > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusTime, left, top - 10);
                left += 40;
            }
            if (gii.Slash > 0)
            {
                LangManager.DrawLabel(LangMsg.BonusSlash, left, top - 10);
                left += 40;
            }
        }
    }
    #endregion DrawGetItemInfo メソッド

    #region CreateGetItemInfo メソッド

    /// <summary>
    /// GetItemInfoクラスインスタンスを生成する
    /// </summary>
    /// <param name="items">アイテム情報リスト</param>
    /// <returns>GetItemInfoクラスインスタンス</returns>
    private GetItemInfo CreateGetItemInfo(IEnumerable<ItemInfo> items)
    {
        // A null list yields all-zero totals, so DrawGetItemInfo draws no rows.
        GetItemInfo git = new GetItemInfo();

        // 権利情報がnull
        if (items == null)
        {
            return git;
        }

        // アイテム情報を作る
        foreach (ItemInfo ii in items)
        {
            // Amounts with the same ID are summed, and IDs not listed here are ignored.
            switch (ii.ItemID)
            {
                case "00003":           // 金貨
                    git.Gold += ii.Num;
                    break;
                case "00001":               // ライフ
                    git.Ticket += ii.Num;
                    break;
                case "00002":               // コイン
                    git.Chip += ii.Num;
                    break;
                case "00150":               // シャッフル
                    git.Shuffle += ii.Num;
                    break;
                case "00130":               // ターゲット
                    git.Target += ii.Num;
                    break;
                case "00160":               // チェンジ
                    git.Change += ii.Num;
                    break;
                case "00120":               // ダブル
                    git.Double += ii.Num;
                    break;
                case "00110":               // ハイ＆ロー
                    git.HighLow += ii.Num;
                    break;
                case "00140":               // タイム
                    git.Time += ii.Num;
                    break;
                case "00170":               // スラッシュ
                    git.Slash += ii.Num;
                    break;
            }
        }

        return git;
    }
    #endregion CreateGetItemInfo メソッド

    #region GetNextShowInfo メソッド

    /// <summary>
    /// 次に表示する情報を取得する
    /// </summary>
    /// <param name="info">現在の表示情報</param>
    /// <returns>次に表示する情報。無い場合はnull</returns>
    private ShowInfo GetNextShowInfo(ShowInfo info)
    {
        // 現在の進捗状況と位置
        AcquistionProg current = AcquistionProg.LevelUp;
        // Pages follow a fixed order: LevelUp, Bonus, Title, LoginCaution. A null argument starts
        // at LevelUp with index -1. Each stage either returns its next index or falls through to
        // the following stage with index reset to -1.
        int index = -1;

        if (info != null)
        {
            current = info.AcquistionProg;
            index = info.Index;
        }

        // レベルアップ
        if (current == AcquistionProg.LevelUp)
        {
            // Level-up yields only index 0, and only when no level-up page has been shown yet.
            if (index == -1 && bonusTitleInfo.ExistLevelUpInfo)
            {
                return new ShowInfo(AcquistionProg.LevelUp, 0);
            }
            current = AcquistionProg.Bonus;
            index = -1;
        }

        // ボーナス
        if (current == AcquistionProg.Bonus)
        {
            // index + 2 <= Length means index + 1 is still a valid element. With two bonuses, -1
            // gives 0, 0 gives 1, and 1 falls through to titles.
            if (bonusTitleInfo.ExistBonusInfo && index + 2 <= bonusTitleInfo.BonusInfo.Length)
            {
                return new ShowInfo(AcquistionProg.Bonus, index + 1);
            }
            current = AcquistionProg.Title;
            index = -1;
        }

        // 称号
        if (current == AcquistionProg.Title)
        {
            // Same rule over the earned title IDs, so each title gets its own page.
            if (bonusTitleInfo.ExistGetTitleInfo && index + 2 <= bonusTitleInfo.GetTitleInfo.GetTitleID.Length)
            {
                return new ShowInfo(AcquistionProg.Title, index + 1);
            }
            current = AcquistionProg.LoginCaution;
            index = -1;
        }

        // ログイン警告
        if (current == AcquistionProg.LoginCaution && playerInfo.PlayerKind == PlayerKind.Numer0n && bolLoginBonus && index == -1)
        {
            // The notice appears at most once, with index 0, and only for PlayerKind.Numer0n
            // players whose bonus pages set bolLoginBonus.
            return new ShowInfo(AcquistionProg.LoginCaution, index + 1);
        }

        // Null ends the sequence; OnGUI's OK branch then marks the popup complete and hides it.
        return null;
    }
    #endregion GetNextShowInfo メソッド

    #region 内部クラス
    /// <summary>
    /// 表示情報を管理するクラスです。
    /// </summary>
    class ShowInfo
    {
        /// <summary>
        /// プロパティを指定して、インスタンスを構築します。
        /// </summary>
        public ShowInfo(AcquistionPopup.AcquistionProg prog, int intIndex)
        {
            // Pairs a stage with an element index inside that stage's array; LevelUp and
            // LoginCaution always use 0.
            this.AcquistionProg = prog;
            this.Index = intIndex;
        }

        /// <summary>
        /// 進捗状況を取得・設定します。
        /// </summary>
        public AcquistionPopup.AcquistionProg AcquistionProg
        {
            get;
            set;
        }

        /// <summary>
        /// インデックスを取得・設定します。
        /// </summary>
        public int Index
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 進捗状態を示すEnum定義クラスです。
    /// </summary>
    enum AcquistionProg
    {
        /// <summary>
        /// レベルアップ
        /// </summary>
        LevelUp = 0,
        /// <summary>
        /// ボーナス
        /// </summary>
        Bonus,
        /// <summary>
        /// 称号
        /// </summary>
        Title,
        /// <summary>
        /// ログイン警告
        /// </summary>
        LoginCaution
    }

    /// <summary>
    /// アイテム獲得情報を管理するクラスです。
    /// </summary>
    class GetItemInfo
    {
        #region プロパティ
        /// <summary>
        /// ゴールドを取得・設定します。
        /// </summary>
        public int Gold { get; set; }

        /// <summary>
        /// チケットを取得・設定します。
        /// </summary>
        public int Ticket { get; set; }

        /// <summary>
        /// チップを取得・設定します。
        /// </summary>
        public int Chip { get; set; }

        /// <summary>
        /// シャッフルを取得・設定します。
        /// </summary>
        public int Shuffle { get; set; }

        /// <summary>
        /// ターゲットを取得・設定します。
        /// </summary>
        public int Target { get; set; }

        /// <summary>
        /// チェンジを取得・設定します。
        /// </summary>
        public int Change { get; set; }

        /// <summary>
        /// ダブルを取得・設定します。
        /// </summary>
        public int Double { get; set; }

        /// <summary>
        /// ハイ＆ローを取得・設定します。
        /// </summary>
        public int HighLow { get; set; }

        /// <summary>
        /// タイムを取得・設定します。
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// スラッシュを取得・設定します。
        /// </summary>
        public int Slash { get; set; }
        #endregion プロパティ
    }

    /// <summary>
    /// SEのGameObject
    /// </summary>
    public AudioSource SE;
    /// <summary>
    /// Taken from the same GameObject in Start and used only to read the sound setting.
    /// </summary>
    private Numer0nSetting comNmSetting;
    private string strLang;
    /// <summary>
    /// Clip played by SE once the window stops sliding; reloaded on each Show.
    /// </summary>
    private AudioClip ac;

    /// <summary>
    /// SE再生フラグ
    /// </summary>
    private bool bolSe;

    /// <summary>
    /// 開始横座標
    /// </summary>
    private int intWindowLeft;

    /// <summary>
    /// ボーナスと称号の権利発生情報を管理します
    /// </summary>
    private BonusTitleInfo bonusTitleInfo;

    /// <summary>
    /// ゲストログインフラグ
    /// </summary>
    private bool bolGuest = false;

    /// <summary>
    /// 進捗状況を管理します
    /// </summary>
    private AcquistionProg prog;

    /// <summary>
    /// プレイヤー情報
    /// </summary>
    private PlayerInfo playerInfo;

    /// <summary>
    /// 表示情報
    /// </summary>
    private ShowInfo showInfo;

    /// <summary>
    /// マスターログインボーナスフラグ
    /// </summary>
    private bool bolLoginBonus;

    /// <summary>
    /// 獲得ポップアップで使用するスタイル情報
    /// </summary>
    private GUIStyle font;

    #endregion 内部クラス

    #region レベルアップからシリアル連続日数ログインボーナスまでのX座標
    /// <summary>レベルアップからシリアル連続日数ログインボーナスまでのX座標</summary>
    private static Dictionary<string, int> gy;
    #endregion

    #region レベルアップからシリアル連続日数ログインボーナスまでのXサイズ
    /// <summary>レベルアップからシリアル連続日数ログインボーナスまでのXサイズ</summary>
    private static Dictionary<string, int> gz;
    #endregion
}
