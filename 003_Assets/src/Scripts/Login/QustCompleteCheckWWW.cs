/*
 * Asks the server, on each CheckQuestComplete call, whether a user has cleared the quest, and
 * exposes the answer for polling. The first time IsDone sees the request finished, it reads the
 * response and latches the result. Success therefore means something only after IsDone has
 * returned true. Mock mode skips the request and reports done and cleared at once.
 */
using System;
using Numer0n.Core;
using UnityEngine;

/// <summary>
/// クエスト(初回プレイ)をクリア済みかどうかをサーバーに問い合わせる
/// 応答が "1" ならクリア済み
/// </summary>
public class QustCompleteCheckWWW : IDisposable
{
    private WWW www = null;
    private bool _success = false;
    private bool bolWWW = false;

    public bool IsDone
    {
        get
        {
            if (www != null && www.isDone && !bolWWW)
            {
                Debug.Log("Quest Complete Check Response: " + www.text);
                bolWWW = true;

                // Trimmed so that a trailing newline still matches 1; any request error forces
                // false.
                string res = www.text.Trim();
                if (www.error == null && res.Equals("1"))
                {
                    _success = true;
                }
            }

            return bolWWW;
        }
    }

    public bool Success
    {
        get { return _success; }
    }

    public void CheckQuestComplete(string userID)
    {
        bolWWW = false;
        _success = false;

        // モックモードはサーバーなしで動くので問い合わせない（MockInfoのプレイヤーはクリア済み）
        if (Numer0nSystem.MockMode)
        {
            bolWWW = true;
            _success = true;
            return;
        }

        www = new WWW("http://game-server.example/~game/quest/quest_complete_check.php?user_id="
                            + WWW.EscapeURL(userID ?? string.Empty));
    }

    public void Dispose()
    {
        bolWWW = false;
        www = null;
    }
}
