/*
 * Centers a popup in the client area each OnGUI frame and can slide it in from the right or fade
 * it in and out, according to PopupType. Show and Close only set the start time and flags; OnGUI
 * reads the elapsed time on each redraw to compute the offset and alpha. When a fade-out finishes,
 * OnGUI itself hides the popup and calls OnPopupClosed. Subclasses hook in through the protected
 * virtual OnPopup* methods, drawing their content in OnPopupGUI relative to the popup's top-left
 * corner.
 */
using System;
using UnityEngine;

public class PopupBaseScript : MonoBehaviour
{
    public int PopupLeft { get; private set; }
    public int PopupTop { get; private set; }

    public int PopupWidth { get; set; }
    public int PopupHeight { get; set; }
    public PopupType PopupType { get; set; }

    public int intWindowDrawDepth { get; set; }
    public bool IsEnable { get; set; }
    public bool IsClosing { get; set; }

    private DateTime dtmShowDateTime;
    private DateTime dtmCloseDateTime;
    private bool bolFadeout;
    private bool bolFadein;

    private void Awake()
    {
        this.PopupType = PopupType.Normal;
        this.intWindowDrawDepth = 0;
        this.OnPopupAwake();
    }

    private void Start()
    {
        this.OnPopupStart();
    }

    private void Update()
    {
        this.OnPopupUpdate();
    }

    private void OnGUI()
    {
        // Nothing is drawn and no timing is checked while hidden, so a pending fade-out only
        // finishes while IsEnable stays true.
        if (!this.IsEnable)
        {
            return;
        }

        GUI.depth = this.intWindowDrawDepth;

        // Integer centering, e.g. ClientWidth 640 and PopupWidth 400 give left = 120.
        var top = (CommonFunc.ClientHeight - PopupHeight) / 2;
        var left = (CommonFunc.ClientWidth - PopupWidth) / 2;
        var slideLeft = left;

        if (PopupType == PopupType.Slide 
            || PopupType == PopupType.SlideFadeout)
        {
            // Time is measured from dtmCloseDateTime, which Show sets to the show time, so the
            // slide runs for the first 200 ms after Show.
            var time = GetElapsedTime();
            if (time < 200)
            {
                // sinカーブを使って、滑らかに動く
                var value = Math.Sin(time / 200 * Math.PI / 2);
                // The x runs from ClientWidth down to left, easing out. With the numbers above, t
                // = 0 gives 640, and t = 100 gives value ≈ 0.707 and x ≈ 520 * 0.293 + 120 ≈ 272.
                slideLeft = (int)((CommonFunc.ClientWidth - left) * (1 - value)) + left;
            }
        }

        if (bolFadeout)
        {
            var time = GetElapsedTime();
            // After 500 ms the popup disables itself and returns before drawing, so this frame
            // shows nothing.
            if (time >= 500)
            {
                this.IsClosing = false;
                this.IsEnable = false;
                OnPopupClosed();
                return;
            }
            // Alpha falls linearly, e.g. 250 ms gives 0.5.
            var value = (500 - time) / 500;
            GUI.color = new Color(1, 1, 1, (float)value);
        }

        if (bolFadein)
        {
            var time = GetElapsedTime();
            if (time >= 500)
            {
                bolFadein = false;
                GUI.color = new Color(1, 1, 1, 1);
            }

            // Alpha rises linearly from 0 at Show to 1 at 500 ms.
            var value = time / 500;
            GUI.color = new Color(1, 1, 1, (float)value);
        }

        this.PopupLeft = slideLeft;
        this.PopupTop = top;
        // The translation makes (0, 0) in OnPopupGUI the popup's current top-left corner, on top
        // of the client scaling matrix.
        GUI.matrix = CommonFunc.GetClientMatrix() * Matrix4x4.TRS(new Vector3(slideLeft, top, 0), Quaternion.identity, Vector3.one);
        this.OnPopupGUI();
    }

    protected virtual void OnPopupAwake()
    {
    }

    protected virtual void OnPopupStart()
    {
    }

    protected virtual void OnPopupUpdate()
    {
    }

    protected virtual void OnPopupShow()
    {
    }

    protected virtual void OnPopupGUI()
    {
    }

    protected virtual void OnPopupClose()
    {
    }

    protected virtual void OnPopupClosed()
    {
    }

    public void Show()
    {
        this.dtmShowDateTime = DateTime.Now;
        // Both timestamps start at the show time, so GetElapsedTime is relative to Show until a
        // fading Close resets it.
        this.dtmCloseDateTime = this.dtmShowDateTime;
        this.bolFadeout = false;
        this.IsEnable = true;
        this.IsClosing = false;

        if (PopupType == PopupType.FadeinFadeout)
        {
            this.bolFadein = true;
            this.dtmCloseDateTime = DateTime.Now;
        }
        else
        {
            this.bolFadein = false;
        }
        OnPopupShow();
    }

    public void Close()
    {
        if (PopupType == PopupType.Fadeout 
            || PopupType == PopupType.SlideFadeout
            || PopupType == PopupType.FadeinFadeout)
        {
            // A repeated Close during a running fade-out is ignored, so the fade timer and
            // OnPopupClose are not restarted.
            if (this.bolFadeout)
            {
                return;
            }

            this.bolFadeout = true;
            this.IsClosing = true;
            // Restarts the clock, so the 500 ms fade-out counts from this call.
            this.dtmCloseDateTime = DateTime.Now;
            OnPopupClose();
        }
        else
        {
            // Popup types without fade-out close at once, and both hooks run in the same call.
            this.IsEnable = false;
            OnPopupClose();
            OnPopupClosed();
        }
    }

    private double GetElapsedTime()
    {
        return (DateTime.Now - dtmCloseDateTime).TotalMilliseconds;
    }
}
