namespace Numer0n.Core.Login
{
    /// <summary>
    /// Members have implicit values 0 to 3 in declared order, so an unset field reads as
    /// Processing.
    /// </summary>
    public enum FacebookLoginProcess
    {
        /// <summary>
        /// Facebookログイン処理中
        /// </summary>
        Processing,
        /// <summary>
        /// Facebookログイン完了
        /// </summary>
        Complate,
        /// <summary>
        /// Facebookログインキャンセル
        /// </summary>
        Cancel,
        /// <summary>
        /// Facebookログイン失敗
        /// </summary>
        Faild
    }
}
