using System;

// 戦闘順序.
public enum BattleTiming
{
	/// <summary>
	/// Any and Defence share 0 and cannot be told apart at runtime.
	/// </summary>
	Any = 0,		// 防御時（Defence と同じ）.
	Defence = 0,	// 先攻.
	Offence = 1     // 後攻.
};

/// <summary>
/// バトルシーンで使用するアイテムをを指定する.
/// </summary>
public enum BattleUseItem
{
	None = 0,    //何も使わない.
	Shuffle = 1,    //シャッフル.
	Target = 2,     //ターゲット.
	Change = 3,     //チェンジ.
	Double = 4,     //ダブル.
	HighLow = 5,    //ハイロー.
	Time = 6,       //タイム.
	Slash = 7     	//スラッシュレーザー.
}
