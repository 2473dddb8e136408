namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージテンプレートアイテムインターフェイス
    //--------------------------------------------
    /// <summary>
    /// メッセージテンプレートアイテムインターフェイス
    /// </summary>
    public interface INmMessageTemplateItem
    {
        /// <summary>メッセージ名</summary>
        string Name { get; set; }

    }
}
