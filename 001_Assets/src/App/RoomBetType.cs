namespace Numer0n.Core.App
{
	/// <summary>
	/// 掛け金のタイプ
	/// </summary>
	public enum RoomBetType
	{
		/// <summary>
		/// チップ
		/// </summary>
		Chip = 0,

		/// <summary>
		/// ゴールド
		/// </summary>
		Gold = 1,

		/// <summary>
		/// チケット
		/// </summary>
		Ticket = 2,

		/// <summary>
		/// チケット(部屋一覧での呼び名)
		/// </summary>
		RoyalTicket = 2,
	}
}
