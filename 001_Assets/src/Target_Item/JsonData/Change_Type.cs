/// <summary>
/// Groups the Common, Attack, Defence and Result parts of the exchange.
/// </summary>
public class Change_Type : UnityEngine.MonoBehaviour
{
    public Change_Common Common;
    public Change_Attack Attack;
    public Change_Defence Defence;
    public Change_Result Result;
}
