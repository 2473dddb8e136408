/// <summary>
/// Groups the Common, Attack, Defence and Result parts of the Double components.
/// </summary>
public class Double_Type : UnityEngine.MonoBehaviour
{
    public Double_Common Common;
    public Double_Attack Attack;
    public Double_Defence Defence;
    public Double_Result Result;
}
