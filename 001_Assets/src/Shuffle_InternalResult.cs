/*
 * Keeps the shuffled order in a static array of one-character strings that all callers share. It
 * is set either from card numbers or from a digit string, and GetNewNumbers joins it back
 * together. A Set call must come first, because the array starts null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shuffle_InternalResult
{
    public static string GetNewNumbers()
    {
        string result = string.Empty;
        foreach (string nowNumber in newNumbers)
        {
            // For example, cards 3, 1 and 4 give "314".
            result += nowNumber;
        }
        return result;
    }

    public static void SetNewNumbers(List<Card_Object> newNewNumbers)
    {
        newNumbers = new string[newNewNumbers.Count];
        for (int i = 0; i < newNewNumbers.Count; ++i)
        {
            newNumbers[i] = newNewNumbers[i].number.ToString();
        }
    }

    public static void SetNewNumbers(string newNewNumbers)
    {
        newNumbers = new string[newNewNumbers.Length];
        for (int i = 0; i < newNumbers.Length; ++i)
        {
            // Splits one character at a time: "314" becomes "3", "1", "4".
            newNumbers[i] = newNewNumbers.Substring(i, 1);
        }
    }

    static string[] newNumbers;
}
