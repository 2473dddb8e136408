/*
 * Gives static access to the shared effect components, which InternalEffectsSetting.Awake sets.
 * Also converts between a digit index and a five-character one-hot string.
 */
using UnityEngine;

public class Effects : MonoBehaviour {
	// カメラ効果
	public static Camera_Effects CameraEffects;
	// カード
	public static Card_Effects CardEffects;
	// 説明を表示するあれ
	public static DiscriptionLogo_Effects discriptionLogoEffects;
	// フォントの種類
	public static Font_Effects FontEffects;
	// アイテムロゴを表示するあれ
	public static ItemLogo_Effects itemLogoEffects;
	// サウンド
	public static Sound_Effects SoundEffects;
	// タッチ
	public static Touch_Effects TouchEffects;
	
	
	//================================================================================
	// 数値を文字列に変換する
	//--------------------------------------------------------------------------------
	public static string IntDigitToString(int digit) {
		string str = string.Empty;
		// One character per card digit, with '1' only at the given index; an index outside
		// 0..digitCount-1 yields all zeros.
		for (int i = 0 ; i < CardEffects.digitCount ; i++) {
			if (i == digit) {
				str += "1";
			}
			else {
				str += "0";
			}
		}
		
		// ５桁に足りない分を先頭に足す
		for (int i = 0 ; i < 5 - CardEffects.digitCount ; i++) {
			// Left-pads the string to five characters, so with three digits, index 1 gives "010"
			// and then "00010".
			str = "0" + str;
		}
		
		return str;
	}
	
	//================================================================================
	// 文字列を数値に変換する
	//--------------------------------------------------------------------------------
	public static int StringDigitToInt(string digit) {
		int index = digit.IndexOf('1');
		if (index < 0) {
			return -1;
		}
		// Subtracts the padding: "00010" with three digits gives 3 - (5 - 3) = 1. With no '1' it
		// returns -1, and a '1' inside the padding gives a smaller negative number.
		return index - (digit.Length - CardEffects.digitCount);
	}
}
