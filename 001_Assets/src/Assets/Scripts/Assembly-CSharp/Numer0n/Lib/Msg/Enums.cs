using System;

namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージノード定義
    //--------------------------------------------
    /// <summary>
    /// メッセージノード定義
    /// </summary>
    public enum MessageNodeType
    {
        /// <summary>バイト配列</summary>
        Binaly = 0,

        /// <summary>文字列</summary>
        String = 1,
    }
}
