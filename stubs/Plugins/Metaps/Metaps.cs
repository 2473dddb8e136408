// Stand-in for the Metaps Unity plug-in (an ad service: offer wall and invitation rewards).
// It shows nothing and grants nothing: no offer-wall button is drawn, no result popup is ever open,
// no unconfirmed reward arrives.
using UnityEngine;

public class Metaps : MonoBehaviour
{
    /// <summary>The game passes its RewardConfirmPopup (or null); nothing is ever shown in it.</summary>
    public void Initialize(MonoBehaviour resultPopup) { }

    public bool IsEnableResultPopup() { return false; }

    public void DrawOfferWallButtonRoomSelect(string userID, string option, int left, int top) { }

    public void DrawOfferWallButtonShop(string userID, string option, float left, float top) { }

    public bool IsGetUnconfirmedResult() { return false; }

    public void SetGetUnconfirmedResultFlag(bool value) { }

    public void CheckInvitation() { }

    public void SendReport() { }
}

/// <summary>Receives the plug-in's callbacks; none ever come.</summary>
public class MetapsCallback : MonoBehaviour
{
}
