/*
 * Base MonoBehaviour for a centred window that holds a list of GUIInfo elements. SetSize recentres
 * the window and passes the new rect to every registered element, and RegisterGUIInfo gives each
 * new element the current rect. OnGUI runs only while the window is open: it sets the client
 * matrix and depth, updates and draws each element in registration order, then calls the
 * subclass's WindowUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Numer0n.Effect.GUI
{
    /// <summary>
    /// GUI情報(ラベル・画像・ボタン)を並べたウィンドウの親クラス。
    /// ウィンドウは画面中央に置き、登録したGUI情報の座標はウィンドウに対する割合(%)。
    /// </summary>
    public abstract class GUIWindow : MonoBehaviour
    {
        #region Parameter
        /// <summary>
        /// The window covers the full client rect until SetSize is called.
        /// </summary>
        private Rect windowRect = CommonFunc.GetClientRect();
        private int windowDepth = 0;
        private bool isOpen = false;
        private List<GUIInfo> guiInfoList = new List<GUIInfo>();
        #endregion

        #region Method
        /// <summary>
        /// ウィンドウの大きさを設定する(画面中央に置く)。
        /// </summary>
        public void SetSize(float sizeX, float sizeY)
        {
            // For example, a 960 by 640 client area with a 400 by 300 window puts the rect's
            // corner at (280, 170).
            windowRect = new Rect((CommonFunc.ClientWidth - sizeX) / 2f, (CommonFunc.ClientHeight - sizeY) / 2f, sizeX, sizeY);
            foreach (GUIInfo info in guiInfoList){
                info.SetWindowRect(windowRect);
            }
        }

        /// <summary>
        /// 描画順を設定する。
        /// </summary>
        public void SetDepth(int depth)
        {
            windowDepth = depth;
        }

        /// <summary>
        /// GUI情報をウィンドウに登録する。
        /// </summary>
        /// <returns>登録したGUI情報。</returns>
        public T RegisterGUIInfo<T>(T info) where T : GUIInfo
        {
            info.SetWindowRect(windowRect);
            guiInfoList.Add(info);
            return info;
        }

        /// <summary>
        /// ウィンドウを開く。
        /// </summary>
        public void Open()
        {
            isOpen = true;
        }

        /// <summary>
        /// ウィンドウを閉じる。
        /// </summary>
        public void Close()
        {
            isOpen = false;
        }

        /// <summary>
        /// ウィンドウ更新処理。開いている間だけ、描画の後に呼ばれる。
        /// </summary>
        protected virtual void WindowUpdate()
        {
        }

        private void OnGUI()
        {
            if (!isOpen){
                return;
            }
            // Matrix and depth are set again on every call because both are global GUI state that
            // any other OnGUI may change.
            UnityEngine.GUI.matrix = CommonFunc.GetClientMatrix();
            UnityEngine.GUI.depth = windowDepth;
            foreach (GUIInfo info in guiInfoList){
                // Elements are drawn in list order, so ones registered later appear on top.
                info.GUIUpdate();
                info.DrawCall();
            }
            WindowUpdate();
        }
        #endregion
    }
}
