using System;

namespace Numer0n.Lib.Socket
{
    //--------------------------------------------
    // ソケットリターンステータスコード
    //--------------------------------------------
    /// <summary>
    /// ソケットリターンステータスコード
	/// </summary>
    public enum ReturnCodeType
    {
        /// <summary>正常終了</summary>
        Success = 0,

        /// <summary>警告</summary>
        Warning = 1,

				/// <summary>エラー</summary>
        Error = 2,

        /// <summary>例外</summary>
        Exception = 3,
    }
}
