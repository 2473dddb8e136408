using System.Collections.Generic;

/// <summary>
/// CSVの1レコード
/// </summary>
public class CsvRecord : Dictionary<string, string> {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CsvRecord() {
	}
	
	/// <summary>
	/// レコード名
	/// </summary>
	public string Name {
		// Record name is kept apart from the column key/value pairs the dictionary holds.
		get;
		set;
	}
}
