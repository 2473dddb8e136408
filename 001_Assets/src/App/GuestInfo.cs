/*
 * Builds a guest PlayerInfo with general rights, no user or Facebook ID, the name "Guest", icon
 * "998" and empty item, stamp and stamp-pack collections.
 */
using System.Collections;
using System.Collections.Generic;

namespace Numer0n.Core.App
{
	/// <summary>
	/// ゲストプレイヤー情報
	/// </summary>
	internal class GuestInfo : PlayerInfo
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		internal GuestInfo()
		{
			this.PlayerKind = PlayerKind.Guest;
			this.PlayerAuth = PlayerAuth.General;
			this.UserID = string.Empty;
			this.UserName = "Guest";
			this.FacebookID = string.Empty;
			// All 512 title flags are '0', so TitleNum, which counts '1' characters, reports zero
			// titles for a guest.
			this.Title = new string('0', 512);
			this.IconImage = "998";

			this.Item = new PlayerItem();
			this.StampID = new Queue<int>();

			this.StampPkgIDList = new List<int>();
			this.SpecialStampIDList = new List<int>();
		}
	}
}
