/*
 * Holds the placement and styling shared by the GUI element classes: a position in percent of a
 * window rect, a pixel size multiplied by a percentage scale, and an anchor that shifts the rect
 * left and up by none, half or all of its size. Each setter for position, size, scale or window
 * rebuilds the protected drawRect that subclasses hand to Unity's GUI calls in GUIDraw. Owners
 * call GUIUpdate, then DrawCall; a static layout mode lets each element take its position from a
 * RulerScript object it creates.
 */
using UnityEngine;

namespace Numer0n.Effect.GUI
{
    /// <summary>
    /// GUIクラスの親クラス。
    /// </summary>
    public abstract class GUIInfo
    {
        #region Constructor

        #region Common

        /// <summary>
        /// Every constructor calls Initialize first because guiStyle is created there, and SetFont
        /// and SetAnchor write into it.
        /// </summary>
        public GUIInfo()
        {

            Initialize();
        }
        public GUIInfo(Font font)
        {
            Initialize();
            SetFont(font);
        }
        public GUIInfo(GUIAnchor anchor)
        {
            Initialize();
            // SetAnchor doesn't rebuild drawRect, so in every constructor that takes an anchor the
            // offset appears only after a later SetPosition, SetSize, SetScale or SetWindowRect
            // call.
            SetAnchor(anchor);
        }
        public GUIInfo(Font font, GUIAnchor anchor)
        {
            Initialize();
            SetFont(font);
            SetAnchor(anchor);
        }

        public GUIInfo(Vector2 position)
        {
            Initialize();
            // Position values are percentages of the window; (50,50) is the window's centre point.
            SetPosition(position.x, position.y);
        }
        public GUIInfo(Vector2 position, Font font)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetFont(font);
        }
        public GUIInfo(Vector2 position, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetAnchor(anchor);
        }
        public GUIInfo(Vector2 position, Font font, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetFont(font);
            SetAnchor(anchor);
        }

