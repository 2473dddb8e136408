/*
 * Converts CSV text to rows of fields and back. Parsing walks the string once: inside quotes it
 * collects characters up to the closing quote, reading a doubled quote as one quote. Outside
 * quotes, commas end fields and CR, LF or CRLF end rows, with AddLine committing the pending
 * field. CreateCsv joins fields with commas, quotes only the fields that need it, and ends every
 * row with CRLF.
 */
using System.Collections.Generic;
using System.Text;

//---------------------------------
//--  CSVの変換を扱うマネージャ  --
//---------------------------------
/// <summary>
/// CSV文字列と行・列のリストとの相互変換
/// ダブルクォートで囲まれた項目(カンマ・改行・""を含む)に対応する
/// </summary>
public static class CsvManager
{
	/// <summary>
	/// 区切り文字
	/// </summary>
	private const char SEPARATOR = ',';

	/// <summary>
	/// 囲み文字
	/// </summary>
	private const char QUOTE = '"';

	/// <summary>
	/// 改行文字列(CSV作成時)
	/// </summary>
	private const string NEW_LINE = "\r\n";

	/// <summary>
	/// CSV文字列を行・列のリストに変換する
	/// 空行は要素数0の行になる(LangManagerは要素数0の行を読み飛ばす)
	/// </summary>
	/// <param name="strCsv">CSV文字列</param>
	/// <returns>行ごとの項目のリスト</returns>
	public static List<List<string>> CsvToArrayList(string strCsv)
	{
		List<List<string>> lstLines = new List<List<string>>();
		if (string.IsNullOrEmpty(strCsv))
		{
			return lstLines;
		}

		List<string> lstRecord = new List<string>();
		StringBuilder sbField = new StringBuilder();
		bool fInQuote = false;
		// Records whether the current line has any content, so that a blank line yields an empty
		// row rather than one empty field.
		bool fLineHasData = false;

		// 先頭のBOMは読み飛ばす
		int index = (strCsv[0] == '\uFEFF') ? 1 : 0;

		for (; index < strCsv.Length; index++)
		{
			char c = strCsv[index];

			if (fInQuote)
			{
				if (c == QUOTE)
				{
					// ""はダブルクォート1文字
					if (index + 1 < strCsv.Length && strCsv[index + 1] == QUOTE)
					{
						sbField.Append(QUOTE);
						index++;
					}
					else
					{
						fInQuote = false;
					}
				}
				else
				{
					sbField.Append(c);
				}
				continue;
			}

			// A quote opens quoting anywhere outside quotes, not only at the start of a field, so
			// a"b"c is read as abc.
			if (c == QUOTE)
			{
				fInQuote = true;
				fLineHasData = true;
			}
			else if (c == SEPARATOR)
			{
				lstRecord.Add(sbField.ToString());
				sbField.Length = 0;
				fLineHasData = true;
			}
			else if (c == '\r' || c == '\n')
			{
				// \r\nは1つの改行
				if (c == '\r' && index + 1 < strCsv.Length && strCsv[index + 1] == '\n')
				{
					index++;
				}
				// For example, the line a,,b gives three fields: a, an empty field, and b, which
				// is committed here from the pending builder.
				AddLine(lstLines, lstRecord, sbField, fLineHasData);
				lstRecord = new List<string>();
				fLineHasData = false;
			}
			else
			{
				sbField.Append(c);
				fLineHasData = true;
			}
		}

		// 最終行(末尾に改行が無い場合)
		if (fLineHasData)
		{
			// Text that ends with a newline has already committed its last row, so no trailing
			// empty row is added.
			AddLine(lstLines, lstRecord, sbField, true);
		}

		return lstLines;
	}

	/// <summary>
	/// 1行分の項目を確定してリストに追加する
	/// </summary>
	private static void AddLine(List<List<string>> lstLines, List<string> lstRecord, StringBuilder sbField, bool fLineHasData)
	{
		if (fLineHasData)
		{
			lstRecord.Add(sbField.ToString());
		}
		sbField.Length = 0;
		lstLines.Add(lstRecord);
	}

	/// <summary>
	/// 行・列のリストからCSV文字列を作成する
	/// </summary>
	/// <param name="lstCsv">行ごとの項目のリスト</param>
	/// <returns>CSV文字列</returns>
	public static string CreateCsv(List<List<string>> lstCsv)
	{
		StringBuilder sb = new StringBuilder();

		foreach (List<string> lstRecord in lstCsv)
		{
			for (int index = 0; index < lstRecord.Count; index++)
			{
				if (index > 0)
				{
					sb.Append(SEPARATOR);
				}
				sb.Append(Escape(lstRecord[index]));
			}
			sb.Append(NEW_LINE);
		}

		return sb.ToString();
	}

	/// <summary>
	/// 必要ならダブルクォートで囲む
	/// </summary>
	private static string Escape(string strField)
	{
		if (strField == null)
		{
			return string.Empty;
		}

		// Fields without a comma, quote, CR or LF are written unchanged; a null field becomes
		// empty.
		if (strField.IndexOfAny(new char[] { SEPARATOR, QUOTE, '\r', '\n' }) < 0)
		{
			return strField;
		}

		return QUOTE + strField.Replace("\"", "\"\"") + QUOTE;
	}
}
