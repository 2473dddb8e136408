/// <summary>
/// Holds the PresentViewCards, SelectViewCard and ViewCard steps.
/// </summary>
public class Double_Defence : UnityEngine.MonoBehaviour
{
    public Double_Defence_PresentViewCards PresentViewCards;

    public Double_Defence_SelectViewCard SelectViewCard;

    public Double_Defence_ViewCard ViewCard;
}
