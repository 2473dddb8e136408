/*
 * Displays a paged, swipeable grid of stamp packages and records which one the player taps. Show
 * stores the stamp array, sets a 5 by 4 grid of 128-pixel cells and calls CalculatePages.
 * CalculatePages splits the entries whose PkgType is "1" into per-page lists, and Show then sets
 * the swipe control's range from the page count. Each frame, OnGUI reads the swipe control's
 * smoothed value to slide and cross-fade the current page and its neighbours. A tap stores the
 * package ID in useItem and hides the grid, and Reset hides it at once and clears the choice.
 */
using UnityEngine;
using System;
using System.Collections;

using Numer0n.Core.App;

public class ShopBuyStamp : MonoBehaviour
{
    ////////////////////////////////////////////////////////////////////////
    // Window
    ////////////////////////////////////////////////////////////////////////
    private Rect rcWindow;

    /// <summary>
    /// Set while the window fades out; OnGUI measures the fade from dtmClose, the moment closing
    /// began.
    /// </summary>
    private bool bolClosing;
    private DateTime dtmClose;
	/// <summary>
	/// Master visibility flag: OnGUI draws nothing while it is false, and a stamp tap or the end of
	/// the fade clears it.
	/// </summary>
	private bool bolVisible;
    private float fAlpha;
    
    // Active data
    private StampInfo[] stampInfo;

    // Image was selected
    public int useItem;


    // paging
    private int                 pageCounter = 0;
    /// <summary>
    /// Grid capacity of one page, rowCount times columnCount, set by Show before paging.
    /// </summary>
    private int                 maxImagePerPage;
    private int                 stampPkgWidth;
    private int                 stampPkgHeight;
    private int                 rowCount;
    private int                 columnCount;
    /// <summary>
    /// One ArrayList of StampInfo per page, filled by CalculatePages; index k holds the stamps
    /// drawn on swipe page k.
    /// </summary>
    private ArrayList           imageDistribution = new ArrayList();

    // ui
    public      SwipeControl    swipeCtrl;
    public      Texture2D       bg;
    GUIStyle                    stampStyle = new GUIStyle();
    /// <summary>
    /// Area where the current page is drawn and where the swipe control listens; Awake replaces an
    /// all-zero value with rcWindow centred on the client area.
    /// </summary>
    public      Rect            imgRect;                               // Position and size of item input button

    Vector3                     prevMatrixPosition;
    public      float           matrixAngle;                        // Select sprite sheet flicker
    float                       previousAngle;
    public      bool            centerMatrixOnScreen = true;        // Always center
    public      Vector3         matrixPosition = Vector3.zero;      // Sprite sheet transform
    public      bool            expandInputAreaToFullWidth;

    // Targeting
    public      Texture2D[]     dot = new Texture2D[0];
    /// <summary>
    /// Entered as an offset from the centre of imgRect; Awake turns it into an absolute position.
    /// </summary>
    public      Vector2         dotRelativeCenterPos;

    //// Debugging
    public      bool            debug;
    public      GUIStyle        debugBoxStyle;


    /// <summary>
    /// True only while the window is shown and not fading out.
    /// </summary>
    public  bool    IsShow {
        get { return (bolVisible && !bolClosing); }
    }
    public  bool    Enable {
        get;
        set;
    }

    /// <summary>
    /// Wires the swipe control to imgRect, so one swipe step equals the width of imgRect; the range
    /// stays 0 to 1 until Show sets the real page count.
    /// </summary>
    void Awake()
    {
        if (!swipeCtrl)
        {
            swipeCtrl = gameObject.GetComponent<SwipeControl>();
        }

        rcWindow = LangManager.GetCenter(LangMsg.ConfirmBox);

        if(imgRect == new Rect(0,0,0,0))
        {
          imgRect = new Rect((CommonFunc.ClientWidth - rcWindow.width) / 2, (CommonFunc.ClientHeight - rcWindow.height) / 2, rcWindow.width, rcWindow.height);  
        }

        swipeCtrl.partWidth = imgRect.width;
        swipeCtrl.maxValue = 1;

        if(expandInputAreaToFullWidth)
        {
            // The wide input band keeps the vertical extent of imgRect but spans the whole client
            // width, starting at minus half of it.
            swipeCtrl.SetMouseRect(new Rect(-CommonFunc.ClientWidth * .5f, imgRect.y, CommonFunc.ClientWidth, imgRect.height));
        }
        else
        {
            swipeCtrl.SetMouseRect(imgRect);
        }
        swipeCtrl.CalculateEdgeRectsFromMouseRect(imgRect);
        swipeCtrl.Setup();



        // The default puts the dots 30 units below the bottom edge of imgRect, because an offset
        // of half the height from the centre reaches that edge.
        if (dotRelativeCenterPos == Vector2.zero)
        {
            dotRelativeCenterPos.y = (imgRect.height * .5f) + 30;
        }

        // Calculate absolute dot center
        dotRelativeCenterPos = new Vector2(
                                    imgRect.x + (imgRect.width * .5f) + dotRelativeCenterPos.x,
                                    imgRect.y + (imgRect.height * .5f) + dotRelativeCenterPos.y);

        if(centerMatrixOnScreen)
        {
            // Shifts the sprite sheet origin by half the screen size, rounded to whole pixels.
            matrixPosition.x += Mathf.Round(Screen.width * .5f);
            matrixPosition.y += Mathf.Round(Screen.height * .5f);
        }
    }

