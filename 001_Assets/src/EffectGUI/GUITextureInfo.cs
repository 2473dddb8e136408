/*
 * A GUIInfo element that draws one texture into the base class's drawRect. It takes the texture
 * directly or as the normal background of a named NmStyle, and by default resizes itself to match.
 */
using UnityEngine;

namespace Numer0n.Effect.GUI
{
    /// <summary>
    /// 画像のGUI情報クラスの派生クラス。
    /// </summary>
    public class GUITextureInfo : GUIInfo
    {
        #region Constructor
        public GUITextureInfo(float positionX, float positionY) : base(positionX, positionY) { }
        public GUITextureInfo(float positionX, float positionY, float sizeX, float sizeY) : base(positionX, positionY, sizeX, sizeY) { }
        public GUITextureInfo(float positionX, float positionY, float sizeX, float sizeY, GUIAnchor anchor) : base(positionX, positionY, sizeX, sizeY, anchor) { }

        /// <summary>
        /// スタイル名のテクスチャ付きのコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャのスタイル名。</param>
        public GUITextureInfo(StyleName texture)
        {
            // Position is left to the base's parameterless constructor, while the size follows the
            // style's Width and Height.
            SetTexture(texture);
        }
        #endregion

        #region Parameter
        private Texture2D guiTexture;
        #endregion

        #region Method
        public void SetTexture(Texture2D texture, bool resizeFrag = true)
        {
            guiTexture = texture;
            // A null texture is still stored but keeps the current size, so the element simply
            // draws nothing.
            if (resizeFrag && texture != null){
                SetSize(texture.width, texture.height);
            }
        }

        public void SetTexture(StyleName nmStyleName, bool resizeFrag = true)
        {
            NmStyle nmStyle = MngStyle.GetStyle(nmStyleName);
            guiTexture = nmStyle.NormalTexture;
            // In this overload the size comes from the style's stored Width and Height, not from
            // the texture's pixel size.
            if (resizeFrag){
                SetSize(nmStyle.Width, nmStyle.Height);
            }
        }

        /// <summary>
        /// テクスチャを外して何も表示しないようにする。
        /// </summary>
        public void DeleteTexture()
        {
            guiTexture = null;
        }

        protected override void GUIDraw()
        {
            // Skipping a null texture is what lets DeleteTexture hide the element.
            if (guiTexture != null){
                UnityEngine.GUI.DrawTexture(drawRect, guiTexture);
            }
        }
        #endregion
    }
}
