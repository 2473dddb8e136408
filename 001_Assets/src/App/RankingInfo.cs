/*
 * Holds one ranking entry (rank, name and chip count), set once by an internal constructor and
 * read-only from outside.
 */
namespace Numer0n.Core.App
{
	public class RankingInfo
	{
		internal RankingInfo(int intRank, string strName, int intChip)
		{
			this.Rank = intRank;
			this.Name = strName;
			this.Chip = intChip;
		}

		public int Rank { get; private set; }

		public string Name { get; private set; }

		public int Chip { get; private set; }
	}
}
