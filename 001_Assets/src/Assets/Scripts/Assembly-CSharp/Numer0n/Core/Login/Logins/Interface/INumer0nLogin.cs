using System.Security.Cryptography;

namespace Numer0n.Core.Login
{
    /// <summary>
    /// ログインモード
    /// </summary>
    public enum LoginMode
    {
        /// <summary>Numer0nユーザー</summary>
        Numer0nUser,

        /// <summary>Facebookユーザー</summary>
        FacebookUser
    }

    //----------------------------------------
    // イベントハンドラの型定義
    //----------------------------------------
    /// <summary>ログイン成否返却</summary>
    public delegate void LoginResultDelegate(bool bolResult, string strErrorCode);

    //--------------------------------------------
    // ログインインターフェース
    //--------------------------------------------
    /// <summary>
    /// Numer0n ログインインターフェース
    /// </summary>
    public interface INumer0nLogin
    {
        #region プロパティ

        /// <summary>サーバからの返却処理を設定する。</summary>
        LoginResultDelegate LoginResult { get; set; }

        /// <summary>ログイン返却情報</summary>
        LoginInfo LoginInfo { get; }

        /// <summary>アップデートURL</summary>
        string UpdateURL { get; set; }

		#endregion

		#region メソッド
		
		/// <summary>
        /// Numer0nログイン要求
        /// </summary>
        /// <param name="strNumer0nID">Numer0nID</param>
        /// <param name="strPassword">パスワード</param>
        /// <param name="strLang">システム言語コード</param>
        void LoginNumer0nUser(string strNumer0nID, string strPassword, string strLang);

		/// <summary>
        /// Numer0nユーザー作成要求
        /// </summary>
        /// <param name="strNumer0nID">Numer0nID</param>
        /// <param name="strPassword">パスワード</param>
        /// <param name="strInvitationID">招待ID</param>
        /// <param name="strLang">システム言語コード</param>
        void CreateNumer0nUser(string strNumer0nID, string strPassword, string strInvitationID, string strLang);

		/// <summary>
        /// Facebookログイン要求
        /// </summary>
        /// <param name="strFacebookID">FacebookID</param>
        /// <param name="strFacebookName">Facebook名</param>
        /// <param name="strLang">システム言語コード</param>
        /// <returns>true:正常　false:異常</returns>
        bool LoginFacebookUser(string strFacebookID, string strFacebookName, string strLang);

        #endregion
    }
}
