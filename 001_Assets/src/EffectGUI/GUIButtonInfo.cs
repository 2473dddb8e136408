/*
 * Describes an image button for Unity's immediate-mode GUI, whose look is the normal and active
 * backgrounds of the inherited GUIStyle. Textures come from a single Texture2D, a normal and
 * active pair, an NmStyle, or a StyleName resolved through MngStyle.GetStyle. Each constructor
 * lets GUIInfo store position, size and anchor first, then applies the textures. Applying them
 * also replaces the size with the texture's or style's size, unless a size was passed. Per frame
 * the owner calls GUIUpdate and DrawCall; while buttonEnabled is true drawing stores the click
 * result in isClick, otherwise it paints the normal texture as an unclickable image.
 */
using UnityEngine;

namespace Numer0n.Effect.GUI
{
    /// <summary>
    /// ボタンのクラスの派生クラス。
    /// </summary>
	public class GUIButtonInfo : GUIInfo
	{
        #region Constructor

        /// <summary>
        /// These pass-through constructors leave both backgrounds empty, so until a SetTexture call
        /// the button draws with no image and keeps GUIInfo's default size or the size given here.
        /// </summary>
        public GUIButtonInfo() : base() { }
        /// <summary>
        /// アンカーのみのコンストラクタ。
        /// </summary>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(GUIAnchor anchor) : base(anchor) { }
        /// <summary>
        /// guiPosition is a percentage of the window rect, not pixels: (25,75) lands a quarter
        /// across and three quarters down once SetWindowRect has run.
        /// </summary>
        public GUIButtonInfo(Vector2 guiPosition) : base(guiPosition) { }
        public GUIButtonInfo(Vector2 guiPosition, GUIAnchor anchor) : base(guiPosition, anchor) { }
        public GUIButtonInfo(float guiPositionX, float guiPositionY) : base(guiPositionX, guiPositionY) { }
        public GUIButtonInfo(float guiPositionX, float guiPositionY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, anchor) { }
        /// <summary>
        /// The size here is in pixels before scaling and isn't replaced, since no texture is
        /// applied.
        /// </summary>
        public GUIButtonInfo(float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY) { }
        public GUIButtonInfo(float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY, anchor) { }

        #region Normal

