/// <summary>
/// Gives string access to the Double_InternalResult statics. The digit is converted with
/// Effects.IntDigitToString and StringDigitToInt, and the number is formatted with ToString, so -1
/// becomes "-1". The number can only be read here.
/// </summary>
public class Double_Result : UnityEngine.MonoBehaviour
{
    public string GetShownDigit() {
        return Effects.IntDigitToString(Double_InternalResult.GetDigit());
    }

    public void SetShownDigit(string shownDigit) {
        Double_InternalResult.SetDigit(Effects.StringDigitToInt(shownDigit));
    }

    public string GetShownNumber() {
        return Double_InternalResult.GetNumber().ToString();
    }
}

/// <summary>
/// The static fields start at 0 until first set, unlike Change_InternalResult's -1, so the steps
/// reset them to -1 before use.
/// </summary>
public class Double_InternalResult {
    static int shownDigit;
    static int shownNumber;

    public static int GetDigit() {
        return shownDigit;
    }
    public static void SetDigit(int newdigit) {
        shownDigit = newdigit;
    }

    public static int GetNumber() {
        return shownNumber;
    }
    public static void SetNumber(int newNumber) {
        shownNumber = newNumber;
    }
}
