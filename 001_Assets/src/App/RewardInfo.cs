/*
 * Records what kind of reward was given, with unconfirmed and given counts for items and for gold;
 * a new instance starts at kind None with every count zero.
 */
namespace Numer0n.Core.App
{
	public class RewardInfo
	{
		public RewardInfo ()
		{
			gaveItemKind = GaveItemKind.None;
			intItemUnconfirmedNum = 0;
			intItemGaveNum = 0;
			intGoldUnconfirmedNum = 0;
			intGoldGaveNum = 0;
		}

		//アイテム、ゴールドの種類
		public enum GaveItemKind
		{
			None = -1,
			Item = 0,
			Gold = 1,
			Invalid = 2,
			FreeCredit = 3,
			Stamp = 4
		}

		public GaveItemKind gaveItemKind{ get; set;}

		public int intItemUnconfirmedNum{ get; set;}

		public int intItemGaveNum{ get; set;}

		public int intGoldUnconfirmedNum{ get; set;}

		public int intGoldGaveNum{ get; set;}
	}
}
