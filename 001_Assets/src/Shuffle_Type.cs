/*
 * Groups references to the shuffle parts: common, attack, defence and result.
 */
using UnityEngine;

public class Shuffle_Type : MonoBehaviour
{
    public Shuffle_Common Common;
    public Shuffle_Attack Attack;
    public Shuffle_Defence Defence;
    public Shuffle_Result Result;
}
