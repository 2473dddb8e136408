/*
 * Defines horizontal and vertical anchor choices for GUI placement, each with three positions.
 */
namespace Numer0n.Effect.GUI
{
    //--------------------------------------------
    // 水平アンカー定義
    //--------------------------------------------
    /// <summary>
    /// 水平アンカー定義
    /// </summary>
    public enum HorizontalGUIAnchor
    {
          /// <summary>
          /// Listed first, so it has value 0 and is the enum's default.
          /// </summary>
          Center
        , Left
        , Right
    }

    //--------------------------------------------
    // 垂直アンカー定義
    //--------------------------------------------
    /// <summary>
    /// 垂直アンカー定義
    /// </summary>
    public enum VerticalGUIAnchor
    {
          /// <summary>
          /// Listed first, so it has value 0 and is the enum's default.
          /// </summary>
          Middle
        , Upper
        , Lower
    }
}
