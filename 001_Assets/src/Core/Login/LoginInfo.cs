using System.Text;

namespace Numer0n.Core.Login
{
	/// <summary>
	/// ログインサーバー情報
	/// </summary>
	public class AppServerInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strServerID">サーバーID</param>
		/// <param name="strHost">ホスト</param>
		/// <param name="intPort">ポート番号</param>
		public AppServerInfo(string strServerID, string strHost, int intPort)
		{
			this.ServerID = strServerID;
			// Unlike ServerInfo, the host is kept untrimmed.
			this.Host = strHost;
			this.Port = intPort;
		}

		/// <summary>
		/// サーバID
		/// </summary>
		public string ServerID { get; private set; }

		/// <summary>
		/// ホスト
		/// </summary>
		public string Host { get; private set; }

		/// <summary>
		/// ポート番号
		/// </summary>
		public int Port { get; private set; }
	}

	/// <summary>
	/// ログイン情報
	/// </summary>
	public class LoginInfo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LoginInfo()
		{
		}

		/// <summary>
		/// 処理結果.
		/// </summary>
		public bool Result { get; set; }

		/// <summary>
		/// ログインモード.
		/// </summary>
		public LoginMode LoginMode { get; set; }

		/// <summary>
		/// ユーザID.
		/// </summary>
		public string UserID { get; set; }

		/// <summary>
		/// エラーコード.
		/// </summary>
		public string ErrorCode { get; set; }

		/// <summary>
		/// アプリケーションサーバー情報.
		/// </summary>
		public AppServerInfo[] AppServerInfo { set; get; }

		/// <summary>
		/// このオブジェクトを表す文字列表現を返します。
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// The header is always written, even when UserID or ErrorCode is null.
			sb.AppendFormat(
				"Result:{0} LoginMode:{1} UserID:{2} ErrorCode:{3}"
				, this.Result
				, this.LoginMode
				, this.UserID
				, this.ErrorCode);
			// A null server list adds nothing, but a null element inside it would throw.
			if (this.AppServerInfo != null)
			{
				for (int intCnt = 0; intCnt < this.AppServerInfo.Length; intCnt++)
				{
					// Indexes start at zero. Two servers add " Server0:host-port
					// Server1:host-port".
					sb.AppendFormat(" Server{0}:{1}-{2}", intCnt, this.AppServerInfo[intCnt].Host, this.AppServerInfo[intCnt].Port);
				}
			}
			return sb.ToString();
		}
	}
}
