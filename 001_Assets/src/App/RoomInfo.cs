/*
 * Turns a room ID and bet into a room type, bet currency and separate chip, ticket and gold
 * stakes. The two-argument constructor reads the ID's leading letters without regard to case. The
 * three-argument one always builds a normal chip room with the given ticket count. MessageBet
 * keeps the raw bet and is set only by the first constructor.
 */
namespace Numer0n.Core.App
{
	/// <summary>
	/// ルーム情報
	/// </summary>
	public class RoomInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strRoomID">ルームID</param>
		/// <param name="intBet">掛け金</param>
		public RoomInfo(string strRoomID, int intBet)
		{
			this.RoomID = strRoomID;
			this.MessageBet = intBet;

			// A null or empty ID is a quick match: a normal chip room costing one ticket plus
			// intBet chips, so (null, 100) gives 100 chips and 1 ticket.
			if (string.IsNullOrEmpty(this.RoomID) == true)
			{
				// 空室(クイック対戦)
				this.RoomType = RoomType.Normal;
				this.RoomBetType = RoomBetType.Chip;
				this.BetTicket = 1;
				this.BetChip = intBet;
				this.BetGold = 0;
				return;
			}

			// An ID starting with G or g is gold mode with a fixed stake of 50 gold; intBet
			// survives only in MessageBet.
			if (this.RoomID.StartsWith("G", true, null) == true)
			{
				// ゴールドモード
				this.RoomType = RoomType.Gold;
				this.RoomBetType = RoomBetType.Gold;
				this.BetTicket = 0;
				this.BetChip = 0;
				this.BetGold = 50;
				return;
			}

			if (this.RoomID.StartsWith("I", true, null) == true)
			{
				this.RoomType = RoomType.Friend;
				this.BetTicket = 0;
				this.BetChip = 0;
				this.BetGold = 0;

				if (this.RoomID.Length >= 2)
				{
					switch (this.RoomID[1])
					{
						case 'G':
						case 'g':
							// 招待-ゴールド
							this.RoomBetType = RoomBetType.Gold;
							this.BetGold = intBet;
							break;

						case 'T':
						case 't':
							// 招待-チケット
							this.RoomBetType = RoomBetType.Ticket;
							this.BetTicket = intBet;
							break;

						default:
							// 招待-チップ
							this.RoomBetType = RoomBetType.Chip;
							this.BetChip = intBet;
							break;
					}
					return;
				}

				// 招待-チップ
				this.RoomBetType = RoomBetType.Chip;
				this.BetChip = intBet;
				return;
			}

			// Any other ID is handled like the quick match: a normal chip room, one ticket and
			// intBet chips.
			this.RoomType = RoomType.Normal;
			this.RoomBetType = RoomBetType.Chip;
			this.BetTicket = 1;
			this.BetChip = intBet;
			this.BetGold = 0;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strRoomID">ルームID</param>
		/// <param name="intBet">掛け金(チップ)</param>
		/// <param name="intTicket">掛け金(チケット)</param>
		public RoomInfo(string strRoomID, int intBet, int intTicket)
		{
			// Ignores any prefix in the ID and leaves MessageBet at zero.
			this.RoomType = RoomType.Normal;
			this.RoomBetType = RoomBetType.Chip;
			this.BetTicket = intTicket;
			this.BetChip = intBet;
			this.BetGold = 0;
			this.RoomID = strRoomID;
		}

		/// <summary>
		/// ルームID
		/// </summary>
		public string RoomID { get; private set; }

		/// <summary>
		/// 掛け金(チップ)
		/// </summary>
		public int BetChip { get; private set; }

		/// <summary>
		/// 掛け金(チケット)
		/// </summary>
		public int BetTicket { get; private set; }

		/// <summary>
		/// 掛け金(ゴールド)
		/// </summary>
		public int BetGold { get; private set; }

		/// <summary>
		/// 掛け金のタイプ
		/// </summary>
		public RoomBetType RoomBetType { get; private set; }

		/// <summary>
		/// ルームタイプ
		/// </summary>
		public RoomType RoomType { get; private set; }

		/// <summary>
		/// メッセージの掛け金
		/// </summary>
		public int MessageBet { get; private set; }
	}
}
