/// <summary>
/// ポップアップの表示方法（PopupBaseScript のアニメーション）とボタン構成
/// </summary>
public enum PopupType
{
    /// <summary>
    /// そのまま表示・消去
    /// </summary>
    Normal,

    /// <summary>
    /// 右からスライドイン
    /// </summary>
    Slide,

    /// <summary>
    /// スライドイン、フェードアウト
    /// </summary>
    SlideFadeout,

    /// <summary>
    /// フェードアウト
    /// </summary>
    Fadeout,

    /// <summary>
    /// フェードイン、フェードアウト
    /// </summary>
    FadeinFadeout,

    /// <summary>
    /// OKボタンのみ
    /// </summary>
    OK,

    /// <summary>
    /// はい・いいえボタン
    /// </summary>
    YES_NO
}
