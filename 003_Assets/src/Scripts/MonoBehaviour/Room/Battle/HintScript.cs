/*
 * Keeps one hint chosen from a fixed list of three messages. SetRandomHint picks a new one with an
 * exclusive upper bound, so indexes run from 0 to 2, and Draw shows the current hint centered on
 * x. Until the first pick, the first hint is used.
 */
using UnityEngine;

/// <summary>
/// 対戦相手を待っている間に表示するヒント
/// </summary>
public static class HintScript
{
	/// <summary>
	/// ヒントにする文言
	/// </summary>
	private static readonly LangMsg[] hints = new LangMsg[]
	{
		LangMsg.QUEST_TIPS_WIN,
		LangMsg.QUEST_LEVEL3_MESSAGE_2,
		LangMsg.QUEST_LEVEL5_MESSAGE_4,
	};

	private static LangMsg currentHint = hints[0];

	/// <summary>
	/// 表示するヒントを無作為に選ぶ
	/// </summary>
	public static void SetRandomHint()
	{
		currentHint = hints[Random.Range(0, hints.Length)];
	}

	/// <summary>
	/// 選んだヒントを、指定位置を中心に表示する
	/// </summary>
	public static void Draw(int x, int y)
	{
		LangManager.Draw(currentHint, x, y, TextAnchor.UpperCenter);
	}
}
