/*
 * Keeps a table that maps each StyleName to texture paths and pixel sizes, builds Unity GUIStyle
 * objects from those entries on first request, and draws them as image-only labels and buttons.
 * The static constructor fills the table once. GetStyle turns an entry into an NmStyle through
 * CreateStyle or CreateStyleLang and caches it; every centering and drawing helper goes through
 * GetStyle, so each texture is loaded on the first draw or measurement that needs it.
 * Language-flagged entries load from a folder named after the current language and pick a Japanese
 * or English size pair. Initialize sets that language and empties the cache; until it runs,
 * _NmLang holds the enum's default value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スタイル管理クラス
/// </summary>
public static class MngStyle
{
	/// <summary>
	/// 設定言語
	/// </summary>
	private static NmLang	_NmLang;
	/// <summary>
	/// StyleFormat
	/// </summary>
	private static Dictionary<StyleName, StyleFormat> dicFormat;
	/// <summary>
	/// Styleファイル
	/// </summary>
	private static Dictionary<StyleName, NmStyle> dicStyle;


	/// <summary>
	/// スタティック初期化
	/// </summary>
	static MngStyle()
	{

		// Styleの生成

		dicFormat = new Dictionary<StyleName,StyleFormat>();
		// dicStyle caches built styles. It starts empty and only GetStyle adds to it, so this
		// constructor loads no texture. dicFormat is filled below and only read afterwards.
		// Dictionary.Add throws ArgumentException on a repeated key, so registering one StyleName
		// twice makes the type initializer fail, and every later use of MngStyle then throws
		// TypeInitializationException.
		dicStyle = new Dictionary<StyleName, NmStyle>();
		// 共通
		dicFormat.Add(StyleName.Window,						new StyleFormat(false, "commonpng/window",				null,									607, 638));
		// Each entry gives the language flag, the normal-state texture path, the pressed-state
		// path (null when the image never changes), and then the sizes. With five arguments, the
		// single width and height are copied into both the Japanese and the English pair, so
		// MidWindow is 607x738 in every language. Paths are Resources paths: relative to a
		// Resources folder and written without a file extension.
		dicFormat.Add(StyleName.MidWindow,					new StyleFormat(false, "commonpng/window2",				null,									607, 738));
		dicFormat.Add(StyleName.TallWindow, 				new StyleFormat(false, "commonpng/window3", 			null, 									607, 925));
		dicFormat.Add(StyleName.WideWindow, 				new StyleFormat(false, "commonpng/window4", 			null, 									607, 412));
		// MatchingWindow reuses Window's texture but registers a height of 688 instead of 638.
		// CreateStyle takes a registered size before the texture's own size, so the same image is
		// given a rectangle of a different height depending on which key is drawn.
		dicFormat.Add(StyleName.MatchingWindow,				new StyleFormat(false, "commonpng/window",				null,									607, 688));
		// A non-empty second path becomes the GUIStyle's active background, which Unity shows
		// while the control is held down. No hover image is ever assigned, so only the pressed
		// state looks different from the normal image.
		dicFormat.Add(StyleName.OkButton,					new StyleFormat(false, "commonpng/btn_ok",				"commonpng/btn_ok_over",				229, 76));
		dicFormat.Add(StyleName.CancelButton,				new StyleFormat(false, "commonpng/btn_cancel",			"commonpng/btn_cancel_over",			229, 76));
		// The language flag is true here, so CreateStyleLang puts the language folder in front of
		// both paths. The seven-argument form lists the Japanese pair first and the English pair
		// second; the close button is 227x74 in both.
		dicFormat.Add(StyleName.CloseButton,				new StyleFormat(true,  "commonpng/btn_close",			"commonpng/btn_close_over",				227, 74, 227, 74));
		dicFormat.Add(StyleName.BackButton, 				new StyleFormat(true,  "commonpng/btn_back", 			"commonpng/btn_back_over", 				227, 74, 227, 74));

		dicFormat.Add(StyleName.SmallWindow,				new StyleFormat(false, "beforebattle/SmallWindow",		null,									607, 268));
		// Here the two languages differ. With the language set to ja the style is 117x43, and with
		// en it is 178x30, whatever size the loaded texture has. CreateStyleLang overwrites the
		// texture-derived size whenever the current language's pair is positive.
		dicFormat.Add(StyleName.SelectRoomTitle,			new StyleFormat(true,  "beforebattle/text009",			null,									117, 43, 178, 30));
		dicFormat.Add(StyleName.SelectRoomText,				new StyleFormat(true,  "beforebattle/text019",			null,									308, 32, 412, 30));
		dicFormat.Add(StyleName.SelectRoomFriendTitle,		new StyleFormat(true,  "beforebattle/text_friend_wait_title",	null,							193, 44, 193, 44));
		dicFormat.Add(StyleName.SelectRoomFriendText,		new StyleFormat(true,  "beforebattle/text_friend_wait",	null,									424, 32, 424, 32));
		dicFormat.Add(StyleName.SelectRoomFriendCancel,		new StyleFormat(true,  "beforebattle/text_friend_cancel", null,									444, 32, 444, 32));
		dicFormat.Add(StyleName.SelectRoomErrorTitle,		new StyleFormat(true,  "beforebattle/err_title",		null,									470, 44, 383, 74));
		dicFormat.Add(StyleName.SelectRoomErrorText,		new StyleFormat(true,  "beforebattle/err_text",			null,									421, 161, 446, 159));
		dicFormat.Add(StyleName.CpuBattleButton,			new StyleFormat(true,  "beforebattle/btn_cpu",			"beforebattle/btn_cpu_over",			227, 74, 227, 74));
		dicFormat.Add(StyleName.CpuBattleButtonDisable,		new StyleFormat(true,  "beforebattle/btn_cpu_inactive",	null,									227, 74, 227, 74));
		// A language-flagged entry with only one size pair still loads from the language folder.
		// Both languages get 357x32, because the five-argument constructor copies that pair into
		// the English slots.
		dicFormat.Add(StyleName.CpuText,					new StyleFormat(true,  "beforebattle/cpu_text",			null,									357, 32));

		// ステータス
		dicFormat.Add(StyleName.SelectUseItemFrame, 		new StyleFormat(false, "profile/frame", 				null, 	64, 64));

		// Status-bar entries are not language-flagged, so their paths are loaded exactly as
		// written and their registered size is used directly, without reading the texture's
		// dimensions.
		dicFormat.Add(StyleName.OpponentArea,				new StyleFormat(false, "status/header",			null, 	640, 95));
		dicFormat.Add(StyleName.OpponentCPU,				new StyleFormat(false, "status/numer0n_cpu",	null, 	402, 95));
		dicFormat.Add(StyleName.PlayerArea,					new StyleFormat(false, "status/fotter",			null, 	640, 93));
		dicFormat.Add(StyleName.ItemButton,					new StyleFormat(false, "status/btn_item",		"status/btn_item_over", 113, 74));
		dicFormat.Add(StyleName.ItemButtonDisable,			new StyleFormat(false, "status/btn_item_inactive", null, 136, 93));
		dicFormat.Add(StyleName.LevelText, 					new StyleFormat(false, "status/text_level", 	null, 65, 27));
		dicFormat.Add(StyleName.ShuffleSmallEnable, 		new StyleFormat(false, "status/icon_shuffle", 	null, 	28, 33));
		dicFormat.Add(StyleName.ShuffleSmallDisable, 		new StyleFormat(false, "status/icon_shuffle_inactive", null, 	28, 33));
		dicFormat.Add(StyleName.ChangeSmallEnable, 		new StyleFormat(false, "status/icon_change", 	null, 	28, 33));
		dicFormat.Add(StyleName.ChangeSmallDisable, 		new StyleFormat(false, "status/icon_change_inactive", null, 	28, 33));
		dicFormat.Add(StyleName.DoubleSmallEnable, 		new StyleFormat(false, "status/icon_double", 	null, 	28, 33));
		dicFormat.Add(StyleName.DoubleSmallDisable, 		new StyleFormat(false, "status/icon_double_inactive", null, 	28, 33));
		dicFormat.Add(StyleName.TimeSmallEnable, 		new StyleFormat(false, "status/icon_time",   null, 	28, 33));
		dicFormat.Add(StyleName.TimeSmallDisable, 		new StyleFormat(false, "status/icon_time_inactive",   null, 	28, 33));
		dicFormat.Add(StyleName.TargetSmallEnable, 		new StyleFormat(false, "status/icon_target", 	null, 	28, 33));
		dicFormat.Add(StyleName.TargetSmallDisable, 		new StyleFormat(false, "status/icon_target_inactive", null, 	28, 33));
		dicFormat.Add(StyleName.HighLowSmallEnable, 		new StyleFormat(false, "status/icon_highlow", 	null, 	28, 33));
		dicFormat.Add(StyleName.HighLowSmallDisable, 		new StyleFormat(false, "status/icon_highlow_inactive", null, 	28, 33));
		dicFormat.Add(StyleName.SlashSmallEnable, 		new StyleFormat(false, "status/icon_slash", 	null, 	27, 33));
		dicFormat.Add(StyleName.SlashSmallDisable, 		new StyleFormat(false, "status/icon_slash_inactive", null, 	27, 33));
		dicFormat.Add(StyleName.ShopButton, 				new StyleFormat(false, "status/btn_shop", 		"status/btn_shop_over", 		90, 74));
		dicFormat.Add(StyleName.GiveUpButton, 				new StyleFormat(false, "status/btn_giveup", 	"status/btn_giveup_over", 		90, 74));
		dicFormat.Add(StyleName.GuieUpButtonDisable, 		new StyleFormat(false, "status/btn_giveup_inactive", 	null, 	90, 74));

		// ナンバー入力
		dicFormat.Add(StyleName.SetNumberText,				new StyleFormat(true,  "beforebattle/text001", 			   null, 									414, 132, 421, 113));
		// NumberButton0 to NumberButton9 are separate keys, so each digit builds and caches its
		// own GUIStyle. All ten share 105x105, which lets a caller lay out the keypad from one
		// width and height.
		dicFormat.Add(StyleName.NumberButton0,				new StyleFormat(false, "commonpng/btnNo/btn_0", 		   "commonpng/btnNo/btn_0_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton1,				new StyleFormat(false, "commonpng/btnNo/btn_1", 		   "commonpng/btnNo/btn_1_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton2,				new StyleFormat(false, "commonpng/btnNo/btn_2", 		   "commonpng/btnNo/btn_2_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton3,				new StyleFormat(false, "commonpng/btnNo/btn_3", 		   "commonpng/btnNo/btn_3_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton4,				new StyleFormat(false, "commonpng/btnNo/btn_4", 		   "commonpng/btnNo/btn_4_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton5,				new StyleFormat(false, "commonpng/btnNo/btn_5", 		   "commonpng/btnNo/btn_5_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton6,				new StyleFormat(false, "commonpng/btnNo/btn_6", 		   "commonpng/btnNo/btn_6_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton7,				new StyleFormat(false, "commonpng/btnNo/btn_7", 		   "commonpng/btnNo/btn_7_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton8,				new StyleFormat(false, "commonpng/btnNo/btn_8", 		   "commonpng/btnNo/btn_8_over", 			105, 105));
		dicFormat.Add(StyleName.NumberButton9,				new StyleFormat(false, "commonpng/btnNo/btn_9", 		   "commonpng/btnNo/btn_9_over", 			105, 105));
		dicFormat.Add(StyleName.BattleStart,				new StyleFormat(true,  "beforebattle/btn_start",		   "beforebattle/btn_start_over",			265, 114, 265, 114));
		dicFormat.Add(StyleName.CallButton,					new StyleFormat(false, "commonpng/btnNo/btn_call",		   "commonpng/btnNo/btn_call_over", 		105, 105));
		dicFormat.Add(StyleName.CallButtonDisable,			new StyleFormat(false, "commonpng/btnNo/btn_call_anactive", null, 								105, 105));
		dicFormat.Add(StyleName.CallResetButton,			new StyleFormat(false, "commonpng/btnNo/btn_reset",		   "commonpng/btnNo/btn_reset_over",		105, 105));
		dicFormat.Add(StyleName.CallButtonLock,				new StyleFormat(false, "commonpng/btnNo/btn_call_lock",	   null, 									105, 105));
		dicFormat.Add(StyleName.LockBar1,					new StyleFormat(false, "commonpng/btnNo/lock_bar01", 	   null, 									106, 30));
		dicFormat.Add(StyleName.LockBar2,					new StyleFormat(false, "commonpng/btnNo/lock_bar02",	   null, 									96, 15));
		// Number labels have no pressed image; they are meant for DrawLabel, which always draws
		// the normal background.
		dicFormat.Add(StyleName.NumberLabel0,				new StyleFormat(false, "no/0",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel1,				new StyleFormat(false, "no/1",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel2,				new StyleFormat(false, "no/2",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel3,				new StyleFormat(false, "no/3",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel4,				new StyleFormat(false, "no/4",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel5,				new StyleFormat(false, "no/5",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel6,				new StyleFormat(false, "no/6",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel7,				new StyleFormat(false, "no/7",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel8,				new StyleFormat(false, "no/8",							   null, 									91, 95));
		dicFormat.Add(StyleName.NumberLabel9,				new StyleFormat(false, "no/9",							   null, 									91, 95));
		dicFormat.Add(StyleName.CallLabel0,					new StyleFormat(false, "no/b_0",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel1,					new StyleFormat(false, "no/b_1",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel2,					new StyleFormat(false, "no/b_2",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel3,					new StyleFormat(false, "no/b_3",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel4,					new StyleFormat(false, "no/b_4",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel5,					new StyleFormat(false, "no/b_5",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel6,					new StyleFormat(false, "no/b_6",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel7,					new StyleFormat(false, "no/b_7",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel8,					new StyleFormat(false, "no/b_8",						   null, 									58, 61));
		dicFormat.Add(StyleName.CallLabel9,					new StyleFormat(false, "no/b_9",						   null, 									58, 61));
		// The English size is narrower but taller than the Japanese one (372x113 against 492x84).
		// A layout that stacks this text above other controls has to read the style's Height
		// instead of assuming a fixed value.
		dicFormat.Add(StyleName.EnterNumberText,			new StyleFormat(true,  "beforebattle/text002", 			   null, 									492, 84, 372, 113));

		// タイムバー
		dicFormat.Add(StyleName.TimeBarBg,					new StyleFormat(false, "commonpng/seek/BackGround",		null,									562, 38));
		dicFormat.Add(StyleName.TimeBarBase,				new StyleFormat(false, "commonpng/seek/BaseLine", 		null,									336, 46));
		dicFormat.Add(StyleName.TimeBarLine,				new StyleFormat(false, "commonpng/seek/Line", 			null,									303, 44));
		dicFormat.Add(StyleName.TimeBarTime,				new StyleFormat(false, "commonpng/seek/time_del", 		null,									55, 28));
		dicFormat.Add(StyleName.TimeBarTurn,				new StyleFormat(false, "commonpng/seek/Turn", 			null,									67, 27));
		dicFormat.Add(StyleName.TimeBarTurnNo0,				new StyleFormat(false, "commonpng/seek/Turn_No/t_0", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo1,				new StyleFormat(false, "commonpng/seek/Turn_No/t_1", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo2,				new StyleFormat(false, "commonpng/seek/Turn_No/t_2", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo3,				new StyleFormat(false, "commonpng/seek/Turn_No/t_3", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo4,				new StyleFormat(false, "commonpng/seek/Turn_No/t_4", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo5,				new StyleFormat(false, "commonpng/seek/Turn_No/t_5", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo6,				new StyleFormat(false, "commonpng/seek/Turn_No/t_6", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo7,				new StyleFormat(false, "commonpng/seek/Turn_No/t_7", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo8,				new StyleFormat(false, "commonpng/seek/Turn_No/t_8", 	null,									33, 38));
		dicFormat.Add(StyleName.TimeBarTurnNo9,				new StyleFormat(false, "commonpng/seek/Turn_No/t_9", 	null,									33, 38));

		// 対戦待機画面
		dicFormat.Add(StyleName.EatBiteBg,					new StyleFormat(false,  "battle/bg_battle",				null,									640, 270));
		dicFormat.Add(StyleName.EatBite,					new StyleFormat(false, "commonpng/eat_bite",			null,									376, 56));
		// PlayerTurn and OpponentTurn are language-flagged turn banners whose Japanese and English
		// sizes differ in both dimensions, so a caller centering them should use GetCenter or
		// GetLeftCenter rather than fixed offsets.
		dicFormat.Add(StyleName.PlayerTurn,					new StyleFormat(true, "battle/text003",					null,									302, 37, 225, 36));
		dicFormat.Add(StyleName.OpponentTurn,				new StyleFormat(true, "battle/text004",					null,									272, 37, 312, 36));

		// ログパネル
		dicFormat.Add(StyleName.PlayerLogHeader,			new StyleFormat(false, "record/log_header",				 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogHeader,			new StyleFormat(false, "record/log_header_opponent",	 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogNumber,			new StyleFormat(false, "record/record",					 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogNumber,			new StyleFormat(false, "record/record_enemy",			 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogHighLow,			new StyleFormat(false, "record/highlow",				 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogHighLow,			new StyleFormat(false, "record/highlow_enemy",			 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogTime,				new StyleFormat(false, "record/time",					 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogTime,			new StyleFormat(false, "record/time_enemy",				 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogTarget,			new StyleFormat(false, "record/target",					 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogTarget,			new StyleFormat(false, "record/target_enemy",			 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogDouble,			new StyleFormat(false, "record/double",					 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogDouble,			new StyleFormat(false, "record/double_enemy",			 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogDoubleForOpponent,			new StyleFormat(false, "record/double_left",		 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogDoubleForPlayer,			new StyleFormat(false, "record/double_left_enemy",	 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogHighLowLeftForOpponent,	new StyleFormat(false, "record/highlow_left",		 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogHighLowLeftForPlayer,	new StyleFormat(false, "record/highlow_left_enemy",	 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogShuffle,			new StyleFormat(false, "record/shuffle",				 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogShuffle,			new StyleFormat(false, "record/shuffle_enemy",			 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogChange,			new StyleFormat(false, "record/change",					 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogChange,			new StyleFormat(false, "record/change_enemy",			 null,  							294, 42));
		dicFormat.Add(StyleName.PlayerLogSlash,			new StyleFormat(false, "record/slash",					 null,  							294, 42));
		dicFormat.Add(StyleName.OpponentLogSlash,			new StyleFormat(false, "record/slash_enemy",			 null,  							294, 42));

		dicFormat.Add(StyleName.HighIcon,					new StyleFormat(false, "record/icon_high",				 null,  							30, 27));
		dicFormat.Add(StyleName.LowIcon,					new StyleFormat(false, "record/icon_low",  				 null,  							30, 27));

		dicFormat.Add(StyleName.RecordCard,				 	new StyleFormat(false, "record/card",					 null,  							27, 36));

		// ログパネル（Log_*: BattleLogScript）
		dicFormat.Add(StyleName.Log_Slash_BG,	new StyleFormat(false, "record/log_header",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Hl_BG,	new StyleFormat(false, "record/log_header_opponent",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Number_Hl,	new StyleFormat(false, "record/record",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Number_Master,	new StyleFormat(false, "record/record_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Hl_Hl,	new StyleFormat(false, "record/highlow",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Hl_Master,	new StyleFormat(false, "record/highlow_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Hl_Hl_Lv4,	new StyleFormat(false, "record/highlow_lv4",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Hl_Master_Lv4,	new StyleFormat(false, "record/highlow_enemy_lv4",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Slash_Hl,	new StyleFormat(false, "record/slash",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Slash_Master,	new StyleFormat(false, "record/slash_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Slash_and_Slash_Hl,	new StyleFormat(false, "record/slash_and_slash",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Slash_and_Slash_Master,	new StyleFormat(false, "record/slash_and_slash_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Double_Hl,	new StyleFormat(false, "record/double",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Double_Master,	new StyleFormat(false, "record/double_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Player_Dbl_Hl,	new StyleFormat(false, "record/double_left",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Opponent_Dbl_Master,	new StyleFormat(false, "record/double_left_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Change_Hl,	new StyleFormat(false, "record/change",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Change_Master,	new StyleFormat(false, "record/change_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Power_Hl,	new StyleFormat(false, "record/power",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Power_Master,	new StyleFormat(false, "record/power_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Reveal_Hl,	new StyleFormat(false, "record/reveal",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Reveal_Master,	new StyleFormat(false, "record/reveal_enemy",	null,	294, 42));
		dicFormat.Add(StyleName.Log_Hl_High,	new StyleFormat(false, "record/icon_high",	null,	30, 27));
		dicFormat.Add(StyleName.Log_Hl_Low,	new StyleFormat(false, "record/icon_low",	null,	30, 27));
		// Log_Number_Bg0 to Log_Number_Bg9 use the numbered card textures, and Log_Number_Bg10
		// uses the plain card texture. RecordNo0 to RecordNo9 below name the same numbered
		// textures under separate keys.
		dicFormat.Add(StyleName.Log_Number_Bg0,	new StyleFormat(false, "record/card_0",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg1,	new StyleFormat(false, "record/card_1",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg2,	new StyleFormat(false, "record/card_2",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg3,	new StyleFormat(false, "record/card_3",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg4,	new StyleFormat(false, "record/card_4",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg5,	new StyleFormat(false, "record/card_5",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg6,	new StyleFormat(false, "record/card_6",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg7,	new StyleFormat(false, "record/card_7",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg8,	new StyleFormat(false, "record/card_8",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg9,	new StyleFormat(false, "record/card_9",	null,	27, 36));
		dicFormat.Add(StyleName.Log_Number_Bg10,	new StyleFormat(false, "record/card",	null,	27, 36));
		dicFormat.Add(StyleName.RecordNo0,					new StyleFormat(false, "record/card_0",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo1,					new StyleFormat(false, "record/card_1",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo2,					new StyleFormat(false, "record/card_2",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo3,					new StyleFormat(false, "record/card_3",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo4,					new StyleFormat(false, "record/card_4",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo5,					new StyleFormat(false, "record/card_5",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo6,					new StyleFormat(false, "record/card_6",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo7,					new StyleFormat(false, "record/card_7",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo8,					new StyleFormat(false, "record/card_8",					 null,  							27, 36));
		dicFormat.Add(StyleName.RecordNo9,					new StyleFormat(false, "record/card_9",					 null,  							27, 36));

		// アイテム
		dicFormat.Add(StyleName.UseItemTitle,				new StyleFormat(true, "item/ItemText001",				 null,  							339, 28, 414, 25));
		dicFormat.Add(StyleName.UseItemManual,				new StyleFormat(true, "item/ItemText002",				 null,  							529, 103, 536, 100));

		// Item buttons come in Enable/Disable pairs. The enabled key has a pressed image and the
		// disabled key does not, so a disabled button drawn with DrawButton still reports clicks
		// but never changes its look.
		dicFormat.Add(StyleName.UseChangeEnable,			new StyleFormat(false, "item/btn_change",				"item/btn_change_over", 			127, 152));
		dicFormat.Add(StyleName.UseChangeDisable,			new StyleFormat(false, "item/btn_change_inactive",		 null,  							127, 152));
		dicFormat.Add(StyleName.UseDoubleEnable,			new StyleFormat(false, "item/btn_double",				"item/btn_double_over", 			127, 152));
		dicFormat.Add(StyleName.UseDoubleDisable,			new StyleFormat(false, "item/btn_double_inactive",		 null,  							127, 152));
		dicFormat.Add(StyleName.UseHighLowEnable,			new StyleFormat(false, "item/btn_highlow",				"item/btn_highlow_over", 			127, 152));
		dicFormat.Add(StyleName.UseHighLowDisable,			new StyleFormat(false, "item/btn_highlow_inactive",		 null,  							127, 152));
		dicFormat.Add(StyleName.UseShuffleEnable,			new StyleFormat(false, "item/btn_shuffle",				"item/btn_shuffle_over", 			127, 152));
		dicFormat.Add(StyleName.UseShuffleDisable,			new StyleFormat(false, "item/btn_shuffle_inactive",		 null,  							127, 152));
		dicFormat.Add(StyleName.UseTargetEnable,			new StyleFormat(false, "item/btn_target",				"item/btn_target_over", 			127, 152));
		dicFormat.Add(StyleName.UseTargetDisable,			new StyleFormat(false, "item/btn_target_inactive",		 null, 								127, 152));
		dicFormat.Add(StyleName.UseTimeEnable,				new StyleFormat(false, "item/btn_time",					"item/btn_time_over", 				127, 152));
		dicFormat.Add(StyleName.UseTimeDisable,				new StyleFormat(false, "item/btn_time_inactive",		 null, 								127, 152));
		dicFormat.Add(StyleName.UseSlashEnable,				new StyleFormat(false, "item/btn_slash",				"item/btn_slash_over", 				127, 152));
		dicFormat.Add(StyleName.UseSlashDisable,			new StyleFormat(false, "item/btn_slash_inactive",		 null, 								127, 152));
		dicFormat.Add(StyleName.SelectHaveItem,				new StyleFormat(true, "item/ItemText003",				 null, 								432, 26));
		dicFormat.Add(StyleName.ItemNum,					new StyleFormat(false, "item/item_num121x32",			 null, 								121, 32));
		dicFormat.Add(StyleName.ItemCheck,					new StyleFormat(false, "item/check",					 null, 								123, 118));
		dicFormat.Add(StyleName.NoItemBuy,					new StyleFormat(true, "item/text_no_item_buy",			 null, 								353, 26));
		dicFormat.Add(StyleName.UseShuffleTitle,			new StyleFormat(true, "item/text_shuffle",				 null, 								317, 31, 437, 29));
		dicFormat.Add(StyleName.UseShuffleIcon,				new StyleFormat(false, "item/icon_shuffle",				 null, 								269, 324));
		dicFormat.Add(StyleName.UseTargetTitle,				new StyleFormat(true, "item/text_target",				 null, 								304, 31, 423, 29));
		dicFormat.Add(StyleName.UseTargetIcon,				new StyleFormat(false, "item/icon_target",				 null, 								269, 324));
		dicFormat.Add(StyleName.UseChangeTitle,				new StyleFormat(true, "item/text_change",				 null, 								311, 31, 431, 29));
		dicFormat.Add(StyleName.UseChangeIcon,				new StyleFormat(false, "item/icon_change",				 null, 								269, 325));
		dicFormat.Add(StyleName.UseDoubleTitle,				new StyleFormat(true, "item/text_double",				 null, 								305, 31, 425, 29));
		dicFormat.Add(StyleName.UseDoubleIcon,				new StyleFormat(false, "item/icon_double",				 null, 								269, 324));
		dicFormat.Add(StyleName.UseHighLowTitle,			new StyleFormat(true, "item/text_highlow",				 null, 								342, 31, 462, 29));
		dicFormat.Add(StyleName.UseHighLowIcon,				new StyleFormat(false, "item/icon_highlow",				 null, 								268, 325));
		dicFormat.Add(StyleName.UseTimeTitle,				new StyleFormat(true, "item/text_time",					 null, 								206, 31, 379, 29));
		dicFormat.Add(StyleName.UseTimeIcon,				new StyleFormat(false, "item/icon_time",				 null, 								269, 325));
		// UseSlashTitle gives the same size for both languages through the seven-argument form.
		// The result matches the five-argument form, and the texture is still taken from the
		// language folder.
		dicFormat.Add(StyleName.UseSlashTitle,				new StyleFormat(true, "item/text_slash",				 null, 								299, 32, 299, 32));
		dicFormat.Add(StyleName.UseSlashIcon,				new StyleFormat(false, "item/icon_slash",				 null, 								265, 328));

		// 勝敗
		dicFormat.Add(StyleName.PlayerCall,					new StyleFormat(false, "status/img_call2",				null,									158, 55));
		dicFormat.Add(StyleName.OpponentCall,				new StyleFormat(false, "status/img_call",				null,									158, 59));
		dicFormat.Add(StyleName.Numer0n,					new StyleFormat(false, "battle/numer0n",				null,									640, 270));
		dicFormat.Add(StyleName.Win,						new StyleFormat(false, "afterbattle/img_win",			null,									302, 111));
		dicFormat.Add(StyleName.Lose,						new StyleFormat(false, "afterbattle/img_lose",			null,									409, 114));
		dicFormat.Add(StyleName.GiveupWinText,				new StyleFormat(true, "battle/text002",					null,									381, 37, 447, 36));
		dicFormat.Add(StyleName.GiveupLoseText,				new StyleFormat(true, "battle/text001",					null,									304, 37, 294, 36));
		dicFormat.Add(StyleName.OpponentNumber, 			new StyleFormat(true, "afterbattle/text_opponent_number",					null, 							248, 32));
		dicFormat.Add(StyleName.ResultChip,					new StyleFormat(false, "afterbattle/text001",			null,									97, 31));
		dicFormat.Add(StyleName.ResultTotalChip,			new StyleFormat(false, "afterbattle/text002",			null,									148, 32));
		dicFormat.Add(StyleName.MarkText,					new StyleFormat(true, "afterbattle/text_mark",			null,									470, 37, 470, 37));
		dicFormat.Add(StyleName.ContinueText,				new StyleFormat(true,  "afterbattle/text012",			null,									378, 44, 373, 37));
		dicFormat.Add(StyleName.ContinueTotalTicket,		new StyleFormat(false,  "afterbattle/text013",			null,									173, 32));
		dicFormat.Add(StyleName.ContinueTotalChip,			new StyleFormat(false,  "afterbattle/text014",			null,									148, 32));
		dicFormat.Add(StyleName.ContinueBET,				new StyleFormat(false,  "afterbattle/text015",			null,									130, 32));
		dicFormat.Add(StyleName.ContinueTextWait,			new StyleFormat(true, "afterbattle/continue/text001",	null,									477, 43, 566, 36));
		dicFormat.Add(StyleName.ContinueTextFailure,		new StyleFormat(true, "afterbattle/continue/text002",	null,									496, 75, 444, 91));
		dicFormat.Add(StyleName.ContinueBattleRequestText,	new StyleFormat(true, "afterbattle/text_exist_battle_request",		null, 							522, 84, 522, 84));
		dicFormat.Add(StyleName.ConnectErrorReconnect,		new StyleFormat(true, "msg/0013",						null,									321, 286, 482, 324));
		dicFormat.Add(StyleName.ConnectErrorNotReconnect,	new StyleFormat(true, "msg/0014",						null,									280, 184, 483, 194));
		// ChangeCPU registers 607x268, the same size as SmallWindow, so the text image can be
		// centered over that window with GetCenter(rect, StyleName.ChangeCPU).
		dicFormat.Add(StyleName.ChangeCPU,					new StyleFormat(true, "battle/error_text", 				null,									607, 268, 607, 268));
		dicFormat.Add(StyleName.PlayerGiveupText,			new StyleFormat(true, "battle/text_giveup",   			null,									309, 98, 210, 42));
		dicFormat.Add(StyleName.Timeout,					new StyleFormat(false,   "battle/timeout",					null,									372, 57));

		// ボーナス系
		dicFormat.Add(StyleName.RegistBonus,				new StyleFormat(true, "bonus/title_registrationbonus",	null,									524, 92, 601, 65));
		dicFormat.Add(StyleName.InviteBonus,				new StyleFormat(true, "bonus/title_invitationbonus",	null,									528, 92, 564, 58));
		dicFormat.Add(StyleName.InviteBonusText,			new StyleFormat(true, "bonus/text001",					null,									483, 194, 387, 57));
		dicFormat.Add(StyleName.LoginBonus,					new StyleFormat(true, "bonus/title_loginbonus",			null,									535, 78, 538, 79));
		dicFormat.Add(StyleName.SerialLoginBonus,			new StyleFormat(true, "bonus/title_continuationbonus",	null,									543, 149, 543, 157));
		dicFormat.Add(StyleName.LevelUpBonusTitle,			new StyleFormat(false, "afterbattle/img_levelup",		null,									503, 77));
		dicFormat.Add(StyleName.AfterLevel,					new StyleFormat(true,  "afterbattle/text003",			null,									172, 32, 267, 27));
		dicFormat.Add(StyleName.LevelUpBonus,				new StyleFormat(false,  "afterbattle/text004",			null,									254, 31));
		dicFormat.Add(StyleName.TimeBonus,					new StyleFormat(true, "bonus/title_timebonus",			null,									571, 90, 571, 90));
		dicFormat.Add(StyleName.TutorialCompleteBonus,		new StyleFormat(true, "bonus/title_tutorialbonus",		null,									592, 75));
		// Serial0 to Serial9 each register their own width (Serial1 is 42 wide, Serial2 is 78). A
		// caller placing digits side by side has to advance by each style's Width rather than by a
		// fixed step.
		dicFormat.Add(StyleName.Serial0,					new StyleFormat(false,  "bonus/nomberfont/0",			null,									73, 78));
		dicFormat.Add(StyleName.Serial1,					new StyleFormat(false,  "bonus/nomberfont/1",			null,									42, 76));
		dicFormat.Add(StyleName.Serial2,					new StyleFormat(false,  "bonus/nomberfont/2",			null,									78, 77));
		dicFormat.Add(StyleName.Serial3,					new StyleFormat(false,  "bonus/nomberfont/3",			null,									76, 78));
		dicFormat.Add(StyleName.Serial4,					new StyleFormat(false,  "bonus/nomberfont/4",			null,									76, 76));
		dicFormat.Add(StyleName.Serial5,					new StyleFormat(false,  "bonus/nomberfont/5",			null,									75, 77));
		dicFormat.Add(StyleName.Serial6,					new StyleFormat(false,  "bonus/nomberfont/6",			null,									72, 78));
		dicFormat.Add(StyleName.Serial7,					new StyleFormat(false,  "bonus/nomberfont/7",			null,									71, 76));
		dicFormat.Add(StyleName.Serial8,					new StyleFormat(false,  "bonus/nomberfont/8",			null,									76, 78));
		dicFormat.Add(StyleName.Serial9,					new StyleFormat(false,  "bonus/nomberfont/9",			null,									73, 78));
		dicFormat.Add(StyleName.BonusTicket,				new StyleFormat(false,  "afterbattle/text009",			null,									122, 31));
		dicFormat.Add(StyleName.BonusChip,					new StyleFormat(false,  "afterbattle/text010",			null,									97, 31));
		// BonusGold uses the same relative path as AfterLevel. With the language flag false it
		// loads from that path as written, while AfterLevel loads from the language folder, so the
		// two keys resolve to different asset paths.
		dicFormat.Add(StyleName.BonusGold,					new StyleFormat(false,  "afterbattle/text003",			null,									104, 27));
		dicFormat.Add(StyleName.BonusGetItem,				new StyleFormat(false,  "afterbattle/text011",			null,									163, 27));
		dicFormat.Add(StyleName.BonusShuffle,				new StyleFormat(false,  "afterbattle/icon_shuffle",		null,									37, 44));
		dicFormat.Add(StyleName.BonusTarget,				new StyleFormat(false,  "afterbattle/icon_target",		null,									37, 44));
		dicFormat.Add(StyleName.BonusChange,				new StyleFormat(false,  "afterbattle/icon_change",		null,									37, 44));
		dicFormat.Add(StyleName.BonusDouble,				new StyleFormat(false,  "afterbattle/icon_double",		null,									37, 44));
		dicFormat.Add(StyleName.BonusHighLow,				new StyleFormat(false,  "afterbattle/icon_highlow",		null,									37, 44));
		dicFormat.Add(StyleName.BonusTime,					new StyleFormat(false,  "afterbattle/icon_Time",		null,									37, 44));
		dicFormat.Add(StyleName.BonusSlash,					new StyleFormat(false,  "afterbattle/icon_slash",		null,									36, 44));

		dicFormat.Add(StyleName.LoginCaution,				new StyleFormat(true, "login/text002",					null,									515, 262, 515, 262));
		dicFormat.Add(StyleName.TitleBonusTitle,			new StyleFormat(true, "afterbattle/img_syougou",		null,									363, 92, 295, 84));
		dicFormat.Add(StyleName.TitleBonus,					new StyleFormat(true,  "afterbattle/text008",			null,									156, 32, 174, 27));
		dicFormat.Add(StyleName.TitleShowProfile,			new StyleFormat(true,  "afterbattle/text021",			null,									412, 26, 358, 44));

		dicFormat.Add(StyleName.VSProfile,					new StyleFormat(true,  "vsprofile/profile",				null,									361, 265, 361, 265));

		// 部屋選択
		dicFormat.Add(StyleName.RoomSelect_TicketPossession, new StyleFormat(true, "room/text001",						null,									255, 29, 449, 29));
		dicFormat.Add(StyleName.RoomSelect_ChipPossession,	new StyleFormat(true, "room/text002",						null,									222, 29, 422, 29));
		dicFormat.Add(StyleName.RoomSelect_TicketChipPossession,new StyleFormat(true, "room/text003",					null,									344, 29, 514, 27));
		// These three entries carry the language folder inside the path and set the flag false, so
		// CreateStyle loads them as written whatever _NmLang is. Choosing between the ja entry and
		// the two en entries is left to the caller.
		dicFormat.Add(StyleName.RoomSelect_ShopWordJa,		new StyleFormat(false, "ja/room/text004",					null,									247, 30));
		dicFormat.Add(StyleName.RoomSelect_ShopWordEnTicket,new StyleFormat(false, "en/room/text004_1",					null,									477, 29));
		dicFormat.Add(StyleName.RoomSelect_ShopWordEnChip,	new StyleFormat(false, "en/room/text004_2",					null,									452, 29));
		// The English form of this text is about twice as tall as the Japanese one (334x63 against
		// 506x30), so a layout below it should use the style's Height.
		dicFormat.Add(StyleName.RoomSelect_TicketTime,		new StyleFormat(true, "room/text005",						null,									506, 30,334, 63));
		dicFormat.Add(StyleName.RoomSelect_ChipTime,		new StyleFormat(true, "room/text006",						null,									473, 30,309, 63));
		dicFormat.Add(StyleName.RoomSelect_ShopButton,		new StyleFormat(false,  "room/btn_shop",					"room/btn_shop_over",					 291, 45));
		dicFormat.Add(StyleName.RoomSelect_SelectBetNumText,new StyleFormat(true, "room/text007",						null,									328, 32, 353, 60));
		dicFormat.Add(StyleName.RoomSelect_Number0,			new StyleFormat(false, "room/0", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number1,			new StyleFormat(false, "room/1", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number2,			new StyleFormat(false, "room/2", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number3,			new StyleFormat(false, "room/3", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number4,			new StyleFormat(false, "room/4", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number5,			new StyleFormat(false, "room/5", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number6,			new StyleFormat(false, "room/6", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number7,			new StyleFormat(false, "room/7", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number8,			new StyleFormat(false, "room/8", 							null, 									32, 32));
		dicFormat.Add(StyleName.RoomSelect_Number9,			new StyleFormat(false, "room/9", 							null, 									32, 32));
		
		dicFormat.Add(StyleName.RoomSelect_SelectTimeText,  new StyleFormat(true, "room/text_select_time",				null,									543, 61, 543, 61));
		dicFormat.Add(StyleName.RoomSelect_SelectRoomText,  new StyleFormat(true, "room/text_select_room",				null,									421, 31, 421, 31));
		// Room images are language-flagged and have pressed images. They give only one size pair,
		// so both languages get 196x175.
		dicFormat.Add(StyleName.RoomSelect_RoomImage,		new StyleFormat(true, "room/room_img",						"room/room_img_over", 					 196, 175));
		dicFormat.Add(StyleName.RoomSelect_GoldRoomImage,	new StyleFormat(true, "room/room_img_gold",					"room/room_img_gold_over", 				 196, 175));
		dicFormat.Add(StyleName.RoomSelect_TicketRoomImage,	new StyleFormat(true, "room/room_img_ticket",				"room/room_img_ticket_over", 			 196, 175));

		// オープニング
		dicFormat.Add(StyleName.Opening_Title,				new StyleFormat(false,	"commonpng/Numer0n",					null,									640, 1136));

		// メインメニュー
		dicFormat.Add(StyleName.MainMenu_News,				new StyleFormat(true, "main/btn_news",						"main/btn_news_over",					153, 153));
		dicFormat.Add(StyleName.MainMenu_Ranking,			new StyleFormat(true, "main/btn_ranking",					"main/btn_ranking_over",				153, 153));
		dicFormat.Add(StyleName.MainMenu_Shop,				new StyleFormat(true, "main/btn_shop",						"main/btn_shop_over",					153, 153));
		dicFormat.Add(StyleName.MainMenu_Option,			new StyleFormat(true, "main/btn_option",					"main/btn_option_over",					153, 153));
		dicFormat.Add(StyleName.MainMenu_Single,			new StyleFormat(true, "main/btn_single_play",				"main/btn_single_play_over",			 208, 208));
		dicFormat.Add(StyleName.MainMenu_Versus,			new StyleFormat(true, "main/btn_versus_play",				"main/btn_versus_play_over",			 208, 208));
		dicFormat.Add(StyleName.MainMenu_FriendBattle,		new StyleFormat(true, "main/btn_friend_battle",				"main/btn_friend_battle_over",			 208, 208, 208, 208));
		// The multi-play button has no pressed image, unlike the other menu buttons around it, so
		// DrawButton still returns clicks but shows no pressed feedback.
		dicFormat.Add(StyleName.MainMenu_MultiPlay,			new StyleFormat(true, "main/btn_multi",						null,									208, 208));
		dicFormat.Add(StyleName.MainMenu_Profile,			new StyleFormat(true, "main/btn_guest_status",				"main/btn_guest_status_over",			 640, 93));
		// The Facebook status bar uses the seven-argument form with equal pairs, so it behaves the
		// same as a five-argument entry: 640x93 in both languages.
		dicFormat.Add(StyleName.MainMenu_ProfileFacebook,	new StyleFormat(true, "main/btn_facebook_status",			"main/btn_facebook_status_over",		 640, 93, 640, 93));
		dicFormat.Add(StyleName.MainMenu_NewsNumIcon,		new StyleFormat(false, "main/icn_new",						null,									69, 68));
		dicFormat.Add(StyleName.MainMenu_LoginText,			new StyleFormat(true, "main/text_login",					null,									418, 117, 464, 113));
		dicFormat.Add(StyleName.MainMenu_LoginButton,		new StyleFormat(true, "main/btn_login",						"main/btn_login_over",					 227, 74, 227, 74));
		dicFormat.Add(StyleName.MainMenu_Tutorial,			new StyleFormat(true, "main/btn_tutorial",					"main/btn_tutorial_over",				 204, 85, 204, 85));
		dicFormat.Add(StyleName.MainMenu_History,			new StyleFormat(true, "main/btn_history",					"main/btn_history_over",				 204, 85, 204, 85));
		dicFormat.Add(StyleName.MainMenu_Quit,				new StyleFormat(true, "main/btn_quit",						"main/btn_quit_over",					 204, 85, 204, 85));

		// ランキング
		dicFormat.Add(StyleName.Ranking_Rank,				new StyleFormat(false, "ranking/tab_rank",					null,									132, 45));
		dicFormat.Add(StyleName.Ranking_User,				new StyleFormat(false, "ranking/tab_user",					null,									263, 45));
		dicFormat.Add(StyleName.Ranking_Chip,				new StyleFormat(true, "ranking/tab_chip",					null,									199, 45, 199, 45));
		dicFormat.Add(StyleName.Ranking_Win,				new StyleFormat(true, "ranking/tab_winnum",					null,									199, 45, 199, 45));
		dicFormat.Add(StyleName.Ranking_More,				new StyleFormat(true, "ranking/btn_more",					"ranking/btn_more_over",				 291, 45, 291, 45));
		dicFormat.Add(StyleName.Ranking_Get_Chip,			new StyleFormat(false, "ranking/btn_get_chip_ranking",		"ranking/btn_get_chip_ranking_over",	 291, 45));
		dicFormat.Add(StyleName.Ranking_Gold_Room,			new StyleFormat(false, "ranking/btn_gold_room_ranking",		"ranking/btn_gold_room_ranking_over",	 291, 45));

		// プロフィール
		dicFormat.Add(StyleName.Profile_ID,					new StyleFormat(false, "profile/text_id",	 				null,  							40, 23));
		dicFormat.Add(StyleName.Profile_Lv,					new StyleFormat(false, "profile/text_lv",					null,  							44, 23));
		dicFormat.Add(StyleName.Profile_Ticket,				new StyleFormat(true, "profile/text_ticket",				null,  							83, 28));
		dicFormat.Add(StyleName.Profile_Chip,				new StyleFormat(true, "profile/text_chip",					null,  							64, 28));
		dicFormat.Add(StyleName.Profile_Gold,				new StyleFormat(true, "profile/text_gold",					null,  							83, 28));
		dicFormat.Add(StyleName.Profile_ShuffleEnable,		new StyleFormat(false, "item/icon_shuffle78x89",			null,  							78, 89));
		dicFormat.Add(StyleName.Profile_DoubleEnable,		new StyleFormat(false, "item/icon_double78x89",				null,  							78, 89));
		dicFormat.Add(StyleName.Profile_ChangeEnable,		new StyleFormat(false, "item/icon_change78x89",				null,  							78, 89));
		dicFormat.Add(StyleName.Profile_TargetEnable,		new StyleFormat(false, "item/icon_target78x89",				null,  							78, 89));
		dicFormat.Add(StyleName.Profile_HighLowEnable,		new StyleFormat(false, "item/icon_highlow78x89",			null,  							78, 89));
		dicFormat.Add(StyleName.Profile_TimeEnable,			new StyleFormat(false, "item/icon_time78x89",				null, 							78, 89));
		dicFormat.Add(StyleName.Profile_SlashEnable,		new StyleFormat(false, "item/icon_slash78x89",				null, 							78, 89));
		dicFormat.Add(StyleName.Profile_ItemNum,			new StyleFormat(false, "item/item_num75x32",				null,  							75, 32));
		dicFormat.Add(StyleName.Profile_BattleText,			new StyleFormat(true, "profile/text001",					null,  							195, 26, 167, 23));
		dicFormat.Add(StyleName.Profile_Line,				new StyleFormat(false, "profile/img_line",					null,  							361, 5));
		dicFormat.Add(StyleName.Profile_BattleNum,			new StyleFormat(true, "profile/text_vs",					null,  							127, 26, 198, 23));
		dicFormat.Add(StyleName.Profile_WinNum,				new StyleFormat(true, "profile/text_win",					null,  							126, 26, 199, 25));
		dicFormat.Add(StyleName.Profile_WinPer,		 		new StyleFormat(true, "profile/text_percentage",			null,  							126, 26, 199, 25));
		dicFormat.Add(StyleName.Profile_Ranking, 			new StyleFormat(true, "profile/text_ranking",				null,  							127, 26, 197, 25));
		dicFormat.Add(StyleName.Profile_TitleNum, 			new StyleFormat(true, "profile/text_gettitle",				null,  							128, 26, 249, 25));
		dicFormat.Add(StyleName.Profile_TotalChip,			new StyleFormat(true, "profile/text_getchip",				null,  							129, 26, 245, 25));
		dicFormat.Add(StyleName.Profile_FacebookText,		new StyleFormat(true, "profile/text_fb",					null,  							325, 50, 290, 49));
		dicFormat.Add(StyleName.Profile_FacebookIcon,		new StyleFormat(false, "profile/fb_icon",					"profile/fb_icon_over", 		 77, 77));
		dicFormat.Add(StyleName.Profile_LogoutTitle,		new StyleFormat(true, "logout/text001",						null,  							161, 36, 173, 42));
		dicFormat.Add(StyleName.Profile_LogoutText,			new StyleFormat(true, "logout/text002",						null,  							212, 28, 138, 30));
		dicFormat.Add(StyleName.Profile_TitleRoomButton,	new StyleFormat(true, "profile/btn_title",					"profile/btn_title_over",				 291, 45, 291, 45));
		// Profile_IconFrame has no normal image, only a pressed one, so it shows nothing until it
		// is held down. Profile_BlinkIconFrame uses the same texture as its normal image. The
		// registered 90x90 is what stops CreateStyle from reading the size of the missing normal
		// texture.
		dicFormat.Add(StyleName.Profile_IconFrame,			new StyleFormat(false, null,								"profile/frame",						 90, 90));
		dicFormat.Add(StyleName.Profile_BlinkIconFrame,		new StyleFormat(false, "profile/frame",						null,  							90, 90));
		dicFormat.Add(StyleName.Profile_ChangeNameAlert,	new StyleFormat(true, "profile/text_changeusernamealert",	null,  							261, 26));
		dicFormat.Add(StyleName.Profile_SetProfileButton,	new StyleFormat(true, "profile/btn_set_profile",			"profile/btn_set_profile_over",		 	 199, 45, 199, 45));
		dicFormat.Add(StyleName.Profile_SetProfileTitle,	new StyleFormat(true, "profile/text_set_profile_title",		null,  							198, 31, 198, 31));
		dicFormat.Add(StyleName.Profile_SetProfile,			new StyleFormat(true, "profile/text_set_profile",			null,  							340, 26));
		dicFormat.Add(StyleName.Profile_HaveGold,			new StyleFormat(true, "profile/text_have_gold",				null,  							100, 23, 100, 23));
		dicFormat.Add(StyleName.Profile_AfterGold,			new StyleFormat(true, "profile/text_after_gold",			null,  							115, 23, 115, 23));
		dicFormat.Add(StyleName.Profile_UserNameCautionText,new StyleFormat(true,  "profile/text_user_name_caution",	null,									351, 46, 351, 46));

		// タイトル
		dicFormat.Add(StyleName.TitleRoom_Background,		new StyleFormat(false, "title/back_title",					null,  							320, 480));
		// Focus and Unfocus keys swap the two images. The Focus key shows the "_over" texture
		// normally and the plain one while pressed, and the Unfocus key does the opposite, so the
		// selected state is shown by picking the key rather than by the pressed state.
		dicFormat.Add(StyleName.TitleRoom_BattleFocus,		new StyleFormat(true,  "title/btn_battle_over",				"title/btn_battle",						 160, 90, 160, 90));
		dicFormat.Add(StyleName.TitleRoom_BattleUnfocus,	new StyleFormat(true,  "title/btn_battle",				 	"title/btn_battle_over",				 160, 90, 160, 90));
		dicFormat.Add(StyleName.TitleRoom_ChipFocus,		new StyleFormat(true,  "title/btn_chip_over",				"title/btn_chip",						 160, 90, 160, 90));
		dicFormat.Add(StyleName.TitleRoom_ChipUnfocus,		new StyleFormat(true, "title/btn_chip",					 	"title/btn_chip_over",					 160, 90, 160, 90));
		dicFormat.Add(StyleName.TitleRoom_EventDisable,		new StyleFormat(true, "title/btn_event_unactive",			null,  							160, 90));
		dicFormat.Add(StyleName.TitleRoom_SpecialFocus,		new StyleFormat(true,  "title/btn_special_over",		 	"title/btn_special",					 160, 90, 160, 90));
		dicFormat.Add(StyleName.TitleRoom_SpecialUnfocus,	new StyleFormat(true, "title/btn_special",					"title/btn_special_over",				 160, 90, 160, 90));
		dicFormat.Add(StyleName.TitleRoom_BackButton,		new StyleFormat(false, "title/btn_back",					"title/btn_back_over",					 152, 74));
		dicFormat.Add(StyleName.TitleRoom_PrevButton,		new StyleFormat(false, "title/btn_prev",				 	"title/btn_prev_over",					 227, 74));
		dicFormat.Add(StyleName.TitleRoom_NextButton,		new StyleFormat(false, "title/btn_next",					"title/btn_next_over",					 227, 74));

		// ヘルプ
		dicFormat.Add(StyleName.Help_Back,					new StyleFormat(false, "help/helptop/help_back",			null,									320, 480));
		dicFormat.Add(StyleName.Help_Language,				new StyleFormat(true,  "help/helptop/btn_lang",			 	null,									450, 61, 450, 61));
		dicFormat.Add(StyleName.Help_BgmOn,					new StyleFormat(false, "help/helptop/btn_bgm",				"help/helptop/btn_bgm_over",			 450, 61));
		// The On/Off pairs for BGM, sound effects and tutorial also swap normal and pressed
		// textures, so the current setting is shown by which key is drawn.
		dicFormat.Add(StyleName.Help_BgmOff,				new StyleFormat(false, "help/helptop/btn_bgm_over",			"help/helptop/btn_bgm",					 450, 61));
		dicFormat.Add(StyleName.Help_SeOn,					new StyleFormat(true, "help/helptop/btn_se",				"help/helptop/btn_se_over",				 450, 61, 450, 61));
		dicFormat.Add(StyleName.Help_SeOff,					new StyleFormat(true,  "help/helptop/btn_se_over",			"help/helptop/btn_se",					 450, 61, 450, 61));
		dicFormat.Add(StyleName.Help_TutorialOn,			new StyleFormat(true, "help/helptop/btn_tutorial",			"help/helptop/btn_tutorial_over",		 450, 61, 450, 61));
		dicFormat.Add(StyleName.Help_TutorialOff,			new StyleFormat(true, "help/helptop/btn_tutorial_over",		"help/helptop/btn_tutorial",			 450, 61, 450, 61));
		dicFormat.Add(StyleName.Help_Rule,					new StyleFormat(true, "help/helptop/btn_rule",				"help/helptop/btn_rule_over",			 606, 125, 606, 125));
		dicFormat.Add(StyleName.Help_Info,					new StyleFormat(true, "help/helptop/btn_inquiry",			"help/helptop/btn_inquiry_over",		 606, 125, 606, 125));
		dicFormat.Add(StyleName.Help_Logout,				new StyleFormat(true, "help/helptop/btn_logout",			"help/helptop/btn_logout_over",			 199, 45, 199, 45));
		dicFormat.Add(StyleName.Help_Title,					new StyleFormat(false, "help/helptop/title",				null,			 						189, 145));

		// 遊び方
		dicFormat.Add(StyleName.Explanation_Title,			new StyleFormat(true, "help/explanation/title",				null,								308, 44, 547, 42));
		dicFormat.Add(StyleName.Explanation_PageActive,		new StyleFormat(false, "help/explanation/img_active",		null,								12, 12));
		dicFormat.Add(StyleName.Explanation_PageInactive,	new StyleFormat(false, "help/explanation/img_inactive",		null,								12, 12));
		// Explanation pages differ slightly in size per page and per language; page 3, for
		// example, is 620x657 in Japanese and 624x679 in English. A pager should center each page
		// from its own style rather than from one fixed rectangle.
		dicFormat.Add(StyleName.Explanation_Page1,			new StyleFormat(true, "help/explanation/img_page_01",		null,								609, 688, 624, 688));
		dicFormat.Add(StyleName.Explanation_Page2,			new StyleFormat(true, "help/explanation/img_page_02",		null,								606, 671, 616, 671));
		dicFormat.Add(StyleName.Explanation_Page3,			new StyleFormat(true, "help/explanation/img_page_03",		null,								620, 657, 624, 679));
		dicFormat.Add(StyleName.Explanation_Page4,			new StyleFormat(true, "help/explanation/img_page_04",		null,								620, 669, 624, 654));
		dicFormat.Add(StyleName.Explanation_Page5,			new StyleFormat(true, "help/explanation/img_page_05",		null,								616, 663, 609, 663));
		dicFormat.Add(StyleName.Explanation_Page6,			new StyleFormat(true, "help/explanation/img_page_06",		null,								606, 665, 606, 671));

		// チュートリアル
		dicFormat.Add(StyleName.Tutorial_Title,				new StyleFormat(false, "tutorial/title_tutorial",			null,								548, 81));
		dicFormat.Add(StyleName.Tutorial_Text,				new StyleFormat(true, "tutorial/text001",					null,								414, 50, 463, 49));
		dicFormat.Add(StyleName.Tutorial_MainMenu,			new StyleFormat(false, "tutorial/btn_mainmenu",				"tutorial/btn_mainmenu_over",		 227, 74));
		// This popup entry is not language-flagged and has an explicit 240x40 size, so it loads
		// from the given path and never reads the texture's dimensions.
		dicFormat.Add(StyleName.QUEST_SMART_SHUFFLE_POPUP,	new StyleFormat(false, "tutorial/smart_shuffle_popup",		null,								 240, 40));

		// お知らせ
		dicFormat.Add(StyleName.Information_Logo,			new StyleFormat(false, "top/Title",							null,								600, 170));
		dicFormat.Add(StyleName.Information_Agreement,		new StyleFormat(true, "help/infotop/btn_agreement",			"help/infotop/btn_agreement_over",	 450, 61));
		dicFormat.Add(StyleName.Information_OmmercialLaw,	new StyleFormat(true, "help/infotop/btn_ommerciallaw",		"help/infotop/btn_ommerciallaw_over",450, 61));
		dicFormat.Add(StyleName.Information_PrivacyPolicy,	new StyleFormat(true, "help/infotop/btn_privacy policy",	"help/infotop/btn_privacy policy_over", 450, 61));
		dicFormat.Add(StyleName.Information_Inquiry,		new StyleFormat(true, "help/infotop/btn_inquiry",			"help/infotop/btn_inquiry_over",	 450, 61));
		dicFormat.Add(StyleName.Information_GoldNotRelect,	new StyleFormat(true, "help/infotop/btn_gold_not_reflect",		"help/infotop/btn_gold_not_reflect_over",	 450, 61));
		dicFormat.Add(StyleName.Inquiry_Text1,				new StyleFormat(true, "help/inquiry/text001",				null,								 426, 69, 579, 67));
		dicFormat.Add(StyleName.Inquiry_Text2,				new StyleFormat(true, "help/inquiry/text002",				null,								 278, 69, 228, 27));
		dicFormat.Add(StyleName.Inquiry_Text3,				new StyleFormat(true, "help/inquiry/text003",				null,								 445, 212, 533, 138));
		dicFormat.Add(StyleName.Inquiry_Text4,				new StyleFormat(false, "help/inquiry/text004",				null,								 193, 30));
		dicFormat.Add(StyleName.Inquiry_MailButton,			new StyleFormat(false, "help/inquiry/btn_mailaddress",		"help/inquiry/btn_mailaddress_over",450, 61));
		dicFormat.Add(StyleName.News_Text,					new StyleFormat(false, "help/information/text_news",		null,								113, 37));

		// ログイン
		dicFormat.Add(StyleName.Login_Logo,					new StyleFormat(false, "login/logo",						null,								480, 136));
		dicFormat.Add(StyleName.Login_Facebook,				new StyleFormat(true, "login/btn_facebook",					"login/btn_facebook_over",			 525, 60, 525, 60));
		dicFormat.Add(StyleName.Login_Guest,				new StyleFormat(true, "login/btn_guest",					"login/btn_guest_over",				 525, 60, 525, 60));
		dicFormat.Add(StyleName.Login_Text1,				new StyleFormat(true, "login/text001",						null,								525, 248));

		// アカウント
		dicFormat.Add(StyleName.CreateUser_SubTitle,		new StyleFormat(true, "account/subtitle",					null,								  606, 104, 606, 104));
		dicFormat.Add(StyleName.CreateUser_Attention,		new StyleFormat(true, "account/text001",					null,								  453, 157, 528, 139));

		// ショップ
		dicFormat.Add(StyleName.Shop_Title,					new StyleFormat(false, "shop/top/title",					null,								111, 32));
		dicFormat.Add(StyleName.Shop_TicketNum,				new StyleFormat(false, "shop/top/text001",					null,								85, 26));
		dicFormat.Add(StyleName.Shop_ChipNum,				new StyleFormat(false, "shop/top/text002",					null,								66, 26));
		dicFormat.Add(StyleName.Shop_GoldNum,				new StyleFormat(false, "shop/top/text003",					null,								84, 26));
		dicFormat.Add(StyleName.Shop_PossessionItem,		new StyleFormat(true, "shop/top/text004",					null,								194, 37, 324, 32));
		// The five-argument form is used with the language flag true, so these shop tiles load
		// from the language folder at one size for both languages. Shop_TopTicket and Shop_TopItem
		// are one pixel wider (226) than the gold and chip tiles.
		dicFormat.Add(StyleName.Shop_TopGold,				new StyleFormat(true, "shop/top/btn_gold",					"shop/top/btn_gold_over",				225, 225));
		dicFormat.Add(StyleName.Shop_TopGoldDisable,		new StyleFormat(true, "shop/top/btn_gold_unactive",			null,								225, 225));
		dicFormat.Add(StyleName.Shop_TopTicket,				new StyleFormat(true, "shop/top/btn_ticket",				"shop/top/btn_ticket_over",				226, 225));
		dicFormat.Add(StyleName.Shop_TopChip,				new StyleFormat(true, "shop/top/btn_chip",					"shop/top/btn_chip_over",				225, 225));
		dicFormat.Add(StyleName.Shop_TopItem,				new StyleFormat(true, "shop/top/btn_item",					"shop/top/btn_item_over",				226, 225));
		dicFormat.Add(StyleName.Shop_ItemAttention,			new StyleFormat(true, "shop/top/text009",					null,								393, 26, 513, 26));
		dicFormat.Add(StyleName.Shop_Tokusyouhou,			new StyleFormat(true, "shop/top/btn_toku",					"shop/top/btn_toku_over",				291, 45, 291, 45));
		dicFormat.Add(StyleName.Shop_Chip1,					new StyleFormat(true, "shop/chip/btn_1",					"shop/chip/btn_1_over",					153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Chip2,					new StyleFormat(true, "shop/chip/btn_2",					"shop/chip/btn_2_over",					153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Chip3,					new StyleFormat(true, "shop/chip/btn_3",					"shop/chip/btn_3_over",					153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Chip4,					new StyleFormat(true, "shop/chip/btn_4",					"shop/chip/btn_4_over",					153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Chip5,					new StyleFormat(true, "shop/chip/btn_5",					"shop/chip/btn_5_over",					153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Chip6,					new StyleFormat(true, "shop/chip/btn_6",					"shop/chip/btn_6_over",					153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Ticket1,				new StyleFormat(true, "shop/ticket/btn_1",					"shop/ticket/btn_1_over",				153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Ticket2,				new StyleFormat(true, "shop/ticket/btn_2",					"shop/ticket/btn_2_over",				153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Ticket3,				new StyleFormat(true, "shop/ticket/btn_3",					"shop/ticket/btn_3_over",				153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Ticket4,				new StyleFormat(true, "shop/ticket/btn_4",					"shop/ticket/btn_4_over",				153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Ticket5,				new StyleFormat(true, "shop/ticket/btn_5",					"shop/ticket/btn_5_over",				153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Ticket6,				new StyleFormat(true, "shop/ticket/btn_6",					"shop/ticket/btn_6_over",				153, 153, 153, 153));
		// Item labels have no pressed image, so they are meant to be drawn as labels, or as
		// buttons without pressed feedback.
		dicFormat.Add(StyleName.Shop_Shuffle,				new StyleFormat(true, "shop/item/lbl_shuffle", 				null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Shuffle_Multi,			new StyleFormat(true, "shop/item/lbl_shuffle_multi",		null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Double,				new StyleFormat(true, "shop/item/lbl_double", 				null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Double_Multi,			new StyleFormat(true, "shop/item/lbl_double_multi",			null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Change,				new StyleFormat(true, "shop/item/lbl_change", 				null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Change_Multi,			new StyleFormat(true, "shop/item/lbl_change_multi", 		null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_HighLow,				new StyleFormat(true, "shop/item/lbl_highlow", 				null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_HighLow_Multi,			new StyleFormat(true, "shop/item/lbl_highlow_multi",		null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Target,				new StyleFormat(true, "shop/item/lbl_target", 				null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Target_Multi,			new StyleFormat(true, "shop/item/lbl_target_multi", 		null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Time,					new StyleFormat(true, "shop/item/btn_00140", 				null, 									153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Time_Multi,			new StyleFormat(true, "shop/item/btn_00140",  				null, 									153, 153, 153, 153));
		dicFormat.Add(StyleName.Shop_Slash,					new StyleFormat(true, "shop/item/lbl_slash", 				null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_Slash_Multi,			new StyleFormat(true, "shop/item/lbl_slash_multi",			null, 									153, 146, 153, 146));
		dicFormat.Add(StyleName.Shop_BuyButton,				new StyleFormat(true, "shop/btn_buy",						"shop/btn_buy_over",					133, 45));
		dicFormat.Add(StyleName.Shop_BuyConfirm,			new StyleFormat(true, "shop/top/text005",					null,								132, 37, 381, 32));
		dicFormat.Add(StyleName.Shop_SpentGold,				new StyleFormat(true, "shop/top/text010",					null,								133, 27, 155, 27));
		dicFormat.Add(StyleName.Shop_BuyComplate,			new StyleFormat(true, "shop/top/text006",					null,								131, 37, 389, 36));
		dicFormat.Add(StyleName.Shop_BuyCancel,				new StyleFormat(true, "shop/top/text007",					null,								290, 61, 372, 59));
		dicFormat.Add(StyleName.Shop_TicketOverflow,		new StyleFormat(true, "shop/ticket/text04",					null,								310, 29, 293, 59));
		dicFormat.Add(StyleName.Shop_GoldEmpty,				new StyleFormat(true, "shop/top/text008",					null,								267, 29, 371, 27));
		dicFormat.Add(StyleName.Shop_GoldEmptyOnline,		new StyleFormat(true, "shop/top/text016",					null,								482, 80, 371, 91));
		dicFormat.Add(StyleName.Shop_ChipOverflow,			new StyleFormat(true, "shop/chip/text007",					null,								286, 29, 298, 59));
		dicFormat.Add(StyleName.Shop_ItemOverflow,			new StyleFormat(true, "shop/item/text005",					null,								331, 125, 414, 155));
		dicFormat.Add(StyleName.Shop_BuyGold,				new StyleFormat(true, "shop/top/btn_gold_buy",				"shop/top/btn_gold_buy_over",			 227, 74, 227, 74));
		dicFormat.Add(StyleName.Shop_BuyTicketComplate,		new StyleFormat(true, "shop/ticket/text005",				null,								253, 28, 385, 27));
		dicFormat.Add(StyleName.Shop_BuyTicketText,			new StyleFormat(true, "shop/ticket/text006",				null,								481, 26, 385, 27));
		dicFormat.Add(StyleName.Shop_BuyChipComplate,		new StyleFormat(true, "shop/chip/text008",					null,								223, 28, 361, 27));
		dicFormat.Add(StyleName.Shop_BuyChipText,			new StyleFormat(true, "shop/chip/text009",					null,								601, 53, 385, 27));
		dicFormat.Add(StyleName.Shop_BuyItemComplate,		new StyleFormat(true, "shop/item/text004",					null,								247, 28, 360, 27));
		dicFormat.Add(StyleName.Shop_BuyItemText,			new StyleFormat(true, "shop/item/text006",					null,								429, 53, 385, 27));
		dicFormat.Add(StyleName.Shop_BuyItemError,			new StyleFormat(true, "shop/top/text012",					null,								473, 32, 473, 32));

		// ゴールド・クレジット画面
		dicFormat.Add(StyleName.GoldBtn001,					new StyleFormat(false, "shop/gold/btn_gold_001",			"shop/gold/btn_gold_001_over",			153, 153));
		dicFormat.Add(StyleName.GoldBtn002,					new StyleFormat(false, "shop/gold/btn_gold_002",			"shop/gold/btn_gold_002_over",			153, 153));
		dicFormat.Add(StyleName.GoldBtn003,					new StyleFormat(false, "shop/gold/btn_gold_003",			"shop/gold/btn_gold_003_over",			153, 153));
		dicFormat.Add(StyleName.GoldBtn004,					new StyleFormat(false, "shop/gold/btn_gold_004",			"shop/gold/btn_gold_004_over",			153, 153));
		dicFormat.Add(StyleName.GoldBtn005,					new StyleFormat(false, "shop/gold/btn_gold_005",			"shop/gold/btn_gold_005_over",			153, 153));
		dicFormat.Add(StyleName.GoldBtn006,					new StyleFormat(false, "shop/gold/btn_gold_006",			"shop/gold/btn_gold_006_over",			153, 153));
		dicFormat.Add(StyleName.GoldText001,				new StyleFormat(false, "shop/gold/text001",					null,								487, 26));

		// メンテナンスメッセージボックス
		dicFormat.Add(StyleName.MsgBox_SiteButton,			new StyleFormat(true, "main_update/btn_site",				"main_update/btn_site_over",			 227, 74, 227, 74));

		// 通貨
		dicFormat.Add(StyleName.CrrencyDollar,				new StyleFormat(false, "shop/gold/text_dollar",				string.Empty,							12, 17));
		dicFormat.Add(StyleName.CrrencyYen,					new StyleFormat(false, "shop/gold/text_yen",				string.Empty,							13, 15));

		// ルール説明
		dicFormat.Add(StyleName.Rule_Title,					new StyleFormat(false, "tutorial/title",					null,								273, 135));
		dicFormat.Add(StyleName.Rule_BasicRuleButton,		new StyleFormat(false, "tutorial/btn_basicrule",			"tutorial/btn_basicrule_over",		450, 61));
		dicFormat.Add(StyleName.Rule_GameScreenButton,		new StyleFormat(false, "tutorial/btn_gamescreen",			"tutorial/btn_gamescreen_over",		450, 61));
		dicFormat.Add(StyleName.Rule_ItemButton,			new StyleFormat(false, "tutorial/btn_itemrule",				"tutorial/btn_itemrule_over",		450, 61));

		// 対戦リクエスト
		dicFormat.Add(StyleName.BattleRequest_Title,			new StyleFormat(true, "battle_request/lbl_title",			null,						 							606, 104));
		dicFormat.Add(StyleName.BattleRequest_UserID,			new StyleFormat(true, "battle_request/text_user_id", 		null,						 							169, 36, 169, 36));
		dicFormat.Add(StyleName.BattleRequest_BattleButton,		new StyleFormat(true, "battle_request/btn_battle", 			"battle_request/btn_battle_over",			113, 46, 113, 46));
		dicFormat.Add(StyleName.BattleRequest_InputUserID,		new StyleFormat(true, "battle_request/text_input_user_id", 	null,						 							435, 26, 435, 26));
		dicFormat.Add(StyleName.BattleRequest_MarkCautionText,	new StyleFormat(true, "battle_request/text_mark_caution", 	null,						 							444, 79, 444, 79));
		dicFormat.Add(StyleName.BattleRequest_FacebookCautionText,new StyleFormat(true, "battle_request/text_facebook_caution", null,						 							612, 104, 612, 104));
		dicFormat.Add(StyleName.BattleRequest_CheckBox_UnChecked,new StyleFormat(false, "battle_request/btn_check_unchecked", 	null,						 							45, 42));
		dicFormat.Add(StyleName.BattleRequest_CheckBox_Checked,	new StyleFormat(false, "battle_request/btn_check_checked", 	null,						 							45, 42));
		dicFormat.Add(StyleName.BattleRequest_DeleteButton,		new StyleFormat(false, "battle_request/btn_delete", 		"battle_request/btn_delete_over",			48, 48));
		dicFormat.Add(StyleName.BattleRequest_RegistButton,		new StyleFormat(true, "battle_request/btn_regist", 			"battle_request/btn_regist_over",			158, 45, 158, 45));
		dicFormat.Add(StyleName.BattleRequest_MarkTabActive,	new StyleFormat(true, "battle_request/btn_mark_tab", 		null, 						 							145, 40));
		dicFormat.Add(StyleName.BattleRequest_MarkTabInactive, 	new StyleFormat(true, "battle_request/btn_mark_tab_inactive", null, 					 							145, 40));
		dicFormat.Add(StyleName.BattleRequest_FacebookTabActive, new StyleFormat(false, "battle_request/btn_facebook_tab", 	null, 						 							145, 40));
		dicFormat.Add(StyleName.BattleRequest_FacebookTabInactive, new StyleFormat(false, "battle_request/btn_facebook_tab_inactive", 	null, 			 			 				145, 40));
		dicFormat.Add(StyleName.BattleRequest_TabLine, 			new StyleFormat(false, "battle_request/lbl_tab_line", 		null, 						 							522,  5));
		dicFormat.Add(StyleName.BattleRequest_DeleteText,		new StyleFormat(true, "battle_request/text_delete", 		null,						 							220, 37, 220, 37));
		dicFormat.Add(StyleName.BattleRequest_MarkFailedText,	new StyleFormat(true, "battle_request/text_mark_failed", 	null,						 							459, 126, 459, 126));
		dicFormat.Add(StyleName.BattleRequest_TreatText,		new StyleFormat(true, "battle_request/text_treat", 			null,						 							190, 30, 190, 30));

		// The receive title gives one size pair, so both languages get 367x38, loaded from the
		// language folder.
		dicFormat.Add(StyleName.BattleReceive_Title,			new StyleFormat(true, "battle_receive/lbl_title",			null,						 							367, 38));
		dicFormat.Add(StyleName.BattleReceive_CloseCancelText,	new StyleFormat(true, "battle_receive/text_close_cancel",	null,						 							447, 55, 447, 55));
		dicFormat.Add(StyleName.BattleReceive_DenialAllBattleText,new StyleFormat(true, "battle_receive/text_denial_all_battle",	null,						 							550, 38, 550, 38));

	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="lang">Lang.</param>
	public static void Initialize(NmLang lang)
	{
		// The language must be stored before the cache is cleared and styles are rebuilt.
		// Language-flagged styles read _NmLang when GetStyle next builds them, both for the folder
		// prefix and for the size pair.
		_NmLang = lang;
		// Clearing every cached style, not only the language-flagged ones, makes the next GetStyle
		// rebuild each style under the new language. Without this, styles built before a language
		// change would keep their old textures and sizes.
		ReleaseAll();
	}


	/// <summary>
	/// 全スタイルの開放
	/// </summary>
	public static void ReleaseAll()
	{
		// Each cached style has its backgrounds cleared before the dictionary is emptied. Any
		// caller still holding the NmStyle or its GUIStyle from an earlier GetStyle sees the
		// cleared backgrounds, because the same GUIStyle object is changed.
		foreach (KeyValuePair<StyleName, NmStyle> panel in dicStyle) {
			panel.Value.GUIStyle.normal.background = null;
			panel.Value.GUIStyle.active.background = null;
		}
		// After clearing, the cache is empty. GetStyle will build a fresh GUIStyle and load the
		// textures again on the next request for each key.
		dicStyle.Clear();
	}

	/// <summary>
	/// スタイルの開放
	/// </summary>
	/// <param name="style">スタイル名</param>
	public static void Release(StyleName style)
	{
		// Releasing a key that has not been built, or was already released, returns without
		// touching dicFormat. Calling Release twice is therefore harmless, and the entry can still
		// be built again later.
		if (!dicStyle.ContainsKey(style)) {
			// スタイルが生成されてない場合は生成しない
			return;
		}

		NmStyle st = dicStyle[style];
		// The GUIStyle backgrounds are cleared before the entry is removed, so references to this
		// GUIStyle kept elsewhere stop drawing the image. The next GetStyle for this key builds a
		// new object instead.
		st.GUIStyle.normal.background = null;
		st.GUIStyle.active.background = null;
		dicStyle.Remove(style);
	}

	/// <summary>
	/// スタイルの取得
	/// </summary>
	/// <returns>NmStyle</returns>
	/// <param name="style">Style.</param>
	public static NmStyle GetStyle(StyleName style)
	{
		// A cache hit returns the object built earlier. Repeated calls for one key within a
		// language share one GUIStyle until Release, ReleaseAll or Initialize removes it.
		if (dicStyle.ContainsKey(style)) {
			return dicStyle[style];
		}

		// The indexer throws KeyNotFoundException for a StyleName that the static constructor did
		// not register, so every StyleName passed to any helper here must have an entry above.
		StyleFormat fmt = dicFormat[style];
		NmStyle st;
		// The entry's language flag alone decides whether paths are prefixed with the language
		// folder and whether the English size pair can be used; non-flagged entries always use the
		// Japanese pair or the texture size.
		if (!fmt.Language) {
			st = CreateStyle(fmt);
		} else {
			st = CreateStyleLang(fmt);
		}

		// The style is stored only after the create method returns. If creation throws, nothing is
		// cached and the next call tries the load again and logs again.
		dicStyle[style] = st;
		return st;
	}

	/// <summary>
	/// スタイル作成
	/// </summary>
	/// <returns>作成したスタイル</returns>
	/// <param name="fmt">Fmt.</param>
	private static NmStyle CreateStyle(StyleFormat fmt)
	{
		// A missing texture does not throw by itself. Any exception here comes from reading the
		// size of a background that did not load, and the catch below logs the paths before
		// passing the exception on.
		try {
			GUIStyle guist = new GUIStyle();

			// 画像の取得
			if (!string.IsNullOrEmpty(fmt.Normal)) {
				// Resources.Load returns null when nothing is found at the path, and the as-cast
				// also yields null if the asset is not a Texture2D. Either way the background
				// stays null and nothing is drawn for that state.
				guist.normal.background = Resources.Load(fmt.Normal) as Texture2D;
			}
			// The pressed texture is loaded independently of the normal one, so an entry may have
			// only a pressed image, as Profile_IconFrame does.
			if (!string.IsNullOrEmpty(fmt.Active)) {
				guist.active.background = Resources.Load(fmt.Active) as Texture2D;
			}

			NmStyle st = new NmStyle();
			st.GUIStyle = guist;
			// A registered size is used only when both width and height are positive. Otherwise
			// the size comes from the texture. For non-flagged entries the Japanese pair is used
			// even when _NmLang is another language; the five-argument constructor makes both
			// pairs equal anyway.
			if (fmt.WidthJa > 0 && fmt.HeightJa > 0) {
				st.Width = fmt.WidthJa;
				st.Height = fmt.HeightJa;
			} else if (guist.normal.background != null) {
				// Without a registered size, the normal texture's own pixel size is used. With the
				// three-argument constructor, which registers zeros, this is the path every entry
				// takes.
				st.Width = guist.normal.background.width;
				st.Height = guist.normal.background.height;
			} else {
				// This fallback runs only when there is no registered size and no normal texture.
				// If the pressed texture is also missing or empty, reading its width throws
				// NullReferenceException, which the catch logs and rethrows.
				st.Width = guist.active.background.width;
				st.Height = guist.active.background.height;
			}
			return st;

		} catch (Exception e) {
			// The message lists both paths as written, so a failed build can be traced to its
			// entry. The exception is then rethrown to GetStyle's caller, and the style is not
			// cached.
			Debug.Log(string.Format("Read Texture Error : {0} {1}", fmt.Normal, fmt.Active));
			throw e;
		}
	}


	/// <summary>
	/// 言語が付けられたスタイル作成
	/// </summary>
	/// <returns>作成したスタイル</returns>
	/// <param name="fmt">Fmt.</param>
	private static NmStyle CreateStyleLang(StyleFormat fmt)
	{
		// Unlike CreateStyle, this version always reads a texture's size before applying the
		// registered size. A language-flagged entry whose normal and pressed textures both fail to
		// load throws here even if it has positive sizes.
		try {
			GUIStyle guist = new GUIStyle();

			// 画像の取得
			if (!string.IsNullOrEmpty(fmt.Normal)) {
				// The texture is loaded from the folder returned by _NmLang.ToName(), joined to
				// the entry's path with a slash. The same entry therefore resolves to a different
				// asset for each language.
				guist.normal.background = Resources.Load(_NmLang.ToName() + "/" + fmt.Normal) as Texture2D;
			}
			if (!string.IsNullOrEmpty(fmt.Active)) {
				guist.active.background = Resources.Load(_NmLang.ToName() + "/" + fmt.Active) as Texture2D;
			}

			NmStyle st = new NmStyle();
			st.GUIStyle = guist;
			// The texture size is taken first, preferring the normal image and falling back to the
			// pressed one. It is kept as the result for languages not named in the switch below,
			// or when that language's pair is not positive.
			if (guist.normal.background != null) {
				st.Width = guist.normal.background.width;
				st.Height = guist.normal.background.height;
			} else {
				st.Width = guist.active.background.width;
				st.Height = guist.active.background.height;
			}

			// Only ja and en have size pairs; any other value of _NmLang keeps the texture's own
			// size. Example: SelectRoomErrorTitle is 470x44 under ja, 383x74 under en, and the
			// texture size under anything else.
			switch (_NmLang) {
			case NmLang.ja:
				// Both numbers must be positive for the Japanese pair to replace the texture size;
				// a pair with one zero leaves the texture size in place.
				if (fmt.WidthJa > 0 && fmt.HeightJa > 0) {
					st.Width = fmt.WidthJa;
					st.Height = fmt.HeightJa;
				}
				break;
			case NmLang.en:
				// The English pair is used under the same rule. Five-argument entries copy the
				// Japanese numbers here, so they give the same size in both languages.
				if (fmt.WidthEn > 0 && fmt.HeightEn > 0) {
					st.Width = fmt.WidthEn;
					st.Height = fmt.HeightEn;
				}
				break;
			}
			return st;

		} catch (Exception e) {
			// The logged paths include the language folder, matching what was actually passed to
			// Resources.Load.
			Debug.Log(string.Format("Read Texture Error : {0}/{1} {2}/{3}", _NmLang.ToName(), fmt.Normal, _NmLang.ToName(), fmt.Active));
			throw e;
		}
	}


	/// <summary>
	/// スタイルのサイズを基準として、中央にくるRectを求める
	/// </summary>
	/// <returns>求まったRect</returns>
	/// <param name="name">スタイル名</param>
	public static Rect GetCenter(StyleName name)
	{
		// Building or fetching the style here means the first centering call can load the texture.
		// Unregistered names fail here in the same way as in GetStyle.
		NmStyle st = GetStyle(name);

		// The reference area is the whole client area as reported by CommonFunc, starting at the
		// origin.
		Rect rc = new Rect(
			0,
			0,
			CommonFunc.ClientWidth,
			CommonFunc.ClientHeight
		);
		// Centering uses the style's resolved size, so a language-flagged style may be centered at
		// a different position in ja and en.
		return GetCenter(rc, st.Width, st.Height);
	}

	/// <summary>
	/// スタイルのサイズを基準として、中央にくるRectを求める
	/// </summary>
	/// <returns>求まったRect</returns>
	/// <param name="rc">基準となる領域</param>
	/// <param name="name">スタイル名</param>
	public static Rect GetCenter(Rect rc, StyleName name)
	{
		// Same as the overload above, but centers within a given rectangle instead of the whole
		// client area.
		NmStyle st = GetStyle(name);
		return GetCenter(rc, st.Width, st.Height);
	}


	/// <summary>
	/// サイズに沿った、中央にくるRectを求める
	/// </summary>
	/// <returns>求まったRect</returns>
	/// <param name="rc">基準となる領域</param>
	/// <param name="intWidth">求まるRectの幅</param>
	/// <param name="intHeight">求まるRectの高さ</param>
	public static Rect GetCenter(Rect rc, int intWidth, int intHeight)
	{
		// The rectangle's width and position are truncated to whole pixels before centering, and
		// integer division drops odd half pixels. For rc = (0, 0, 640, 1136) and a 607x638 style,
		// x = 33 / 2 = 16.
		int x = ((int)rc.width - intWidth) / 2 + (int)rc.x;
		// With the same numbers, y = (1136 - 638) / 2 = 249. When the size is larger than the area
		// the offset is negative, for example (600 - 607) / 2 = -3, so the result extends past
		// both edges.
		int y = ((int)rc.height - intHeight) / 2 + (int)rc.y;
		return new Rect(x, y, intWidth, intHeight);
	}


	/// <summary>
	/// スタイルのサイズを基準として、中央にくる位置を求める
	/// </summary>
	/// <returns>求まった位置</returns>
	/// <param name="name">スタイル名</param>
	public static int GetLeftCenter(StyleName name)
	{
		// Centers horizontally across the whole client width reported by CommonFunc.
		return GetLeftCenter(name, CommonFunc.ClientWidth);
	}

	/// <summary>
	/// スタイルのサイズを基準として、中央にくる位置を求める
	/// </summary>
	/// <returns>求まった位置</returns>
	/// <param name="name">スタイル名</param>
	/// <param name="intBaseWidth">基準となる幅</param>
	public static int GetLeftCenter(StyleName name, int intBaseWidth)
	{
		NmStyle st = GetStyle(name);
		// Unlike GetCenter, no origin is added, so the result is an offset from the left edge of
		// the given width. For a base width of 640 and a 227-wide style it is 413 / 2 = 206.
		return (intBaseWidth - st.Width) / 2;
	}

	/// <summary>
	/// スタイルから画像を作成
	/// </summary>
	/// <param name="style">スタイル名</param>
	/// <param name="intLeft">描画位置X</param>
	/// <param name="intTop">描画位置Y</param>
	public static void DrawLabel(StyleName style, int intLeft, int intTop)
	{
		// The label's rectangle takes the style's resolved size, so a language-flagged image gets
		// its language's size. GUI.Label is an immediate-mode call and draws only when this runs
		// during OnGUI.
		NmStyle st = GetStyle(style);
		Rect rc = new Rect(intLeft, intTop, st.Width, st.Height);
		// The empty string makes the label show only the style's normal background, with no text.
		GUI.Label(rc, string.Empty, st.GUIStyle);
	}


	/// <summary>
	/// スタイルから画像を作成
	/// </summary>
	/// <returns>描画した上の位置</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="intLeft">描画位置X</param>
	/// <param name="fltVerticalPercent">垂直中央からの割合</param>
	public static int DrawLabelVerPer(StyleName style, int intLeft, float fltVerticalPercent)
	{
		NmStyle st = GetStyle(style);
		// The percentage gives the label's vertical center as a share of the client height,
		// measured from the top. With a client height of 1136, 50 percent and a 638-high style:
		// 568 - 319 = 249.
		int intTop = (int)(CommonFunc.ClientHeight * fltVerticalPercent * 0.01f) - (st.Height / 2);
		// Drawing at the computed top and returning it lets the caller place further controls
		// relative to this label.
		DrawLabel(style, intLeft, intTop);
		return intTop;
	}


	/// <summary>
	/// スタイルから画像を作成
	/// </summary>
	/// <returns>描画した左の位置</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="fltHorizontalPercent">水平中央からの割合</param>
	/// <param name="intTop">描画位置Y</param>
	public static int DrawLabelHorPer(StyleName style, float fltHorizontalPercent, int intTop)
	{
		NmStyle st = GetStyle(style);
		// The horizontal center is placed at the given share of the client width. With width 640,
		// 50 percent and a 227-wide style, the left edge is 320 - 113 = 207, because the half
		// width is truncated by integer division.
		int intLeft = (int)(CommonFunc.ClientWidth * fltHorizontalPercent * 0.01f) - (st.Width / 2);
		DrawLabel(style, intLeft, intTop);
		return intLeft;
	}

	/// <summary>
	/// スタイルから画像を作成
	/// </summary>
	/// <returns>描画した左の位置</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="fltHorizontalPercent">水平中央からの割合</param>
	/// <param name="intTop">描画位置Y</param>
	/// <param name="intWidth">幅</param>
	/// <param name="intHeight">高さ</param>
	public static int DrawLabelHorPer(StyleName style, float fltHorizontalPercent, int intTop, int intWidth, int intHeight)
	{
		NmStyle st = GetStyle(style);
		// Centering here uses the width passed in, not the style's width, so the image is drawn at
		// the caller's size with its center at the given percentage.
		int intLeft = (int)(CommonFunc.ClientWidth * fltHorizontalPercent * 0.01f) - (intWidth / 2);
		DrawLabel(style, intLeft, intTop, intWidth, intHeight);
		return intLeft;
	}

	/// <summary>
	/// スタイルから画像を作成
	/// </summary>
	/// <param name="style">スタイル名</param>
	/// <param name="intLeft">描画位置X</param>
	/// <param name="intTop">描画位置Y</param>
	/// <param name="intWidth">幅</param>
	/// <param name="intHeight">高さ</param>
	public static void DrawLabel(StyleName style, int intLeft, int intTop, int intWidth, int intHeight)
	{
		NmStyle st = GetStyle(style);
		// The rectangle uses the size passed in, which may differ from the style's registered
		// size; Unity then draws the background into that rectangle.
		Rect rc = new Rect(intLeft, intTop, intWidth, intHeight);
		GUI.Label(rc, string.Empty, st.GUIStyle);
	}


	/// <summary>
	/// スタイルからボタンを作成
	/// </summary>
	/// <returns>ボタンが押されたか</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="intLeft">描画位置X</param>
	/// <param name="intTop">描画位置Y</param>
	public static bool DrawButton(StyleName style, int intLeft, int intTop)
	{
		NmStyle st = GetStyle(style);
		// Uses the style's resolved size, so a button has the same size as its label form.
		return DrawButton(style, intLeft, intTop, st.Width, st.Height);
	}


	/// <summary>
	/// スタイルからボタンを作成
	/// </summary>
	/// <returns>ボタンが押されたか</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="intLeft">描画位置X</param>
	/// <param name="intTop">描画位置Y</param>
	/// <param name="intWidth">幅</param>
	/// <param name="intHeight">高さ</param>
	public static bool DrawButton(StyleName style, int intLeft, int intTop, int intWidth, int intHeight)
	{
		NmStyle st = GetStyle(style);
		Rect rc = new Rect(intLeft, intTop, intWidth, intHeight);
		// GUI.Button returns true when the user clicks it. The pressed image comes from the
		// style's active background, and this must also run during OnGUI.
		return GUI.Button(rc, string.Empty, st.GUIStyle);
	}


	/// <summary>
	/// スタイルからボタンを作成
	/// </summary>
	/// <returns>ボタンが押されたか</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="intLeft">描画位置X</param>
	/// <param name="fltVerticalPercent">垂直中央からの割合</param>
	public static bool DrawButtonVerPer(StyleName style, int intLeft, float fltVerticalPercent)
	{
		NmStyle st = GetStyle(style);
		// Same vertical placement as DrawLabelVerPer, but the top position is not returned to the
		// caller.
		int intTop = (int)(CommonFunc.ClientHeight * fltVerticalPercent * 0.01f) - (st.Height / 2);
		return DrawButton(style, intLeft, intTop);
	}


	/// <summary>
	/// スタイルからボタンを作成
	/// </summary>
	/// <returns>ボタンが押されたか</returns>
	/// <param name="style">スタイル名</param>
	/// <param name="fltHorizontalPercent">水平中央からの割合</param>
	/// <param name="intTop">描画位置Y</param>
	public static bool DrawButtonHorPer(StyleName style, float fltHorizontalPercent, int intTop)
	{
		NmStyle st = GetStyle(style);
		// Here the half width is subtracted in float and truncated only at the end. With width
		// 640, 50 percent and a 227-wide style: 320 - 113.5 = 206.5, giving 206, one pixel left of
		// the 207 that DrawLabelHorPer gives for the same inputs.
		int intLeft = (int)(CommonFunc.ClientWidth * fltHorizontalPercent * 0.01f - st.Width / 2f);
		return DrawButton(style, intLeft, intTop);
	}


	/// <summary>
	/// スタイルフォーマット
	/// </summary>
	private class StyleFormat
	{
		/// <summary>
		/// 画像作成情報
		/// </summary>
		/// <param name="bolLanguage">言語付加</param>
		/// <param name="strNormal">Normalパス</param>
		/// <param name="strActive">Activeパス</param>
		public StyleFormat(bool bolLanguage, string strNormal, string strActive) : this(bolLanguage, strNormal, strActive, 0, 0, 0, 0)
		{
		}

		/// <summary>
		/// 画像作成情報
		/// </summary>
		/// <param name="bolLanguage">言語付加</param>
		/// <param name="strNormal">Normalパス</param>
		/// <param name="strActive">Activeパス</param>
		/// <param name="intWidth">幅</param>
		/// <param name="intHeight">高さ</param>
		public StyleFormat(bool bolLanguage, string strNormal, string strActive, int intWidth, int intHeight) : this(bolLanguage, strNormal, strActive, intWidth, intHeight, intWidth, intHeight)
		{
		}

		/// <summary>
		/// 画像作成情報
		/// </summary>
		/// <param name="bolLanguage">言語付加</param>
		/// <param name="strNormal">Normalパス</param>
		/// <param name="strActive">Activeパス</param>
		/// <param name="intWidthJa">日本語幅</param>
		/// <param name="intHeightJa">日本語高</param>
		/// <param name="intWidthEn">英語幅</param>
		/// <param name="intHeightEn">英語高</param>
		public StyleFormat(bool bolLanguage, string strNormal, string strActive,
															int intWidthJa, int intHeightJa,
															int intWidthEn, int intHeightEn)
		{
			// All three constructors end here. The three-argument form passes zeros, so the size
			// comes from the texture. The five-argument form passes its single pair as both the
			// Japanese and the English size.
			Language = bolLanguage;
			Normal = strNormal;
			Active = strActive;
			// The size of a non-flagged entry is read only from WidthJa and HeightJa. The English
			// pair matters only for language-flagged entries built while _NmLang is en.
			WidthJa = intWidthJa;
			HeightJa = intHeightJa;
			WidthEn = intWidthEn;
			HeightEn = intHeightEn;
		}

		/// <summary>
		/// 言語付加プロパティ
		/// </summary>
		/// <value>言語付加プロパティ</value>
		public bool Language { get; set; }

		/// <summary>
		/// Normalパスプロパティ
		/// </summary>
		/// <value>Normalパス</value>
		public string Normal { get; set; }

		/// <summary>
		/// Activeパスプロパティ
		/// </summary>
		/// <value>Active</value>
		public string Active { get; set; }

		/// <summary>
		/// 日本語幅プロパティ
		/// </summary>
		/// <value>日本語幅</value>
		public int WidthJa { get; set; }

		/// <summary>
		/// 日本語高プロパティ
		/// </summary>
		/// <value>日本語高</value>
		public int HeightJa { get; set; }

		/// <summary>
		/// 英語幅プロパティ
		/// </summary>
		/// <value>英語幅</value>
		public int WidthEn { get; set; }

		/// <summary>
		/// 英語高プロパティ
		/// </summary>
		/// <value>英語高プロパティ</value>
		public int HeightEn { get; set; }

	}
}
