/// <summary>
/// Holds a reference to the DispLogo logo animation.
/// </summary>
public class Double_Common : UnityEngine.MonoBehaviour
{
    public Double_Common_DispLogo DispLogo;
}
