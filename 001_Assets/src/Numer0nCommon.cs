namespace Numer0n.Core.Common
{
	/// <summary>
	/// Numer0n共通処理クラス
	/// </summary>
	public static class Numer0nCommon
	{
		/// <summary>
		/// 数値桁取得
		/// </summary>
		/// <param name="strDigit">数値桁文字列('1'=該当数値桁、'0'=非該当数値桁)</param>
		/// <param name="strNumber">数値文字列</param>
		/// <returns>指定桁の数値文字列(非該当の場合は空文字)</returns>
		public static string GetDigitValue(string strDigit, string strNumber)
		{
			// 桁数を揃える
			strNumber = strNumber.PadLeft(strDigit.Length);
			
			// '1'が任意の桁インデックスを取得
			int intDigitIndex = strDigit.IndexOf("1");

			// 桁取得
			if (intDigitIndex < 0)
			{
				return string.Empty;
			}
			// For example, "01000" with "123" pads to "  123", and index 1 is a space, so the
			// result is "". Only the first '1' counts.
			return strNumber[intDigitIndex].ToString().Trim();
		}

		/// <summary>
		/// 値桁取得
		/// </summary>
		/// <param name="strNumber">数値文字列</param>
		/// <param name="strValue">1つの値桁</param>
		/// <returns>任意値に対応する桁文字列('1'=該当数値桁、'0'=非該当数値桁)</returns>
		public static string GetValueDigit(string strNumber, string strValue)
		{
			// 桁数を揃える
			strNumber = strNumber.PadLeft(5);

			// 任意値が何桁目かを取得
			int intDigitNo = strNumber.IndexOf(strValue);
			
			// 値がない場合は全て無効の桁を返す
			if (intDigitNo < 0)
			{
				return "00000";
			}

			// 指定桁の値が有効の桁文字列を作成
			string code = "0000";
			// Inserting one '1' into four '0's gives five characters. For example, "123" with "2"
			// pads to "  123", and index 3 gives "00010".
			code = code.Insert(intDigitNo, "1");

			return code;
		}
	}
}
