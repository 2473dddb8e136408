/*
 * Wraps one Android Facebook bridge behind a shared instance that is created on first use. Calls
 * go out through the bridge, and their results arrive later as JSON at the FacebookResult method
 * of the GameObject named in SetFacebookBehaviour. The Analyze methods turn that JSON into a login
 * result, user info or a friend ID list. Each of them goes through Parse, which yields null for
 * empty or unreadable text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Facebook連携(ログイン、ユーザー情報、フレンド一覧)
/// 結果はSetFacebookBehaviourで登録したIFacebookBehaviourのFacebookResultへJSONで届く
///   ログイン     : {"status":"success"} / {"status":"cancel"} / {"status":"error","message":"..."}
///   ユーザー情報 : Graph API "me" の結果 {"id":"...","name":"..."}
///   フレンド一覧 : Graph API "me/friends" の結果 {"data":[{"id":"...","name":"..."}, ...]}
/// </summary>
public class Numer0nFacebook
{
    /// <summary>ログイン結果</summary>
    public enum LoginResult
    {
        Success = 0,
        Canceled = 1,
        /// <summary>
        /// Cancel and Failure share the values of Canceled and Error, so either name compares equal
        /// to its partner.
        /// </summary>
        Cancel = 1,
        Error = 2,
        Failure = 2
    }

    /// <summary>FacebookアプリID</summary>
    private const string CON_APP_ID = "YOUR_FACEBOOK_APP_ID";

    /// <summary>ログイン時に求める権限</summary>
    private static readonly string[] CON_PERMISSIONS = new string[] { "public_profile", "user_friends" };

    /// <summary>
    /// Created on the first GetInstance call; nothing in this class clears it.
    /// </summary>
    private static Numer0nFacebook instance;

    private Facebook facebook;

    private Numer0nFacebook()
    {
        facebook = new FacebookAndroid();
        facebook.Initialize(CON_APP_ID);
    }

    /// <summary>
    /// インスタンスを取得する
    /// </summary>
    public static Numer0nFacebook GetInstance()
    {
        if (instance == null)
        {
            instance = new Numer0nFacebook();
        }
        return instance;
    }

    /// <summary>
    /// 結果の通知先を設定する
    /// </summary>
    public void SetFacebookBehaviour(IFacebookBehaviour behaviour)
    {
        // Only the receiver's GameObject name and the method name are handed over, not the object
        // itself.
        facebook.SetResultDelegate(behaviour.gameObject.name, "FacebookResult");
    }

    /// <summary>
    /// ログインする
    /// </summary>
    public void Login()
    {
        facebook.Authorize(CON_PERMISSIONS);
    }

    /// <summary>
    /// ログアウトする
    /// </summary>
    public void Logout()
    {
        facebook.Logout();
    }

    /// <summary>
    /// ユーザー情報を要求する
    /// </summary>
    public void RequestUserInfo()
    {
        facebook.Request("me", null, "GET");
    }

    /// <summary>
    /// フレンド一覧を要求する
    /// </summary>
    public void RequestFriends()
    {
        facebook.Request("me/friends", null, "GET");
    }

    /// <summary>
    /// ログイン結果を解析する
    /// </summary>
    public LoginResult AnalyzeLoginResult(string strResult)
    {
        JSONObject json = Parse(strResult);
        // A missing status key counts as Error, just like unreadable text, so anything other than
        // exactly success or cancel becomes Error.
        if (json == null || json["status"] == null)
        {
            return LoginResult.Error;
        }
        switch (json["status"].str)
        {
            case "success":
                return LoginResult.Success;
            case "cancel":
                return LoginResult.Canceled;
            default:
                return LoginResult.Error;
        }
    }

    /// <summary>
    /// ユーザー情報を解析する
    /// </summary>
    /// <returns>ユーザー情報。取得できなかった場合はnull</returns>
    public FacebookUserInfo AnalyzeFacebookUserInfo(string strResult)
    {
        JSONObject json = Parse(strResult);
        // A missing or empty id makes the whole result null, while a missing name becomes only an
        // empty string.
        if (json == null || json["id"] == null || string.IsNullOrEmpty(json["id"].str))
        {
            return null;
        }
        FacebookUserInfo info = new FacebookUserInfo();
        info.ID = json["id"].str;
        info.Name = json["name"] == null ? string.Empty : json["name"].str;
        return info;
    }

    /// <summary>
    /// フレンド一覧を解析する
    /// </summary>
    /// <returns>フレンドのFacebookID配列。取得できなかった場合はnull</returns>
    public string[] AnalyzeFriends(string strResult)
    {
        JSONObject json = Parse(strResult);
        if (json == null || json["data"] == null)
        {
            return null;
        }
        List<string> lstFriends = new List<string>();
        // Friends without an id are skipped, so the array can be shorter than data; an empty data
        // list gives an empty array, not null.
        foreach (JSONObject friend in json["data"].list)
        {
            if (friend["id"] != null)
            {
                lstFriends.Add(friend["id"].str);
            }
        }
        return lstFriends.ToArray();
    }

    // JSONとして読めない結果はnull
    private static JSONObject Parse(string strResult)
    {
        if (string.IsNullOrEmpty(strResult))
        {
            return null;
        }
        try
        {
            return new JSONObject(strResult);
        }
        catch (System.Exception e)
        {
            Debug.Log("Facebook result parse error : " + e.Message);
            return null;
        }
    }
}
