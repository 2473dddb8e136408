namespace Numer0n.Core.App
{
	/// <summary>
	/// サーバー情報
	/// </summary>
	public class ServerInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strServerID">サーバーID</param>
		/// <param name="strHost">接続先ホスト</param>
		/// <param name="intPort">ポート番号</param>
		public ServerInfo(string strServerID, string strHost, int intPort)
		{
			this.ServerID = strServerID;
			// The host is trimmed, so a null strHost throws here.
			this.Host = strHost.Trim();
			this.Port = intPort;
		}

		/// <summary>
		/// サーバーID
		/// </summary>
		public string ServerID { get; private set; }

		/// <summary>
		/// 接続先ホスト
		/// </summary>
		public string Host { get; private set; }

		/// <summary>
		/// ポート番号
		/// </summary>
		public int Port { get; private set; }

		/// <summary>
		/// 等価チェック
		/// </summary>
		/// <param name="obj">サーバー情報</param>
		/// <returns>等価の場合はTrue、以外はFalse</returns>
		public bool Equals(ServerInfo obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Only Host and Port decide equality; ServerID is ignored. Host is compared ordinally,
			// so case matters.
			return ((this.Host == obj.Host) && (this.Port == obj.Port));
		}

		/// <summary>
		/// 等価チェック
		/// </summary>
		/// <param name="objA">左辺オブジェクト</param>
		/// <param name="objB">右辺オブジェクト</param>
		/// <returns>等価の場合はTrue、以外はFalse</returns>
		public static bool Equals(ServerInfo objA, ServerInfo objB)
		{
			// Two null references also give false.
			if (objA == null || objB == null)
			{
				return false;
			}
			return objA.Equals(objB);
		}
	}
}
