/*
 * Describes a text label drawn with GUI.Label in the rect that GUIInfo computes, using GUIInfo's
 * style: white text, the default or given font, and text alignment set by the horizontal anchor.
 * The constructors mirror GUIInfo's position, size, font and anchor combinations, with and without
 * a string, and the text versions store the string after the base constructor has placed the
 * element. The text never changes the rect; drawing happens only through DrawCall.
 */
using UnityEngine;


namespace Numer0n.Effect.GUI
{
    /// <summary>
    /// ラベルのGUI情報クラスの派生クラス。
    /// </summary>
    public class GUILabelInfo : GUIInfo
    {
        #region Constructor
        /// <summary>
        /// Without text the label draws an empty string until SetText is called.
        /// </summary>
        public GUILabelInfo() : base() { }

        /// <summary>
        /// The font replaces the default font that Initialize assigned.
        /// </summary>
        public GUILabelInfo(Font font) : base(font) { }
        /// <summary>
        /// Nothing after the base constructor rebuilds drawRect here, so the anchor offset applies
        /// only once a later setter such as SetWindowRect runs.
        /// </summary>
        public GUILabelInfo(GUIAnchor anchor) : base(anchor) { }
        public GUILabelInfo(Font font, GUIAnchor anchor) : base(font, anchor) { }

        /// <summary>
        /// Position is a percentage of the window, so (0,0) places the anchor point at its top-left
        /// corner.
        /// </summary>
        public GUILabelInfo(Vector2 position) : base(position) { }
        public GUILabelInfo(Vector2 position, Font font) : base(position, font) { }
        public GUILabelInfo(Vector2 position, GUIAnchor anchor) : base(position, anchor) { }
        public GUILabelInfo(Vector2 position, Font font, GUIAnchor anchor) : base(position, font, anchor) { }

        /// <summary>
        /// The two floats are percentages of the window's width and height, not pixels.
        /// </summary>
        public GUILabelInfo(float positionX, float positionY) : base(positionX, positionY) { }
        public GUILabelInfo(float positionX, float positionY, Font font) : base(positionX, positionY, font) { }
        public GUILabelInfo(float positionX, float positionY, GUIAnchor anchor) : base(positionX, positionY, anchor) { }
        public GUILabelInfo(float positionX, float positionY, Font font, GUIAnchor anchor) : base(positionX, positionY, font, anchor) { }

        /// <summary>
        /// Size sets the rect the text is aligned within; the font size isn't changed by it.
        /// </summary>
        public GUILabelInfo(Vector2 position, Vector2 size) : base(position, size) { }
        public GUILabelInfo(Vector2 position, Vector2 size, Font font) : base(position, size, font) { }
        public GUILabelInfo(Vector2 position, Vector2 size, GUIAnchor anchor) : base(position, size, anchor) { }
        public GUILabelInfo(Vector2 position, Vector2 size, Font font, GUIAnchor anchor) : base(position, size, font, anchor) { }

        public GUILabelInfo(float positionX, float positionY, Vector2 size) : base(positionX, positionY, size) { }
        public GUILabelInfo(float positionX, float positionY, Vector2 size, Font font) : base(positionX, positionY, size, font) { }
        public GUILabelInfo(float positionX, float positionY, Vector2 size, GUIAnchor anchor) : base(positionX, positionY, size, anchor) { }
        public GUILabelInfo(float positionX, float positionY, Vector2 size, Font font, GUIAnchor anchor) : base(positionX, positionY, size, font, anchor) { }

        public GUILabelInfo(Vector2 position, float sizeX, float sizeY) : base(position, sizeX, sizeY) { }
        public GUILabelInfo(Vector2 position, float sizeX, float sizeY, Font font) : base(position, sizeX, sizeY, font) { }
        public GUILabelInfo(Vector2 position, float sizeX, float sizeY, GUIAnchor anchor) : base(position, sizeX, sizeY, anchor) { }
        public GUILabelInfo(Vector2 position, float sizeX, float sizeY, Font font, GUIAnchor anchor) : base(position, sizeX, sizeY, font, anchor) { }

        /// <summary>
        /// All four float overloads take percentages for position and pixels for size.
        /// </summary>
        public GUILabelInfo(float positionX, float positionY, float sizeX, float sizeY) : base(positionX, positionY, sizeX, sizeY) { }
        public GUILabelInfo(float positionX, float positionY, float sizeX, float sizeY, Font font) : base(positionX, positionY, sizeX, sizeY, font) { }
        public GUILabelInfo(float positionX, float positionY, float sizeX, float sizeY, GUIAnchor anchor) : base(positionX, positionY, sizeX, sizeY, anchor) { }
        public GUILabelInfo(float positionX, float positionY, float sizeX, float sizeY, Font font, GUIAnchor anchor) : base(positionX, positionY, sizeX, sizeY, font, anchor) { }

        /// <summary>
        /// Chains to the parameterless base constructor, so the label starts at (50,50) percent
        /// with the default size and font.
        /// </summary>
        public GUILabelInfo(string text)
        {
            SetText(text);
        }


