using System;
using UnityEngine;
using Numer0n.Core.App;

/// <summary>
/// Webのゴールドパック購入・交換の後、サーバーからゴールド・チケット・チップを読み直す
/// 応答はJSON {"result":"0","gold":n,"ticket":n,"chip":n}。読めなければLoadedPlayerInfoはnull
/// </summary>
public class GoldExchangeSyncWWW : IDisposable
{
    private WWW www = null;
    private PlayerInfo _loadedPlayerInfo = null;
    private bool bolWWW = false;

    public bool IsDone
    {
        get
        {
            if (www != null && www.isDone && !bolWWW)
            {
                Debug.Log("Gold Exchange Sync Response: " + www.text);
                bolWWW = true;

                string res = www.text.Trim();
                if (www.error == null && res.StartsWith("{") && res.EndsWith("}"))
                {
                    JSONObject json = new JSONObject(res);
                    JSONObject result = json.GetField("result");
                    if (result != null && result.ToString().Replace("\"", string.Empty).Equals("0"))
                    {
                        _loadedPlayerInfo = new PlayerInfo();
                        _loadedPlayerInfo.Gold = (int)json["gold"].n;
                        _loadedPlayerInfo.Ticket = (int)json["ticket"].n;
                        _loadedPlayerInfo.Chip = (int)json["chip"].n;
                    }
                }
            }

            return bolWWW;
        }
    }

    public PlayerInfo LoadedPlayerInfo
    {
        get { return _loadedPlayerInfo; }
    }

    public void LoadPlayerInfo(string userID)
    {
        bolWWW = false;
        _loadedPlayerInfo = null;

        www = new WWW("http://game-server.example/~game/gold/gold_exchange_sync.php?user_id="
                            + WWW.EscapeURL(userID ?? string.Empty));
    }

    public void Dispose()
    {
        bolWWW = false;
        www = null;
    }
}
