/*
 * Sends a user-name change request and reports the result. Call ChangeUserName, poll IsDone until
 * true, then read Success.
 */
using System;
using UnityEngine;

public class UserNameWWW : IDisposable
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
                Debug.Log("Change User Name Response: " + www.text);
                bolWWW = true;

                string res = www.text.Trim();
                // Only a trimmed reply of exactly "1" counts as success; any other reply,
                // including an error body, leaves _success false.
                if (res != null && res.Equals("1"))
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

    public void ChangeUserName(string username)
    {
        bolWWW = false;

        // EscapeURL percent-encodes the name, and a null name is sent as empty.
        www = new WWW("http://game-server.example/~game/quest/username.php?user_name="
                            + WWW.EscapeURL(username ?? string.Empty));
    }

    public void Dispose()
    {
        bolWWW = false;
        www = null;
    }
}