        public GUILabelInfo(string text, Font font) : base(font)
        {
            SetText(text);
        }
        /// <summary>
        /// The horizontal anchor also sets the text alignment: Left gives MiddleLeft and Right
        /// gives MiddleRight within drawRect.
        /// </summary>
        public GUILabelInfo(string text, GUIAnchor anchor) : base(anchor)
        {
            SetText(text);
        }
        /// <summary>
        /// SetText's rebuild of drawRect is what applies the anchor offset the base constructor
        /// stored last.
        /// </summary>
        public GUILabelInfo(string text, Font font, GUIAnchor anchor) : base(font, anchor)
        {
            SetText(text);
        }

        /// <summary>
        /// Example: text at (50,50) with a Center and Middle anchor and the default size is centred
        /// on the window's middle once SetWindowRect has run.
        /// </summary>
        public GUILabelInfo(string text, Vector2 position) : base(position)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, Font font) : base(position, font)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, GUIAnchor anchor) : base(position, anchor)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, Font font, GUIAnchor anchor) : base(position, font, anchor)
        {
            SetText(text);
        }

        public GUILabelInfo(string text, float positionX, float positionY) : base(positionX, positionY)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, float positionX, float positionY, Font font) : base(positionX, positionY, font)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, float positionX, float positionY, GUIAnchor anchor) : base(positionX, positionY, anchor)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, float positionX, float positionY, Font font, GUIAnchor anchor) : base(positionX, positionY, font, anchor)
        {
            SetText(text);
        }

        /// <summary>
        /// The given size is kept; a string longer than it isn't used to widen the rect.
        /// </summary>
        public GUILabelInfo(string text, Vector2 position, Vector2 size) : base(position, size)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, Vector2 size, Font font) : base(position, size, font)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, Vector2 size, GUIAnchor anchor) : base(position, size, anchor)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, Vector2 size, Font font, GUIAnchor anchor) : base(position, size, font, anchor)
        {
            SetText(text);
        }

        public GUILabelInfo(string text, float positionX, float positionY, Vector2 size) : base(positionX, positionY, size)
        {
            SetText(text);

        }
        public GUILabelInfo(string text, float positionX, float positionY, Vector2 size, Font font) : base(positionX, positionY, size, font)
        {
            SetText(text);

        }
        public GUILabelInfo(string text, float positionX, float positionY, Vector2 size, GUIAnchor anchor) : base(positionX, positionY, size, anchor)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, float positionX, float positionY, Vector2 size, Font font, GUIAnchor anchor) : base(positionX, positionY, size, font, anchor)
        {
            SetText(text);
        }

        public GUILabelInfo(string text, Vector2 position, float sizeX, float sizeY) : base(position, sizeX, sizeY)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, float sizeX, float sizeY, Font font) : base(position, sizeX, sizeY, font)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, float sizeX, float sizeY, GUIAnchor anchor) : base(position, sizeX, sizeY, anchor)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, Vector2 position, float sizeX, float sizeY, Font font, GUIAnchor anchor) : base(position, sizeX, sizeY, font, anchor)
        {
            SetText(text);
        }

        /// <summary>
        /// Example: text at (10,90) sized 200x30 in an 800x600 window with Left and Lower anchors
        /// gets drawRect (80,510,200,30).
        /// </summary>
        public GUILabelInfo(string text, float positionX, float positionY, float sizeX, float sizeY) : base(positionX, positionY, sizeX, sizeY)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, float positionX, float positionY, float sizeX, float sizeY, Font font) : base(positionX, positionY, sizeX, sizeY, font)
        {
            SetText(text);
        }
        public GUILabelInfo(string text, float positionX, float positionY, float sizeX, float sizeY, GUIAnchor anchor) : base(positionX, positionY, sizeX, sizeY, anchor)
        {
            SetText(text);
        }
        /// <summary>
        /// With every option given, the base constructor stores them all and SetText's rebuild
        /// brings the anchor into drawRect.
        /// </summary>
        public GUILabelInfo(string text, float positionX, float positionY, float sizeX, float sizeY, Font font, GUIAnchor anchor) : base(positionX, positionY, sizeX, sizeY, font, anchor)
        {
            SetText(text);
        }

        #endregion

        #region Parameter
        /// <summary>
        /// Starts empty rather than null, so a label built without text draws nothing visible.
        /// </summary>
        string guiText = string.Empty;
        #endregion

        #region Method
        /// <summary>
        /// Any string is stored as given; it has no effect on size or position.
        /// </summary>
        public void SetText(string text)
        {
            guiText = text;
            // The text doesn't feed into drawRect, so this rebuild matters for bringing in an
            // anchor set without a later rebuild and otherwise just recomputes the same rect.
            SetDrawRect();
        }

        /// <summary>
        /// Reached through DrawCall, so in layout mode drawRect already reflects the ruler's
        /// position.
        /// </summary>
        protected override void GUIDraw()
        {
            // The style's alignment places the text inside drawRect, e.g. MiddleRight puts it
            // against the rect's right edge, vertically centred.
            UnityEngine.GUI.Label(drawRect, guiText, guiStyle);
        }
        #endregion
    }
}
