/// <summary>
/// Exposes the exchange result as strings over the static Change_InternalResult. The digit is
/// converted with Effects.IntDigitToString and StringDigitToInt, while the number passes through as
/// a string. Because the store is static, every instance and every exchange step share one result.
/// </summary>
public class Change_Result : UnityEngine.MonoBehaviour
{
    public string GetChangeDigit() {
        return Effects.IntDigitToString(Change_InternalResult.GetChangeDigit());
    }

    public void SetChangeDigit(string newChangeDigit) {
        Change_InternalResult.SetChangeDigit(Effects.StringDigitToInt(newChangeDigit));
    }

    public string GetNewNumber() {
        return Change_InternalResult.GetNewNumber();
    }

    public void SetNewNumber(string newNewNumber) {
        Change_InternalResult.SetNewNumber(newNewNumber);
    }
}

/// <summary>
/// Static store for one exchange. A digit of -1 and a number of "-1" mean unset, and the card
/// reference stays until it is overwritten.
/// </summary>
public class Change_InternalResult {
    static int changeDigit = -1;
    static string newNumber = "-1";

    public static int GetChangeDigit() {
        return changeDigit;
    }

    public static void SetChangeDigit(int newChangeDigit) {
        changeDigit = newChangeDigit;
    }

    public static string GetNewNumber() {
        return newNumber;
    }

    /// <summary>
    /// Formats the int, so 7 becomes "7" and -1 becomes "-1", which matches the unset check in
    /// DispChangeCard.
    /// </summary>
    public static void SetNewNumber(int newNewNumber) {
        newNumber = newNewNumber.ToString();
    }

    public static void SetNewNumber(string newNewNumber) {
        newNumber = newNewNumber;
    }

    static Card_Object newCard;

    public static void SetNewCard(Card_Object newNewCard) {
        newCard = newNewCard;
    }

    public static Card_Object GetNewCard() {
        return newCard;
    }
}
