/*
 * Keeps the game's persistent settings in Unity PlayerPrefs and exposes each one as a property.
 * Most getters read PlayerPrefs directly. Most setters only put the new value in a static nullable
 * field, and the per-frame Update writes that field to PlayerPrefs, calls Save and clears it. So a
 * value assigned in one frame is not visible to its getter until the next Update has run.
 * SaveOfflineUserDetails and SaveMsGameSettings build on those setters to record per-user ticket
 * data and timing values taken from the master game settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Numer0n.Core.App;
using Numer0n.Core.Ms;
using UnityEngine;
using Numer0n.Core;

/// <summary>
/// A MonoBehaviour whose pending values live in static fields, so they are shared by every
/// instance. Staged values reach PlayerPrefs only while at least one enabled instance is receiving
/// Update calls.
/// </summary>
public class Numer0nSetting : MonoBehaviour {
	/// <summary>
	/// The seven properties under the numbered keys hold values copied from the master game
	/// settings by SaveMsGameSettings. Each is a string because SaveMsGameSettings stores the
	/// integers in text form.
	/// </summary>
	public string SetNumberTime {
		get {
			// The getter reads the persisted value, not the pending one, and PlayerPrefs.GetString
			// returns an empty string when the key has never been written.
			return PlayerPrefs.GetString("10001");
		}
		set {
			// Assignment only stages the value for the next Update, so reading the property right
			// after setting it still returns the old stored value.
			_SetNumberTime = value;
		}
	}
	/// <summary>
	/// Null means nothing is pending. Assigning null is therefore treated as "no change", and the
	/// stored value stays as it was.
	/// </summary>
	private static string _SetNumberTime;
	
	public string DefenceItemUseTime {
		get {
			return PlayerPrefs.GetString("10002");
		}
		set {
			_DefenceItemUseTime = value;
		}
	}
	private static string _DefenceItemUseTime;
	
	public string OffenceTime {
		get {
			return PlayerPrefs.GetString("10003");
		}
		set {
			_OffenceTime = value;
		}
	}
	private static string _OffenceTime;
	
	public string ShowEatBiteTime {
		get {
			return PlayerPrefs.GetString("10004");
		}
		set {
			_ShowEatBiteTime = value;
		}
	}
	private static string _ShowEatBiteTime;
	
	public string TurnNotifyTime {
		get {
			return PlayerPrefs.GetString("10005");
		}
		set {
			_TurnNotifyTime = value;
		}
	}
	private static string _TurnNotifyTime;
	
	public string ItemThinkTime {
		get {
			return PlayerPrefs.GetString("10006");
		}
		set {
			_ItemThinkTime = value;
		}
	}
	private static string _ItemThinkTime;
	
	public string ContinueWaitTime {
		get {
			return PlayerPrefs.GetString("10007");
		}
		set {
			_ContinueWaitTime = value;
		}
	}
	private static string _ContinueWaitTime;
	
	public string LastLoggedUserID {
		get {
			// This key is written at the end of SaveOfflineUserDetails with the user ID that was
			// just saved.
			return PlayerPrefs.GetString("LLUID");
		}
		set {
			_LastLoggedUserID = value;
		}
	}
	private static string _LastLoggedUserID;
	
	/// <summary>
	/// This array and the two ticket arrays below are parallel and matched by index: entry i of
	/// each belongs to the same user ID.
	/// </summary>
	public string[] OfflineUserList {
		get {
			// Reads the array stored under "IDArray" through PlayerPrefsX, not through plain
			// PlayerPrefs.
			return PlayerPrefsX.GetStringArray("IDArray");
		}
		set {
			_OfflineUserList = value;
		}
	}
	private static string[] _OfflineUserList;
	
	public int[] OfflineUserTicketList {
		get {
			// Ticket counts per user, at the same index as the user's ID in OfflineUserList.
			return PlayerPrefsX.GetIntArray("ActualTicketArray");
		}
		set {
			_OfflineUserTicketList = value;
		}
	}
	private static int[] _OfflineUserTicketList;
	
	public int[] OfflineUserUsedTicketList {
		get {
			// Per-user used-ticket counts; SaveOfflineUserDetails resets an entry to 0 whenever it
			// saves that user.
			return PlayerPrefsX.GetIntArray("UsedTicketArray");
		}
		set {
			_OfflineUserUsedTicketList = value;
		}
	}
	private static int[] _OfflineUserUsedTicketList;
	
	//--------------------------------------------------------------------------
	
	public NmLang Language {
		get {
			// With no stored value, the default is the name of NmLang.ja, so a fresh install reads
			// as ja.
			string tmp = PlayerPrefs.GetString("Language", NmLang.ja.ToName());
			// Enum.IsDefined with a string is case-sensitive. Any stored text that is not exactly
			// an NmLang member name falls back to ja instead of letting Enum.Parse throw.
			if (Enum.IsDefined(typeof(NmLang), tmp) == false) {
				return NmLang.ja;
			}
			return (NmLang)Enum.Parse(typeof(NmLang), tmp);
		}
		set {
			_Language = value;
		}
	}
	/// <summary>
	/// Null means no language change is pending; Update writes the value through ToName and then
	/// resets the field to null.
	/// </summary>
	private static NmLang? _Language = null; // 言語コード（保存前の値を持っておく）
	
	public bool EnableBGM {
		get {
			string tmp = PlayerPrefs.GetString("EnableBGM", "1");
			// Flags are stored as the strings "0" and "1". Only "1" reads as true, and the default
			// of "1" means background music counts as enabled until a value is saved.
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_EnableBGM = value;
		}
	}
	private static bool? _EnableBGM = null; // ゲーム内BGM
	
	public bool EnableSE {
		get {
			string tmp = PlayerPrefs.GetString("EnableSE", "1");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_EnableSE = value;
		}
	}
	private static bool? _EnableSE = null; // ゲーム内SE

	public bool IsCreatePlayer {
		get {
			// Defaults to "0", so the player counts as not created until true has been stored
			// under "IsPlayerCreate". The key name differs from the property name.
			string tmp = PlayerPrefs.GetString("IsPlayerCreate", "0");
			return ( string.Equals(tmp, "1") ) ? true : false;
		}
		set {
			_IsCreatePlayer = value;
		}
	}
	private static bool? _IsCreatePlayer = null; // プレイヤー作成済みか

	public AutoLoginType AutoLoginType {
		get {
			// Same fallback pattern as Language: a missing or unrecognised name reads as
			// AutoLoginType.None.
			string tmp = PlayerPrefs.GetString("AutoLoginType", AutoLoginType.None.ToString());
			if (Enum.IsDefined(typeof(AutoLoginType), tmp) == false) {
				return AutoLoginType.None;
			}
			return (AutoLoginType)Enum.Parse(typeof(AutoLoginType), tmp);
		}
		set {
			_AutoLoginType = value;
		}
	}
	private static AutoLoginType? _AutoLoginType = null; // 自動ログインタイプ

	public QuestUserType QuestUserType {
		get {
			string tmp = PlayerPrefs.GetString("QuestUserType", QuestUserType.None.ToString());
			if (Enum.IsDefined(typeof(QuestUserType), tmp) == false) {
				return QuestUserType.None;
			}
			return (QuestUserType)Enum.Parse(typeof(QuestUserType), tmp);
		}
		set {
			// This setter also writes straight to PlayerPrefs and saves. The static field stays
			// set, so the next Update writes the same value again and only then clears it.
			_QuestUserType = value;
			PlayerPrefs.SetString("QuestUserType", _QuestUserType.ToString());
			PlayerPrefs.Save();
		}
	}
	private static QuestUserType? _QuestUserType = null;

	public string Numer0nID {
		get {
			return PlayerPrefs.GetString("Numer0nID");
		}
		set {
			_Numer0nID = value;
		}
	}
	private static string _Numer0nID;
	
	public string Numer0nUserName {
		get {
			return PlayerPrefs.GetString("Numer0nUserName");
		}
		set {
			_Numer0nUserName = value;
			// The user name is persisted immediately here, and Update writes it once more before
			// clearing the pending field.
			PlayerPrefs.SetString("Numer0nUserName", _Numer0nUserName);
			PlayerPrefs.Save();
		}
	}
	private static string _Numer0nUserName;

	public string Numer0nUserIcon {
		get {
			return PlayerPrefs.GetString("Numer0nUserIcon");
		}
		set {
			_Numer0nUserIcon = value;
			PlayerPrefs.SetString("Numer0nUserIcon", _Numer0nUserIcon);
			PlayerPrefs.Save();
		}
	}
	private static string _Numer0nUserIcon;
	
	public string FacebookUserIcon {
		get {
			return PlayerPrefs.GetString("FacebookUserIcon");
		}
		set {
			_FacebookUserIcon = value;
			PlayerPrefs.SetString("FacebookUserIcon", _FacebookUserIcon);
			PlayerPrefs.Save();
		}
	}
	private static string _FacebookUserIcon;
	
	public string Numer0nUserPlayerNumber {
		get {
			return PlayerPrefs.GetString("Numer0nUserPlayerNumber");
		}
		set {
			// The player-number properties only stage their value; the stored string changes on
			// the next Update.
			_Numer0nUserPlayerNumber = value;
		}
	}
	private static string _Numer0nUserPlayerNumber;
	
	public string FacebookUserPlayerNumber {
		get {
			return PlayerPrefs.GetString("FacebookUserPlayerNumber");
		}
		set {
			_FacebookUserPlayerNumber = value;
		}
	}
	private static string _FacebookUserPlayerNumber;
	
	public string FacebookUserName {
		get {
			return PlayerPrefs.GetString("FacebookUserName");
		}
		set {
			_FacebookUserName = value;
			PlayerPrefs.SetString("FacebookUserName", _FacebookUserName);
			PlayerPrefs.Save();
		}
	}
	private static string _FacebookUserName;
		
	public string Numer0nPassword {
		get {
			// Reads back whatever string Update last stored under "Numer0nPassword".
			return PlayerPrefs.GetString("Numer0nPassword");
		}
		set {
			_Numer0nPassword = value;
		}
	}
	private static string _Numer0nPassword;
	
	public DateTime ReadNewsDateTime {
		get {
			string tmp = PlayerPrefs.GetString("ReadNewsDateTime");
			DateTime dt;
			// The stored text must match the fixed 14-digit pattern exactly, the same pattern
			// Update uses to write it. A null format provider means the current culture is used.
			bool isSucceeded = DateTime.TryParseExact(tmp, "yyyyMMddHHmmss", null, DateTimeStyles.None, out dt);
			if (isSucceeded == false) {
				// A missing key or text that does not parse yields a fixed early fallback date
				// instead of an exception.
				return new DateTime (2012, 1, 1);
			}
			return dt;
		}
		set {
			_ReadNewsDateTime = value;
		}
	}
	private static DateTime? _ReadNewsDateTime = null;
	
	public bool EnableTutorial {
		get {
			string tmp = PlayerPrefs.GetString("EnableTutorial", "0");
			// Defaults to "0", so the tutorial is not enabled until true has been staged and
			// flushed.
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_EnableTutorial = value;
		}
	}
	private static bool? _EnableTutorial = null; // チュートリアルに行くかどうか
	
	public bool TutorialCompleteBonus {
		get {
			string tmp = PlayerPrefs.GetString("TutorialCompleteBonus", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_TutorialCompleteBonus = value;
		}
	}
	private static bool? _TutorialCompleteBonus = null; // チュートリアルボーナスを受け取ったか
	
	public bool QuestComplete {
		get {
			string tmp = PlayerPrefs.GetString("QuestComplete", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_IsQuestComplete = value;
			// Written immediately under "QuestComplete" even though the backing field is named
			// _IsQuestComplete; Update flushes that field to the same key.
			string v = (_IsQuestComplete == false) ? "0" : "1";
			PlayerPrefs.SetString("QuestComplete", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _IsQuestComplete = null;	// クエストを受けきったか
	
	public bool Numer0nQuestSkiped {
		get {
			string tmp = PlayerPrefs.GetString("Numer0nQuestSkiped", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_Numer0nQuestSkiped = value;
			// Each quest flag from here on follows the same pattern: the setter persists "0" or
			// "1" at once, and Update repeats the write and clears the field.
			string v = (_Numer0nQuestSkiped == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestSkiped", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _Numer0nQuestSkiped = null;	// クエストスキップ
	
	public bool FacebookQuestSkiped {
		get {
			string tmp = PlayerPrefs.GetString("FacebookQuestSkiped", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_FacebookQuestSkiped = value;
			string v = (_FacebookQuestSkiped == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestSkiped", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _FacebookQuestSkiped = null;	// クエストスキップ
		
	public bool Numer0nQuestChecked {
		get {
			string tmp = PlayerPrefs.GetString("Numer0nQuestChecked", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_Numer0nQuestChecked = value;
			string v = (_Numer0nQuestChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestChecked", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _Numer0nQuestChecked = null;	// クエスト・クリア済みフラグ
	
	public bool FacebookQuestChecked {
		get {
			string tmp = PlayerPrefs.GetString("FacebookQuestChecked", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_FacebookQuestChecked = value;
			string v = (_FacebookQuestChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestChecked", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _FacebookQuestChecked = null;	// クエスト・クリア済みフラグ
	
	public bool Numer0nQuestNewsChecked {
		get {
			string tmp = PlayerPrefs.GetString("Numer0nQuestNewsChecked", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_Numer0nQuestNewsChecked = value;
			string v = (_Numer0nQuestNewsChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestNewsChecked", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _Numer0nQuestNewsChecked = null;	// 手動のみインフォメーションを見たかチェック
	
	public bool FacebookQuestNewsChecked {
		get {
			string tmp = PlayerPrefs.GetString("FacebookQuestNewsChecked", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_FacebookQuestNewsChecked = value;
			string v = (_FacebookQuestNewsChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestNewsChecked", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _FacebookQuestNewsChecked = null;	// 手動のみインフォメーションを見たかチェック
	
	public bool Numer0nQuestStatusChecked {
		get {
			string tmp = PlayerPrefs.GetString("Numer0nQuestStatusChecked", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_Numer0nQuestStatusChecked = value;
			string v = (_Numer0nQuestStatusChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestStatusChecked", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _Numer0nQuestStatusChecked = null;	// 手動のみステータス情報をみたかチェック
	
	public bool FacebookQuestStatusChecked {
		get {
			string tmp = PlayerPrefs.GetString("FacebookQuestStatusChecked", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_FacebookQuestStatusChecked = value;
			string v = (_FacebookQuestStatusChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestStatusChecked", v);
			PlayerPrefs.Save ();
		}
	}
	private static bool? _FacebookQuestStatusChecked = null;	// 手動のみステータス情報をみたかチェック
	
	public bool IsFirstStartUp {
		get {
			// Defaults to "1", so a fresh install reads as the first start-up until false is
			// stored.
			string tmp = PlayerPrefs.GetString("IsFirstStartUp", "1");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_IsFirstStartUp = value;
		}
	}
	private static bool? _IsFirstStartUp = null; // 初回起動フラグ

	public bool IsTOSAgreed {
		get {
			string tmp = PlayerPrefs.GetString("IsTOSAgreed", "1");
			// This getter inverts the stored text. Stored "1", or no key at all, reads as false;
			// any other stored string reads as true.
			return (string.Equals(tmp, "1")) ? false : true;
		}
		set {
			_IsTOSAgreed = value;
		}
	}
	private static bool? _IsTOSAgreed = null;	// EULA同意フラグ
	
	public string StampJSON {
		get {
			return PlayerPrefs.GetString("StampJSON");
		}
		set {
			_StampJSON = value;
		}
	}
	private static string _StampJSON = null; // スタンプショップの情報JSON
	
	public int StampShopVersion {
		get {
			// PlayerPrefs.GetInt returns 0 when the key is absent.
			return PlayerPrefs.GetInt("StampShopVersion");
		}
		set {
			_StampShopVersion = value;
		}
	}
	/// <summary>
	/// This field uses 0 instead of null as its "nothing pending" marker, so assigning 0 is never
	/// written by Update.
	/// </summary>
	private static int _StampShopVersion = 0; // スタンプショップのバージョン情報

	public int Numer0nQuestLevel {
		get {
			// Defaults to level 1 when never stored, while FacebookQuestLevel defaults to 0.
			return PlayerPrefs.GetInt ("Numer0nQuestLevel", 1);
		}
		set {
			_Numer0nQuestLevel = value;
			// The setter persists any value, including negative ones, at once. Update re-writes
			// only values of zero or more.
			PlayerPrefs.SetInt ("Numer0nQuestLevel", _Numer0nQuestLevel);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// A value of -1 means nothing is pending. Update flushes the field only when it is at least 0
	/// and then sets it back to -1.
	/// </summary>
	private static int _Numer0nQuestLevel = -1;
	
	public int FacebookQuestLevel {
		get {
			return PlayerPrefs.GetInt ("FacebookQuestLevel", 0);
		}
		set {
			_FacebookQuestLevel = value;
			PlayerPrefs.SetInt ("FacebookQuestLevel", _FacebookQuestLevel);
			PlayerPrefs.Save ();
		}
	}
	private static int _FacebookQuestLevel = -1;

	public bool IsTokenRegisterCompleteForGuestUser {
		get {
			string tmp = PlayerPrefs.GetString("TokenRegisterCompleteForGuestUser", "0");
			// Defaults to "0", so token registration counts as not done until true has been staged
			// and flushed.
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_IsTokenRegisterCompleteForGuestUser = value;
		}
	}
	private static bool? _IsTokenRegisterCompleteForGuestUser = null;
	
	public bool IsTokenRegisterCompleteForFacebookUser {
		get {
			string tmp = PlayerPrefs.GetString("TokenRegisterCompleteForFacebookUser", "0");
			return (string.Equals(tmp, "1")) ? true : false;
		}
		set {
			_IsTokenRegisterCompleteForFacebookUser = value;
		}
	}
	private static bool? _IsTokenRegisterCompleteForFacebookUser = null;
	
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	// メソッド
	//--------------------------------------------------------------------------
	
	public void Reset()
	{
	}
	
	void Update ()
	{
		// Runs once per frame. Each block writes its pending value, calls PlayerPrefs.Save and
		// resets the field to its "nothing pending" marker, so each staged value is written once
		// per assignment.
		if (_Language != null) {
			PlayerPrefs.SetString("Language", _Language.Value.ToName());
			PlayerPrefs.Save ();
			_Language = null;
		}
		
		if (_EnableBGM != null) {
			// A nullable bool compared with false is true only when it holds false, so a held true
			// is written as "1".
			string bgm = (_EnableBGM == false) ? "0" : "1";
			PlayerPrefs.SetString("EnableBGM", bgm);
			PlayerPrefs.Save ();
			_EnableBGM = null;
		}
		
		if (_EnableSE != null) {
			string se = (_EnableSE == false) ? "0" : "1";
			PlayerPrefs.SetString("EnableSE", se);
			PlayerPrefs.Save ();
			_EnableSE = null;
		}
		
		if (_IsCreatePlayer != null) {
			string b = (_IsCreatePlayer == false) ? "0" : "1";
			PlayerPrefs.SetString("IsPlayerCreate", b);
			PlayerPrefs.Save ();
			_IsCreatePlayer = null;
		}
		
		if (_AutoLoginType != null) {
			// Writes the enum member name, which is the same text the getter checks with
			// Enum.IsDefined.
			PlayerPrefs.SetString("AutoLoginType", _AutoLoginType.ToString());
			PlayerPrefs.Save ();
			_AutoLoginType = null;
		}
		
		if (_QuestUserType != null) {
			PlayerPrefs.SetString("QuestUserType", _QuestUserType.ToString());
			PlayerPrefs.Save ();
			_QuestUserType = null;
		}
		
		if (_Numer0nID != null) {
			PlayerPrefs.SetString("Numer0nID", _Numer0nID);
			PlayerPrefs.Save ();
			_Numer0nID = null;
		}
		
		if (_Numer0nUserName != null) {
			PlayerPrefs.SetString ("Numer0nUserName", _Numer0nUserName);
			PlayerPrefs.Save ();
			_Numer0nUserName = null;
		}
		
		if (_FacebookUserName != null) {
			PlayerPrefs.SetString("FacebookUserName", _FacebookUserName);
			PlayerPrefs.Save ();
			_FacebookUserName = null;
		}
		
		if (_Numer0nUserIcon != null) {
			PlayerPrefs.SetString ("Numer0nUserIcon", _Numer0nUserIcon);
			PlayerPrefs.Save ();
			_Numer0nUserIcon = null;
		}
		
		if (_FacebookUserIcon != null) {
			PlayerPrefs.SetString ("FacebookUserIcon", _FacebookUserIcon);
			PlayerPrefs.Save ();
			_FacebookUserIcon = null;
		}
		
		if (_Numer0nUserPlayerNumber != null) {
			PlayerPrefs.SetString("Numer0nUserPlayerNumber", _Numer0nUserPlayerNumber);
			PlayerPrefs.Save ();
			_Numer0nUserPlayerNumber = null;
		}
		
		if (_FacebookUserPlayerNumber != null) {
			PlayerPrefs.SetString("FacebookUserPlayerNumber", _FacebookUserPlayerNumber);
			PlayerPrefs.Save ();
			_FacebookUserPlayerNumber = null;
		}
		
		if (_Numer0nPassword != null) {
			PlayerPrefs.SetString ("Numer0nPassword", _Numer0nPassword);
			PlayerPrefs.Save ();
			_Numer0nPassword = null;
		}
		
		if (_ReadNewsDateTime != null) {
			// Formats with the same pattern that ReadNewsDateTime parses, so the value read back
			// keeps whole seconds only.
			PlayerPrefs.SetString ("ReadNewsDateTime", _ReadNewsDateTime.Value.ToString ("yyyyMMddHHmmss"));
			PlayerPrefs.Save ();
			_ReadNewsDateTime = null;
		}
		
		if (_EnableTutorial != null) {
			string tmp = (_EnableTutorial == false) ? "0" : "1";
			PlayerPrefs.SetString("EnableTutorial", tmp);
			PlayerPrefs.Save ();
			_EnableTutorial = null;
		}
		
		if (_TutorialCompleteBonus != null) {
			string tmp = (_TutorialCompleteBonus == false) ? "0" : "1";
			PlayerPrefs.SetString("TutorialCompleteBonus", tmp);
			PlayerPrefs.Save ();
			_TutorialCompleteBonus = null;
		}
		
		if (_IsQuestComplete != null) {
			string qc = (_IsQuestComplete == false) ? "0" : "1";
			PlayerPrefs.SetString("QuestComplete", qc);
			PlayerPrefs.Save ();
			_IsQuestComplete = null;
		}
		
		if (_Numer0nQuestSkiped != null) {
			string qc = (_Numer0nQuestSkiped == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestSkiped", qc);
			PlayerPrefs.Save ();
			_Numer0nQuestSkiped = null;
		}
		
		if (_FacebookQuestSkiped != null) {
			string qc = (_FacebookQuestSkiped == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestSkiped", qc);
			PlayerPrefs.Save ();
			_FacebookQuestSkiped = null;
		}
		
		if (_Numer0nQuestChecked != null) {
			string qc = (_Numer0nQuestChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestChecked", qc);
			PlayerPrefs.Save ();
			_Numer0nQuestChecked = null;
		}
		
		if (_FacebookQuestChecked != null) {
			string qc = (_FacebookQuestChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestChecked", qc);
			PlayerPrefs.Save ();
			_FacebookQuestChecked = null;
		}
		
		if (_Numer0nQuestNewsChecked != null) {
			string qc = (_Numer0nQuestNewsChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestNewsChecked", qc);
			PlayerPrefs.Save ();
			_Numer0nQuestNewsChecked = null;
		}
		
		if (_FacebookQuestNewsChecked != null) {
			string qc = (_FacebookQuestNewsChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestNewsChecked", qc);
			PlayerPrefs.Save ();
			_FacebookQuestNewsChecked = null;
		}
		
		if (_Numer0nQuestStatusChecked != null) {
			string qc = (_Numer0nQuestStatusChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("Numer0nQuestStatusChecked", qc);
			PlayerPrefs.Save ();
			_Numer0nQuestStatusChecked = null;
		}
		
		if (_FacebookQuestStatusChecked != null) {
			string qc = (_FacebookQuestStatusChecked == false) ? "0" : "1";
			PlayerPrefs.SetString("FacebookQuestStatusChecked", qc);
			PlayerPrefs.Save ();
			_FacebookQuestStatusChecked = null;
		}
		
		if (_IsFirstStartUp != null) {
			string tmp = (_IsFirstStartUp == false) ? "0" : "1";
			PlayerPrefs.SetString("IsFirstStartUp", tmp);
			PlayerPrefs.Save ();
			_IsFirstStartUp = null;
		}
		
		if (_IsTOSAgreed != null) {
			// The staged bool is written as-is, true as "1", with no inversion on this side.
			string tmp = (_IsTOSAgreed == false) ? "0" : "1"; // 保存値は"同意してない"
			PlayerPrefs.SetString("IsTOSAgreed", tmp);
			PlayerPrefs.Save ();
			_IsTOSAgreed = null;
		}
		
		if (_StampJSON != null) {
			PlayerPrefs.SetString("StampJSON", _StampJSON);
			PlayerPrefs.Save ();
			_StampJSON = null;
		}
		
		// Checks for nonzero instead of null because this int field has no null state.
		if (_StampShopVersion != 0) {
			PlayerPrefs.SetInt("StampShopVersion", _StampShopVersion);
			PlayerPrefs.Save ();
			_StampShopVersion = 0;
		}
		
		// Quest levels are flushed only when they are 0 or more, which matches the -1 reset marker
		// used below.
		if (_Numer0nQuestLevel >= 0) {
			PlayerPrefs.SetInt("Numer0nQuestLevel", _Numer0nQuestLevel);
			PlayerPrefs.Save ();
			_Numer0nQuestLevel = -1;
		}
		
		if (_FacebookQuestLevel >= 0) {
			PlayerPrefs.SetInt("FacebookQuestLevel", _FacebookQuestLevel);
			PlayerPrefs.Save ();
			_FacebookQuestLevel = -1;
		}
		
		if (_IsTokenRegisterCompleteForGuestUser != null) {
			string tmp = (_IsTokenRegisterCompleteForGuestUser == false) ? "0" : "1";
			PlayerPrefs.SetString("TokenRegisterCompleteForGuestUser", tmp);
			PlayerPrefs.Save ();
			_IsTokenRegisterCompleteForGuestUser = null;
		}
		
		if (_IsTokenRegisterCompleteForFacebookUser != null) {
			string tmp = (_IsTokenRegisterCompleteForFacebookUser == false) ? "0" : "1";
			PlayerPrefs.SetString("TokenRegisterCompleteForFacebookUser", tmp);
			PlayerPrefs.Save ();
			_IsTokenRegisterCompleteForFacebookUser = null;
		}
		
		// The three offline arrays are each flushed independently. A user's ID and ticket entries
		// are written together only when all three were staged before the same Update.
		if (_OfflineUserList != null) {
			PlayerPrefsX.SetStringArray("IDArray", _OfflineUserList);
			PlayerPrefs.Save ();
			_OfflineUserList = null;
		}
		
		if (_OfflineUserTicketList != null) {
			PlayerPrefsX.SetIntArray("ActualTicketArray", _OfflineUserTicketList);
			PlayerPrefs.Save ();
			_OfflineUserTicketList = null;
		}
		
		if (_OfflineUserUsedTicketList != null) {
			PlayerPrefsX.SetIntArray("UsedTicketArray", _OfflineUserUsedTicketList);
			PlayerPrefs.Save ();
			_OfflineUserUsedTicketList = null;
		}
		
		// The last logged-in user ID is flushed under the short key "LLUID".
		if (_LastLoggedUserID != null) {
			PlayerPrefs.SetString("LLUID", _LastLoggedUserID);
			PlayerPrefs.Save ();
			_LastLoggedUserID = null;
		}
		
		// The seven timing strings are written under the same numbered keys that
		// SaveMsGameSettings reads from the master settings.
		if (_SetNumberTime != null) {
			PlayerPrefs.SetString("10001", _SetNumberTime);
			PlayerPrefs.Save ();
			_SetNumberTime = null;
		}
		
		if (_DefenceItemUseTime != null) {
			PlayerPrefs.SetString("10002", _DefenceItemUseTime);
			PlayerPrefs.Save ();
			_DefenceItemUseTime = null;
		}
		
		if (_OffenceTime != null) {
			PlayerPrefs.SetString("10003", _OffenceTime);
			PlayerPrefs.Save ();
			_OffenceTime = null;
		}
		
		if (_ShowEatBiteTime != null) {
			PlayerPrefs.SetString("10004", _ShowEatBiteTime);
			PlayerPrefs.Save ();
			_ShowEatBiteTime = null;
		}
		
		if (_TurnNotifyTime != null) {
			PlayerPrefs.SetString("10005", _TurnNotifyTime);
			PlayerPrefs.Save ();
			_TurnNotifyTime = null;
		}
		
		if (_ItemThinkTime != null) {
			PlayerPrefs.SetString("10006", _ItemThinkTime);
			PlayerPrefs.Save ();
			_ItemThinkTime = null;
		}
		
		if (_ContinueWaitTime != null) {
			PlayerPrefs.SetString("10007", _ContinueWaitTime);
			PlayerPrefs.Save ();
			_ContinueWaitTime = null;
		}
	}
	
	/// <summary>
	/// Records a user's ticket count in the three parallel offline arrays and marks that user as
	/// the last logged in. All writes go through setters, so they reach PlayerPrefs on the next
	/// Update.
	/// </summary>
	public void SaveOfflineUserDetails(PlayerInfo pi)
	{
		// The getters return persisted arrays. Two calls before the next Update both start from
		// the same stored data, and the later call's arrays replace the pending ones from the
		// earlier call.
		string[] OfflineUserIDList = OfflineUserList;
		int[] OfflineUserTicketList = this.OfflineUserTicketList;
		int[] OfflineUserUsedTicketList = this.OfflineUserUsedTicketList;

		List<string> IDArray = new List<string> (OfflineUserIDList);
		List<int> TicketArray = new List<int> (OfflineUserTicketList);
		List<int> UsedTicketArray = new List<int> (OfflineUserUsedTicketList);
		
		// For a new ID, an entry is appended to all three lists, so they keep their shared
		// indexes. Example: ids [a, b], tickets [3, 5], used [1, 2] plus user c with 4 tickets
		// gives [a, b, c], [3, 5, 4], [1, 2, 0].
		if (!IDArray.Contains(pi.UserID))
		{
			Debug.Log ("inserting offline user details.");
			IDArray.Add (pi.UserID);
			OfflineUserIDList = IDArray.ToArray ();
			TicketArray.Add (pi.Ticket);
			OfflineUserTicketList = TicketArray.ToArray ();
			// A newly added user always starts with 0 used tickets.
			UsedTicketArray.Add (0);
			OfflineUserUsedTicketList = UsedTicketArray.ToArray ();
			OfflineUserList = OfflineUserIDList;
			this.OfflineUserTicketList = OfflineUserTicketList;
			this.OfflineUserUsedTicketList = OfflineUserUsedTicketList;
		}
		else
		{
			// The index found in the ID list is applied to both ticket arrays, so all three arrays
			// must have the same length. Example: user b with 7 tickets changes tickets [3, 5] to
			// [3, 7] and used [1, 2] to [1, 0].
			int index = IDArray.IndexOf (pi.UserID) ;
			Debug.Log ("updating offline user details @index = " + index);
			OfflineUserTicketList[index] = pi.Ticket;
			OfflineUserUsedTicketList[index] = 0;
			// Assigning through this. stages the changed arrays; the local variables share the
			// property names and would otherwise hide them.
			this.OfflineUserTicketList = OfflineUserTicketList;
			this.OfflineUserUsedTicketList = OfflineUserUsedTicketList;
		}
		
		// Staged on every call, whether the user was added or updated.
		LastLoggedUserID = pi.UserID;
	}
	
	/// <summary>
	/// Copies seven timing values from the master game settings into the numbered-key properties,
	/// which are persisted on the next Update.
	/// </summary>
	public void SaveMsGameSettings ()
	{
		// Returns without changing anything while the master-data manager is not yet available.
		if (Numer0nSystem.Instance.MsManager == null)
			return;
		
		MsGameSetting mgs = Numer0nSystem.Instance.MsManager.MsGameSetting;
		
		// Each lookup passes a literal as its second argument. The key strings are the same ones
		// the properties use in PlayerPrefs.
		int setNumberTime = mgs.GetIntValue ("10001", 10000);
		int defenceItemUseTime = mgs.GetIntValue ("10002", 10000);
		int offenceTime = mgs.GetIntValue ("10003", 20000);
		int showEatBiteTime = mgs.GetIntValue ("10004", 2000);
		int turnNotifyTime = mgs.GetIntValue ("10005", 2000);
		int itemThinkTime = mgs.GetIntValue ("10006", 10000);
		int continueWaitTime = mgs.GetIntValue ("10007", 40000);
		
		// Each integer is converted to its plain decimal string, for example 20000 becomes
		// "20000", and only staged here.
		SetNumberTime = setNumberTime.ToString ();
		DefenceItemUseTime = defenceItemUseTime.ToString ();
		OffenceTime = offenceTime.ToString ();
		ShowEatBiteTime = showEatBiteTime.ToString ();
		TurnNotifyTime = turnNotifyTime.ToString ();
		ItemThinkTime = itemThinkTime.ToString ();
		ContinueWaitTime = continueWaitTime.ToString ();
	}
}