        public GUIInfo(float positionX, float positionY)
        {

            Initialize();
            SetPosition(positionX, positionY);
        }
        public GUIInfo(float positionX, float positionY, Font font)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetFont(font);
        }
        public GUIInfo(float positionX, float positionY, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetAnchor(anchor);
        }
        public GUIInfo(float positionX, float positionY, Font font, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetFont(font);
            SetAnchor(anchor);
        }

        public GUIInfo(Vector2 position, Vector2 size)
        {
            Initialize();
            SetPosition(position.x, position.y);
            // Size is in pixels and doesn't grow with the window; only guiScale multiplies it.
            SetSize(size.x, size.y);
        }
        public GUIInfo(Vector2 position, Vector2 size, Font font)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(size.x, size.y);
            SetFont(font);
        }
        public GUIInfo(Vector2 position, Vector2 size, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(size.x, size.y);
            SetAnchor(anchor);
        }
        public GUIInfo(Vector2 position, Vector2 size, Font font, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(size.x, size.y);
            SetFont(font);
            SetAnchor(anchor);
        }

        public GUIInfo(float positionX, float positionY, Vector2 size)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(size.x, size.y);
        }
        public GUIInfo(float positionX, float positionY, Vector2 size, Font font)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(size.x, size.y);
            SetFont(font);
        }
        public GUIInfo(float positionX, float positionY, Vector2 size, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(size.x, size.y);
            SetAnchor(anchor);
        }
        public GUIInfo(float positionX, float positionY, Vector2 size, Font font, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(size.x, size.y);
            SetFont(font);
            SetAnchor(anchor);
        }

        public GUIInfo(Vector2 position, float sizeX, float sizeY)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(sizeX, sizeY);
        }
        public GUIInfo(Vector2 position, float sizeX, float sizeY, Font font)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(sizeX, sizeY);
            SetFont(font);
        }
        public GUIInfo(Vector2 position, float sizeX, float sizeY, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(sizeX, sizeY);
            SetAnchor(anchor);
        }
        public GUIInfo(Vector2 position, float sizeX, float sizeY, Font font, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(position.x, position.y);
            SetSize(sizeX, sizeY);
            SetFont(font);
            SetAnchor(anchor);
        }

        public GUIInfo(float positionX, float positionY, float sizeX, float sizeY)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(sizeX, sizeY);
        }
        public GUIInfo(float positionX, float positionY, float sizeX, float sizeY, Font font)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(sizeX, sizeY);
            SetFont(font);
        }
        public GUIInfo(float positionX, float positionY, float sizeX, float sizeY, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(sizeX, sizeY);
            SetAnchor(anchor);
        }
        public GUIInfo(float positionX, float positionY, float sizeX, float sizeY, Font font, GUIAnchor anchor)
        {
            Initialize();
            SetPosition(positionX, positionY);
            SetSize(sizeX, sizeY);
            SetFont(font);
            SetAnchor(anchor);
        }
        #endregion

        #endregion

        #region Parameter
        /// <summary>
        /// Stays an empty Rect until SetWindowRect, so drawRect is computed against the origin with
        /// no percent step before then.
        /// </summary>
        private Rect windowRect;
        private Vector2 guiPosition = new Vector2(50f, 50f);
        /// <summary>
        /// The default size is the width and height that CommonFunc.GetClientRect returns when the
        /// object is built.
        /// </summary>
        private Vector2 guiSize = new Vector2(CommonFunc.GetClientRect().width, CommonFunc.GetClientRect().height);
        /// <summary>
        /// Percent per axis: 100 draws guiSize unchanged, 50 halves it.
        /// </summary>
        private Vector2 guiScale = new Vector2(100f, 100f);
        /// <summary>
        /// One percent of the window's width and height; multiplied by guiPosition to get pixels.
        /// </summary>
        private Vector2 parcentFromWindow;
        private Vector2 drawPosition;
        private Vector2 drawSize;
        /// <summary>
        /// Until SetAnchor runs this holds each enum's default value.
        /// </summary>
        private GUIAnchor guiAnchor;
        protected GUIStyle guiStyle;
        /// <summary>
        /// Rebuilt only by SetDrawRect; subclasses read it when drawing.
        /// </summary>
        protected Rect drawRect { get; private set; }
        private RulerScript ruler;
        /// <summary>
        /// Static, so one SetLayoutMode call switches every instance at its next DrawCall.
        /// </summary>
        private static bool _layoutMode = false;
        #endregion

        #region Method
        /// <summary>
        /// Takes effect at each element's next DrawCall; turning it off leaves any created ruler
        /// objects in place but stops reading them.
        /// </summary>
        public static void SetLayoutMode(bool layoutMode)
        {
            _layoutMode = layoutMode;
        }

        private void Initialize()
        {
            guiStyle = new GUIStyle();
            guiStyle.alignment = TextAnchor.MiddleCenter;
            guiStyle.normal.textColor = Color.white;
            // Reads the static default font at construction, so SetDefaultFont only affects
            // elements created after it.
            guiStyle.font = guiDefaultFont;
        }

        /// <summary>
        /// Does nothing here; GUIButtonInfo overrides it.
        /// </summary>
        public virtual void GUIUpdate()
        {

        }

        public void DrawCall()
        {
            // Layout runs first so a position moved by the ruler is in drawRect before this same
            // draw.
            LayoutMode();
            GUIDraw();
        }

        private void LayoutMode()
        {
            //非レイアウトモードかどうか
            if (!_layoutMode)
                return;

            // Unity's bool conversion treats a destroyed RulerScript as false, so a new one is
            // created if the old object goes away.
            if (ruler){
                SetPosition(ruler.vectorPosition.x, ruler.vectorPosition.y);
            }else{
                // Seeded with the current position and window so the ruler starts where the
                // element is; the position is read back only from the next DrawCall on.
                ruler = new GameObject().AddComponent<RulerScript>();
                ruler.vectorPosition = guiPosition;
                ruler.SetWindowRect(windowRect);
            }
        }

        protected abstract void GUIDraw();

        private static Font guiDefaultFont = null;

        public static void SetDefaultFont(Font defaultFont)
        {
            guiDefaultFont = defaultFont;
        }

        public void SetWindowRect(Rect rect)
        {
            windowRect = rect;
            // Example: a window of 800x600 gives a step of (8,6), so guiPosition (50,50) maps to
            // (400,300) plus the window's x and y.
            parcentFromWindow = new Vector2(rect.width / 100f, rect.height / 100f);
            SetDrawRect();
        }

        public void SetPosition(float positionX, float positionY)
        {
            guiPosition.x = positionX;
            guiPosition.y = positionY;
            SetDrawRect();
        }

        public void SetSize(float sizeX, float sizeY)
        {
            guiSize.x = sizeX;
            guiSize.y = sizeY;
            SetDrawRect();
        }

        /// <summary>
        /// One value for both axes: SetScale(150) turns a 100x40 size into a 150x60 drawRect.
        /// </summary>
        public void SetScale(float scale)
        {
            guiScale.x = scale;
            guiScale.y = scale;
            SetDrawRect();
        }

        public void SetFont(Font font)
        {
            guiStyle.font = font;
        }

        /// <summary>
        /// Only the horizontal anchor sets text alignment; vertical alignment stays middle in all
        /// three cases.
        /// </summary>
        public void SetAnchor(GUIAnchor anchor)
        {
            guiAnchor = anchor;

            if (anchor.horizontalAnchor == HorizontalGUIAnchor.Left)
                guiStyle.alignment = TextAnchor.MiddleLeft;
            if (anchor.horizontalAnchor == HorizontalGUIAnchor.Center)
                guiStyle.alignment = TextAnchor.MiddleCenter;
            if (anchor.horizontalAnchor == HorizontalGUIAnchor.Right)
                guiStyle.alignment = TextAnchor.MiddleRight;

        }

        /// <summary>
        /// Worked example: size 200x80, scale 100, window (0,0,800,600), position (50,50), Center
        /// and Middle anchor gives drawPosition (400-100, 300-40), so drawRect is (300,260,200,80).
        /// </summary>
        protected void SetDrawRect()
        {
            drawSize.x = guiSize.x * (guiScale.x / 100f);
            drawSize.y = guiSize.y * (guiScale.y / 100f);

            // Scale changes only the size, not the anchor point, so a scaled element keeps its
            // anchored point fixed.
            drawPosition.x = windowRect.x + guiPosition.x * parcentFromWindow.x;
            drawPosition.y = windowRect.y + guiPosition.y * parcentFromWindow.y;

            // Anchor offsets move the rect so the chosen edge or centre sits on the anchor point;
            // a value matching none of the cases leaves the offset at zero.
            if (guiAnchor.horizontalAnchor == HorizontalGUIAnchor.Left)
                drawPosition.x += 0f;
            if (guiAnchor.horizontalAnchor == HorizontalGUIAnchor.Center)
                drawPosition.x -= drawSize.x / 2f;
            if (guiAnchor.horizontalAnchor == HorizontalGUIAnchor.Right)
                drawPosition.x -= drawSize.x;

            if (guiAnchor.verticalAnchor == VerticalGUIAnchor.Upper)
                drawPosition.y += 0f;
            if (guiAnchor.verticalAnchor == VerticalGUIAnchor.Middle)
                drawPosition.y -= drawSize.y / 2f;
            if (guiAnchor.verticalAnchor == VerticalGUIAnchor.Lower)
                drawPosition.y -= drawSize.y;

            drawRect = new Rect(drawPosition.x, drawPosition.y, drawSize.x, drawSize.y);
        }
        #endregion
    }

    /// <summary>
    /// Pairs a horizontal and a vertical anchor; the one-axis constructors fill the other axis with
    /// its centre value.
    /// </summary>
    public struct GUIAnchor
    {
        public HorizontalGUIAnchor horizontalAnchor;
        public VerticalGUIAnchor verticalAnchor;

        public GUIAnchor(HorizontalGUIAnchor hAnchor, VerticalGUIAnchor vAnchor)
        {
            horizontalAnchor = hAnchor;
            verticalAnchor = vAnchor;
        }

        public GUIAnchor(HorizontalGUIAnchor hAnchor)
        {
            horizontalAnchor = hAnchor;
            verticalAnchor = VerticalGUIAnchor.Middle;
        }

        public GUIAnchor(VerticalGUIAnchor vAnchor)
        {
            horizontalAnchor = HorizontalGUIAnchor.Center;
            verticalAnchor = vAnchor;
        }
    }
}
