// Stand-in for the Metaps offer-wall plug-in (the game's Metaps component over the metaps SDK):
// an ad service. It shows no offer-wall button, opens no result popup and grants nothing.
using UnityEngine;

public class Metaps : MonoBehaviour
{
	/// <summary>The popup that would show granted rewards; kept, never shown.</summary>
	private MonoBehaviour resultPopup;

	public void Initialize(MonoBehaviour rewardPopup)
	{
		resultPopup = rewardPopup;
	}

	public bool IsEnableResultPopup()
	{
		return false;
	}

	/// <summary>The shop's offer-wall button: not drawn.</summary>
	public void DrawOfferWallButtonShop(string userID, string scenario, int left, int top)
	{
	}

	/// <summary>True once a reward was granted: never.</summary>
	public bool IsGetUnconfirmedResult()
	{
		return false;
	}

	public void SetGetUnconfirmedResultFlag(bool flag)
	{
	}
}
