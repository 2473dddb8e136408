/// <summary>
/// A static store shared by the target effects: the chosen target number, and the index of the own
/// card it hit, with -1 and -2 used as markers.
/// </summary>
public class Target_InternalResult {
	static int targetDigit;
	static int targetNumber;
	
	public static int GetTargetDigit() {
		return targetDigit;
	}
	
	public static void SetTargetDigit(int digit) {
		targetDigit = digit;
	}
	
	public static int GetTargetNumber() {
		return targetNumber;
	}
	
	public static void SetTargetNumber(int number) {
		targetNumber = number;
	}
	
	public static void SetTargetNumber(string number) {
		// int.Parse throws on text that is not an integer.
		targetNumber = int.Parse(number);
	}
}
