using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Numer0n.Lib.Msg
{
    /// <summary>
    /// メッセージインターフェイス
    /// </summary>
    public interface INmMessage : IEnumerable<NmMessageNode>
    {
        #region プロパティ
        /// <summary>メッセージ名</summary>
        string Name { get; }

        /// <summary>文字コード</summary>
        Encoding Encoding { get; }

        #endregion
    }
}
