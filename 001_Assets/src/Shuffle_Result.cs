/*
 * Component that forwards getting and setting the new numbers to the static
 * Shuffle_InternalResult, so every instance sees the same value.
 */
using UnityEngine;

public class Shuffle_Result : MonoBehaviour
{
    public string GetNewNumbers()
    {
        return (Shuffle_InternalResult.GetNewNumbers());
    }

    public void SetNewNumbers(string newNumbers)
    {
        Shuffle_InternalResult.SetNewNumbers(newNumbers);
    }
}
