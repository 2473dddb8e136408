/// <summary>
/// Holds references to the WaitSelectViewCard and ShowCard steps.
/// </summary>
public class Double_Attack : UnityEngine.MonoBehaviour
{
    public Double_Attack_WaitSelectViewCard WaitSelectViewCard;

    public Double_Attack_ShowCard ShowCard;
}
