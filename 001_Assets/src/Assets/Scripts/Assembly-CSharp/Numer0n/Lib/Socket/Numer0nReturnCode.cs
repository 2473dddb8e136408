/*
 * Wraps a ReturnCodeType value and offers three boolean shortcuts, each true for exactly one code.
 * At most one of them can be true at a time, and any other code leaves all three false.
 */
namespace Numer0n.Lib.Socket
{
    //--------------------------------------------
    // ソケットリターンコードクラス
    //--------------------------------------------
    /// <summary>
    /// ソケットリターンコードクラス
    /// ソケット処理の結果を表します。
    /// </summary>
    public class Numer0nReturnCode
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="returnCode">リターンステータスコード</param>
        public Numer0nReturnCode(ReturnCodeType returnCode)
        {
            // The setter is private, so the code is fixed once the object is built.
            ReturnCode = returnCode;
        }

        /// <summary>リターンステータスコード</summary>
        public ReturnCodeType ReturnCode { get; private set; }

        /// <summary>正常終了ならtrue</summary>
        public bool IsSuccess
        {
            get { return ReturnCode == ReturnCodeType.Success; }
        }

        /// <summary>エラーならtrue</summary>
        public bool IsError
        {
            get { return ReturnCode == ReturnCodeType.Error; }
        }

        /// <summary>例外ならtrue</summary>
        public bool IsException
        {
            get { return ReturnCode == ReturnCodeType.Exception; }
        }
    }
}
