/*
 * Fetches the quest master JSON for a user; IsDone, polled after FetchQuestJSON, stores the
 * trimmed body once the request ends without error, else QuestJSON stays empty.
 */
using System;
using UnityEngine;

/// <summary>
/// クエストのマスタ(JSON)をサーバーから取得する
/// </summary>
public class MsQuestJSONWWW : IDisposable
{
    private WWW www = null;
    private string _questJSON = string.Empty;
    private bool bolWWW = false;

    public bool IsDone
    {
        get
        {
            if (www != null && www.isDone && !bolWWW)
            {
                Debug.Log("Quest JSON Response: " + www.text);
                // The flag latches so the body is read only once per request.
                bolWWW = true;

                if (www.error == null)
                {
                    _questJSON = www.text.Trim();
                }
            }

            return bolWWW;
        }
    }

    public string QuestJSON
    {
        get { return _questJSON; }
    }

    public void FetchQuestJSON(string userID)
    {
        bolWWW = false;
        _questJSON = string.Empty;

        www = new WWW("http://game-server.example/~game/quest/ms_quest_json.php?user_id="
                            + WWW.EscapeURL(userID ?? string.Empty));
    }

    /// <summary>
    /// Resets the flag and drops the request, but leaves QuestJSON as it was.
    /// </summary>
    public void Dispose()
    {
        bolWWW = false;
        www = null;
    }
}
