/*
 * Requests the player's gold, ticket and chip counts and, when IsDone is polled after
 * LoadPlayerInfo, parses the comma-separated reply into a PlayerInfo.
 */
using UnityEngine;
using Numer0n.Core.App;

/// <summary>
/// Webでのゴールドパック購入の後、ゴールド・チケット・チップの所持数をサーバーから取り直す
/// 応答は "ゴールド,チケット,チップ"
/// </summary>
public class GoldExchangeSyncWWW
{
	private WWW www = null;
	private bool bolWWW = false;

	/// <summary>
	/// 取り直した所持数(Gold・Ticket・Chipのみ)。失敗した場合はnull
	/// </summary>
	public PlayerInfo LoadedPlayerInfo { get; private set; }

	/// <summary>
	/// 通信が終わったか
	/// </summary>
	public bool IsDone
	{
		get
		{
			if (www != null && www.isDone && !bolWWW)
			{
				Debug.Log("Gold Exchange Sync Response: " + www.text);
				// Latching here means the reply is parsed once; later polls just return true.
				bolWWW = true;

				string[] arrValue = www.text.Trim().Split(',');
				int intGold, intTicket, intChip;
				// An error, a field count other than three or a non-integer leaves
				// LoadedPlayerInfo null; "120,3,45" gives Gold 120, Ticket 3, Chip 45.
				if (www.error == null && arrValue.Length == 3 &&
					int.TryParse(arrValue[0], out intGold) &&
					int.TryParse(arrValue[1], out intTicket) &&
					int.TryParse(arrValue[2], out intChip))
				{
					PlayerInfo info = new PlayerInfo();
					info.Gold = intGold;
					info.Ticket = intTicket;
					info.Chip = intChip;
					LoadedPlayerInfo = info;
				}
			}

			return bolWWW;
		}
	}

	/// <summary>
	/// 所持数を取り直す
	/// </summary>
	/// <param name="strUserID">ユーザーID</param>
	public void LoadPlayerInfo(string strUserID)
	{
		bolWWW = false;
		LoadedPlayerInfo = null;
		www = new WWW("http://game-server.example/~game/web/player_info.php?user_id=" + WWW.EscapeURL(strUserID ?? string.Empty));
	}
}