    private void Start()
    {
        Enable = true;
   
        // Foating Data.
        stampInfo     = null;

        bg = Resources.Load("commonpng/window3") as Texture2D;

        // Sticker style used on the card.
        stampStyle.alignment = TextAnchor.MiddleCenter;

    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Only entries with PkgType "1" are kept. The page limit is checked before each add, so with
    /// 20 per page, 45 such stamps give pages of 20, 20 and 5 and pageCounter 3, while exactly 20
    /// give one page.
    /// </summary>
    void CalculatePages()
    {
        int imageCounter = 0;
        pageCounter = 0;

        // The list always starts with one empty container, so imageDistribution[0] exists even
        // without data; pageCounter then stays 0 and OnGUI draws no page.
        imageDistribution.Clear();
        ArrayList container = new ArrayList();
        imageDistribution.Add(container);

        if(stampInfo == null || stampInfo.Length == 0)
        {
            return;
        }

        print("Package Length = " + stampInfo.Length);
        print("Package ID = " + stampInfo[0].PkgID);

        // Determine how many images fall under 1 window page.
        for (int i = 0; i < stampInfo.Length; i++)
        {
            if (stampInfo[i].PkgType.Equals( "1"))
            {
                // Check if we hit the limit for the current window.
                if (imageCounter >= maxImagePerPage)
                {
                    print("image counter =" + imageCounter);
                    imageCounter = 0;

                    // Counts only completed pages here; the final partial page is counted after
                    // the loop.
                    pageCounter++;

                    container = new ArrayList();
                    imageDistribution.Add(container);
                }

                // Accommodate the image.
                imageCounter++;
                // Put the image index reference to the container
                container.Add(stampInfo[i]);
            }
        }

        // The last page counts only if it holds at least one stamp.
        if (imageCounter > 0)
        {
            pageCounter++;
        }
    }

    /// <summary>
    /// Resets state for a fresh display. It must run before an OnGUI pass that should draw, because
    /// OnGUI reads the page lists built here.
    /// </summary>
    public void Show(StampInfo[] stampInfo)
    {
        rowCount = 5;
        columnCount = 4;

        this.stampInfo = stampInfo;

        bolVisible = true;
        bolClosing = false;
        fAlpha = 1f;
        useItem = -1;
        maxImagePerPage = rowCount * columnCount;
        stampPkgWidth = 128;
        stampPkgHeight = 128;

        // swipe control.
        CalculatePages();


        swipeCtrl.partWidth = rcWindow.width;

        print("Page = " + pageCounter);
        // The swipe range runs from 0 to the last page index; with no pages it becomes -1.
        swipeCtrl.maxValue = pageCounter - 1;
    }

    /// <summary>
    /// Hides the window immediately, with no fade, and sets the selection back to -1.
    /// </summary>
    public void Reset()
    {
        bolVisible = false;
        bolClosing = false;
        fAlpha = 1f;
        useItem = -1;
    }

    private void OnGUI()
    {
        if (!bolVisible){ return; }
        {

            GUI.enabled = Enable;
            GUI.matrix = CommonFunc.GetClientMatrix();
            GUI.depth = -6;
            // The fade lasts half a second: alpha is 1 minus twice the elapsed seconds, so it is
            // 0.5 after 0.25 s, and once it drops below zero the window is hidden.
            if (bolClosing)
            {
                TimeSpan span = DateTime.Now - dtmClose;
                fAlpha = 1f - (float)span.TotalSeconds * 2f;
                if (fAlpha < 0f)
                {
                    bolVisible = false;
                    return;
                }
            }

            GUI.color = new Color(1f, 1f, 1f, fAlpha);

            Rect title = LangManager.GetCenter(LangMsg.SelectStamp);
            title.y += 30;

            ////////////////////////////////////////////////////
            // Paging logic
            float         norm = swipeCtrl.smoothValue - Mathf.Round(swipeCtrl.smoothValue);
            // norm is the distance from the nearest whole page, between -0.5 and 0.5. For
            // smoothValue 1.3, page 1 is current, norm is 0.3, and that page shifts left by 0.3 of
            // its width at 0.7 opacity while page 2 shows to its right at 0.3 opacity.
            float         fTop;
            fTop = imgRect.x - (norm * imgRect.width);

            // Draw current page.
            if (Mathf.Round(swipeCtrl.smoothValue) >= 0 &&
                Mathf.Round(swipeCtrl.smoothValue) < pageCounter)
            {
                int index = (int)Mathf.Round(swipeCtrl.smoothValue);
                
                GUI.color = new Color(1, 1,1, 1 - Mathf.Abs(norm));

                GUI.BeginGroup(new Rect(fTop, imgRect.y, imgRect.width, imgRect.height));

                // Stamps fill the page left to right and wrap after columnCount cells, so with 4
                // columns the fifth stamp starts row 1.
                ArrayList stampPanel = (ArrayList)imageDistribution[index];
                int iSmallRow = 0;
                int iSmallCol = 0;
                for (int j = 0; j < stampPanel.Count; j++)
                {
                    StampInfo si = (StampInfo)stampPanel[j];

                    // Looks up the stamp texture by package ID on every frame.
                    Texture2D smallTexture = Resources.Load("stamp/sp" + si.PkgID) as Texture2D;

                    if (GUI.Button(new Rect((iSmallCol * stampPkgWidth), (iSmallRow * stampPkgHeight), stampPkgWidth, stampPkgWidth), (Texture2D)smallTexture, stampStyle))
                    {
                        // Records the tapped package and hides the window at once; useItem stays
                        // -1 until a tap.
                        useItem = si.PkgID;
                        bolVisible = false;
                    }

                    iSmallCol++;
                    if (iSmallCol >= columnCount)
                    {
                        iSmallCol = 0;
                        iSmallRow++;
                    }
                }

                GUI.EndGroup();
            }

            // Draw left page off-screen (if at all) 

            GUI.color = new Color(1, 1, 1, -norm);
            // The left neighbour shows only while norm is negative, meaning the swipe sits below
            // the nearest page, and only if that page exists.
            if (GUI.color.a > 0 &&
                Mathf.Round(swipeCtrl.smoothValue) - 1 >= 0 &&
                Mathf.Round(swipeCtrl.smoothValue) - 1 < pageCounter)
            {
                int index = (int)Mathf.Round(swipeCtrl.smoothValue) - 1;

                // Offset one full width to the left so both pages slide together.
                GUI.BeginGroup(new Rect(fTop - imgRect.width, imgRect.y, imgRect.width, imgRect.height));


                ArrayList stampPanel = (ArrayList)imageDistribution[index];
                int iSmallRow = 0;
                int iSmallCol = 0;
                for (int j = 0; j < stampPanel.Count; j++)
                {
                    StampInfo si = (StampInfo)stampPanel[j];

                    Texture2D smallTexture = Resources.Load("stamp/sp" + si.PkgID) as Texture2D;
                    if (GUI.Button(new Rect((iSmallCol * stampPkgWidth), (iSmallRow * stampPkgHeight), stampPkgWidth, stampPkgWidth), (Texture2D)smallTexture, stampStyle))
                    {
                        useItem = si.PkgID;
                        bolVisible = false;
                    }

                    iSmallCol++;
                    if (iSmallCol >= columnCount)
                    {
                        iSmallCol = 0;
                        iSmallRow++;
                    }
                }

                GUI.EndGroup();
            }

            // Draw right page off-screen (if at all) 

            GUI.color = new Color(1, 1, 1, norm);
            // Mirrors the left neighbour: it shows when norm is positive and a next page exists,
            // one width to the right.
            if (GUI.color.a > 0 &&
                Mathf.Round(swipeCtrl.smoothValue) + 1 < pageCounter &&
                Mathf.Round(swipeCtrl.smoothValue) + 1 >= 0)
            {
                int index = (int)Mathf.Round(swipeCtrl.smoothValue) + 1;

                GUI.BeginGroup(new Rect(fTop + imgRect.width, imgRect.y, imgRect.width, imgRect.height));


                ArrayList stampPanel = (ArrayList)imageDistribution[index];
                int iSmallRow = 0;
                int iSmallCol = 0;
                for (int j = 0; j < stampPanel.Count; j++)
                {
                    StampInfo si = (StampInfo)stampPanel[j];

                    Texture2D smallTexture = Resources.Load("stamp/sp" + si.PkgID) as Texture2D;
                    if (GUI.Button(new Rect((iSmallCol * stampPkgWidth), (iSmallRow * stampPkgHeight), stampPkgWidth, stampPkgWidth), (Texture2D)smallTexture, stampStyle))
                    {
                        useItem = si.PkgID;
                        bolVisible = false;
                    }

                    iSmallCol++;
                    if (iSmallCol >= columnCount)
                    {
                        iSmallCol = 0;
                        iSmallRow++;
                    }
                }
                
                GUI.EndGroup();
            }

            // Restores full opacity so later GUI drawing is not tinted.
            GUI.color = new Color(1, 1, 1, 1);
        }

    }
}
