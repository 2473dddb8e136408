namespace Numer0n.Core.App
{
	/// <summary>
	/// ルームタイプ
	/// </summary>
	public enum RoomType
	{
		/// <summary>
		/// 通常(チップ)ルーム
		/// </summary>
		Normal = 0,

		/// <summary>
		/// ゴールドルーム
		/// </summary>
		Gold = 1,

		/// <summary>
		/// 招待(フレンド)ルーム
		/// </summary>
		Friend = 2,

		/// <summary>
		/// 招待(フレンド)ルーム(部屋一覧での呼び名)
		/// </summary>
		FriendRoom = 2,

		/// <summary>
		/// CPU対戦ルーム
		/// </summary>
		CPU = 3,
	}
}