        /// <summary>
        /// テクスチャ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        public GUIButtonInfo(Texture2D texture)
        {
            // Chains to the parameterless GUIInfo constructor, so the position stays at the
            // default (50,50); SetTexture then swaps the default size for the texture's pixel size
            // and rebuilds drawRect.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D texture, GUIAnchor anchor) : base(anchor)
        {
            // The base constructor sets the anchor last and SetAnchor doesn't rebuild drawRect, so
            // it is the resize inside SetTexture that first places the rect with this anchor's
            // offset.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        public GUIButtonInfo(Texture2D texture, Vector2 guiPosition) : base(guiPosition)
        {
            // Example: a 200x80 texture at (50,50) gives guiSize 200x80, and after
            // SetWindowRect(new Rect(0,0,800,600)) the anchor point sits at (400,300) before the
            // anchor shift.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D texture, Vector2 guiPosition, GUIAnchor anchor) : base(guiPosition, anchor)
        {
            // Position and anchor are both stored before the texture, so the rebuild from the
            // texture resize reflects all three.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        public GUIButtonInfo(Texture2D texture, float guiPositionX, float guiPositionY) : base(guiPositionX, guiPositionY)
        {
            // Same as the Vector2 overload; the two floats are percentages of the window width and
            // height.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D texture, float guiPositionX, float guiPositionY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, anchor)
        {
            // As with the other anchored overloads, drawRect includes the anchor offset only
            // because SetTexture resizes afterwards.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        public GUIButtonInfo(Texture2D texture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(texture, false);
            // Because resizing is off, the texture's dimensions are never read, so the passed
            // width and height stay the size even when they differ from the image; this call
            // rebuilds drawRect with the values the base constructor already stored.
            SetSize(guiSizeX, guiSizeY);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D texture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY, anchor)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(texture, false);
            // Needed for the anchor to take effect: the base constructor ran SetSize before
            // SetAnchor, and SetAnchor doesn't rebuild drawRect, so this repeated SetSize is what
            // applies the anchor offset.
            SetSize(guiSizeX, guiSizeY);
        }
        #endregion

        #region Normal&Active

        /// <summary>
        /// テクスチャ付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture)
        {
            // Only the normal texture's dimensions decide the size; the active texture is what the
            // GUIStyle shows while the button is held down, drawn in that same rect.
            SetTexture(normalTexture, activeTexture);
        }

        /// <summary>
        /// テクスチャ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, GUIAnchor anchor) : base(anchor)
        {
            // If the two textures differ in size, the pressed image is still drawn in the rect
            // sized from normalTexture.
            SetTexture(normalTexture, activeTexture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, Vector2 guiPosition) : base(guiPosition)
        {
            SetTexture(normalTexture, activeTexture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, Vector2 guiPosition, GUIAnchor anchor) : base(guiPosition, anchor)
        {
            SetTexture(normalTexture, activeTexture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, float guiPositionX, float guiPositionY) : base(guiPositionX, guiPositionY)
        {
            // With no size argument the final size is normalTexture's width and height at scale
            // 100, e.g. 64x64 for a 64x64 image.
            SetTexture(normalTexture, activeTexture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, float guiPositionX, float guiPositionY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, anchor)
        {
            SetTexture(normalTexture, activeTexture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(normalTexture, activeTexture, false);
            // Neither texture's size is read here, so the explicit width and height apply to both
            // states.
            SetSize(guiSizeX, guiSizeY);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="normalTexture">通常テクスチャ。</param>
        /// <param name="activeTexture">アクティブテクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(Texture2D normalTexture, Texture2D activeTexture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY, anchor)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(normalTexture, activeTexture, false);
            // This SetSize is also what brings the anchor into drawRect, as in the single-texture
            // version.
            SetSize(guiSizeX, guiSizeY);
        }
        #endregion

        #region Style

        /// <summary>
        /// テクスチャ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        public GUIButtonInfo(NmStyle texture)
        {
            // Both backgrounds come from the NmStyle's NormalTexture and ActiveTexture, but the
            // size comes from the normal texture's pixels, not from the style's Width and Height
            // as the StyleName overloads use.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(NmStyle texture, GUIAnchor anchor) : base(anchor)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        public GUIButtonInfo(NmStyle texture, Vector2 guiPosition) : base(guiPosition)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(NmStyle texture, Vector2 guiPosition, GUIAnchor anchor) : base(guiPosition, anchor)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        public GUIButtonInfo(NmStyle texture, float guiPositionX, float guiPositionY) : base(guiPositionX, guiPositionY)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(NmStyle texture, float guiPositionX, float guiPositionY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, anchor)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        public GUIButtonInfo(NmStyle texture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(texture, false);
            // With resizing off, the given width and height stay the size regardless of the
            // NmStyle's texture dimensions.
            SetSize(guiSizeX, guiSizeY);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(NmStyle texture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY, anchor)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(texture, false);
            // Rebuilding here applies the anchor that the base constructor stored after its own
            // SetSize.
            SetSize(guiSizeX, guiSizeY);
        }
        #endregion

        #region StyleName

        /// <summary>
        /// テクスチャ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        public GUIButtonInfo(StyleName texture)
        {
            // Resolves the name through MngStyle.GetStyle; the resulting size is the style's Width
            // and Height, not the pixel size of its texture.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(StyleName texture, GUIAnchor anchor) : base(anchor)
        {
            // The anchor's offset is applied by the SetSize that SetTexture makes from the style's
            // Width and Height.
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        public GUIButtonInfo(StyleName texture, Vector2 guiPosition) : base(guiPosition)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPosition">GUI座標。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(StyleName texture, Vector2 guiPosition, GUIAnchor anchor) : base(guiPosition, anchor)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        public GUIButtonInfo(StyleName texture, float guiPositionX, float guiPositionY) : base(guiPositionX, guiPositionY)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(StyleName texture, float guiPositionX, float guiPositionY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, anchor)
        {
            SetTexture(texture);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        public GUIButtonInfo(StyleName texture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(texture, false);
            // The style is still looked up, but its Width and Height are ignored in favour of the
            // passed size.
            SetSize(guiSizeX, guiSizeY);
        }

        /// <summary>
        /// テクスチャ、GUI座標、GUIサイズ、アンカー付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ。</param>
        /// <param name="guiPositionX">GUI座標X。</param>
        /// <param name="guiPositionY">GUI座標Y。</param>
        /// <param name="guiSizeX">GUIサイズX。</param>
        /// <param name="guiSizeY">GUIサイズY。</param>
        /// <param name="anchor">アンカー。</param>
        public GUIButtonInfo(StyleName texture, float guiPositionX, float guiPositionY, float guiSizeX, float guiSizeY, GUIAnchor anchor) : base(guiPositionX, guiPositionY, guiSizeX, guiSizeY, anchor)
        {
            // 1回目は強制的にサイズが指定されているのでfalse
            SetTexture(texture, false);
            // As in the other sized, anchored overloads, this rebuild is what applies the anchor
            // offset.
            SetSize(guiSizeX, guiSizeY);
        }
        #endregion

        #endregion

        #region Parameter
        /// <summary>
        /// クリックしたら
        /// </summary>
        public bool isClick { get; private set; }
        /// <summary>
        /// Starts true, so every new button is clickable.
        /// </summary>
        private bool _enabled = true;
        /// <summary>
        /// Setting false doesn't clear isClick at once; the next GUIUpdate does, and GUIDraw stops
        /// calling GUI.Button.
        /// </summary>
        public bool buttonEnabled { get { return _enabled;} set { _enabled = value;} }
        #endregion

        #region Method
        /// <summary>
        /// One texture serves as both normal and pressed background, so pressing changes nothing
        /// visible; with resizeFrag true the size becomes the texture's pixels, and a null texture
        /// then throws a NullReferenceException in SetTextureSize.
        /// </summary>
        public void SetTexture(Texture2D texture, bool resizeFrag = true)
        {
            guiStyle.normal.background = texture;
            guiStyle.active.background = texture;
            if (resizeFrag){
                SetTextureSize();
            }
        }

        /// <summary>
        /// Resizing reads only normalTexture, so a null activeTexture is accepted while a null
        /// normalTexture throws when resizeFrag is true.
        /// </summary>
        public void SetTexture(Texture2D normalTexture, Texture2D activeTexture, bool resizeFrag = true)
        {
            guiStyle.normal.background = normalTexture;
            guiStyle.active.background = activeTexture;
            if (resizeFrag){
                SetTextureSize();
            }
        }

        /// <summary>
        /// Reads NormalTexture and ActiveTexture from the style; resizing still uses the normal
        /// texture's pixel size rather than the style's Width and Height.
        /// </summary>
        public void SetTexture(NmStyle nmStyle, bool resizeFrag = true)
        {
            guiStyle.normal.background = nmStyle.NormalTexture;
            guiStyle.active.background = nmStyle.ActiveTexture;
            if (resizeFrag){
                SetTextureSize();
            }
        }

        public void SetTexture(StyleName nmStyleName, bool resizeFrag = true)
        {
            NmStyle nmStyle = MngStyle.GetStyle(nmStyleName);
            guiStyle.normal.background = nmStyle.NormalTexture;
            guiStyle.active.background = nmStyle.ActiveTexture;
            if (resizeFrag){
                // Unlike the other overloads this sizes from the style's Width and Height, so a
                // style can declare a button size that differs from its texture.
                SetSize(nmStyle.Width, nmStyle.Height);
            }
        }

        /// <summary>
        /// ボタンにテクスチャを読み込んだ際にテクスチャのサイズに合わせるメソッド。
        /// テクスチャは通常テクスチャのサイズに統一する。
        /// </summary>
        private void SetTextureSize()
        {
            // Example: a 128x64 normal background gives guiSize 128x64, which SetDrawRect
            // multiplies by guiScale, so at scale 50 the drawn rect is 64x32.
            SetSize(((Texture)guiStyle.normal.background).width, ((Texture)guiStyle.normal.background).height);
        }

        /// <summary>
        /// Only clears isClick when disabled; while enabled, isClick keeps whatever the latest
        /// GUI.Button call returned.
        /// </summary>
        public override void GUIUpdate()
        {
            if (!buttonEnabled){
                // The disabled branch of GUIDraw never writes isClick, so without this a true from
                // before disabling would stay readable.
                isClick = false;
            }
        }

        /// <summary>
        /// Reached through DrawCall, so in layout mode drawRect already reflects the ruler's
        /// position.
        /// </summary>
        protected override void GUIDraw()
        {
            Debug.Log(buttonEnabled);
            if (buttonEnabled){
                // GUI.Button returns true only during the GUI event in which the click completes,
                // so isClick is true only until the next event redraws the button; the empty
                // string means only the backgrounds are shown.
                isClick = UnityEngine.GUI.Button(drawRect, string.Empty, guiStyle);
            }else{
                // The normal background is stretched into drawRect, so a disabled button looks
                // like its unpressed state but ignores input.
                UnityEngine.GUI.DrawTexture(drawRect, (Texture2D)guiStyle.normal.background);
            }
        }
        #endregion

    }
}
