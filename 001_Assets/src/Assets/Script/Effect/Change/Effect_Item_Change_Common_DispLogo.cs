using UnityEngine;
using System.Collections;

/// <summary>
/// Changeのロゴを表示するアクティビティです。
/// 表示は Effect.Change.Common.DispLogo が行い、終わるまで Running を続けます。
/// </summary>
public class Effect_Item_Change_Common_DispLogo : ActivityBehaviour
{
	protected override IEnumerator Running()
	{
		Effect.Change.Common.DispLogo.StartEffect();
		while (Effect.Change.Common.DispLogo.isRunning) {
			yield return 0;
		}
	}
}
