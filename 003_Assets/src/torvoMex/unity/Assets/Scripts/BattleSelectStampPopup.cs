/*
 * Shows a paged, swipeable stamp picker and stores the tapped stamp's ID in useItem. Awake sizes
 * the page area and configures the SwipeControl. Show takes the stamp packages and filters them by
 * what the player owns. CalculatePages then splits them into pages of two kinds: StampType "1"
 * stamps in rows of three at reduced scale, and all other stamps stacked one per row at full size.
 * OnGUI draws kind tabs when both kinds have pages, plus arrow buttons that step the swipe control
 * and up to two neighbouring pages placed from its smooth value. Tapping a stamp or Close hides
 * the popup at once.
 */
using UnityEngine;
using System.Collections;
using Numer0n.Core;
using Numer0n.Core.App;

public class BattleSelectStampPopup : MonoBehaviour {

    private Rect rcWindow;
    private bool bolClosing = false;
    private System.DateTime dtmClose;
    private bool bolVisible = false;
    private float fAlpha = 0;

    /// <summary>
    /// Packages last passed to Show; null until then, which leaves both page lists empty.
    /// </summary>
    private StampInfo[] stampInfo;

	/// <summary>
	/// Stays -1 while nothing is chosen; holds the tapped stamp's StampID after a selection.
	/// </summary>
	public int useItem;

    /// <summary>
    /// Page counts per stamp kind. Show sets them to the number of non-empty pages, and they bound
    /// the page indexes that OnGUI draws.
    /// </summary>
    private int type1PageCounter = 0;
    private int type2PageCounter = 0;
    /// <summary>
    /// Each is a list of pages, each page an ArrayList of StampItem, indexed by the page number
    /// taken from the swipe control.
    /// </summary>
    ArrayList type1ImageDistribution;
    ArrayList type2ImageDistribution;
    int closeButtonHeight;

    /// <summary>
    /// True shows the second kind of stamp (StampType other than "1"), false the first.
    /// </summary>
    private bool isShowingText = false;
    private GUIStyle stampStyle = new GUIStyle();

    public Texture2D bg;
    /// <summary>
    /// Screen rectangle of one page; OnGUI slides pages horizontally from its x.
    /// </summary>
    public Rect imgRect;
    public SwipeControl swipeCtrl;
    StampCacheManager stampCacheManager;

    public GUIStyle navigationStyle;

    /// <summary>
    /// Scale for first-kind stamps, used both when paging and when drawing; Show sets it to 0.7
    /// before paging.
    /// </summary>
    float imageDisplayPercent;

    public bool IsShow
    {
        get { return bolVisible && !bolClosing; }
    }
    public bool Enable { get; set; }

    void Awake(){
        navigationStyle = FontStyleManager.Create("SurfaceFont", Color.white,TextAnchor.MiddleCenter,TextClipping.Overflow,50);
        stampCacheManager = this.GetComponent("StampCacheManager") as StampCacheManager;
        if (!swipeCtrl)
        {
            swipeCtrl = this.gameObject.GetComponent<SwipeControl>();
        }
        isShowingText = false;
        int vf = 50;
        // This rcWindow sizes the pages in Show; OnGUI uses its own local rectangle for the title
        // and the Close button.
        rcWindow = LangManager.GetCenter(LangMsg.StampSelectAtTra);
        rcWindow.y += vf;
        closeButtonHeight = LangManager.GetNormalTexture(LangMsg.Close).height;
        // imgRect has the window's size, centred on the client area and moved down by the same 50
        // px.
        imgRect = new Rect(
            (CommonFunc.ClientWidth - rcWindow.width)/2f,
            (CommonFunc.ClientHeight - rcWindow.height)/2f + vf,
            rcWindow.width,
            rcWindow.height);

        // Show later replaces partWidth and maxValue once the page counts are known.
        swipeCtrl.partWidth = imgRect.width;
        swipeCtrl.maxValue = 1;
        swipeCtrl.allowInput = false;

        swipeCtrl.SetMouseRect(new Rect(-CommonFunc.ClientWidth * 0.5f,imgRect.y,CommonFunc.ClientWidth,imgRect.height));
        swipeCtrl.CalculateEdgeRectsFromMouseRect(imgRect);
        swipeCtrl.Setup();
    }

    // Use this for initialization
    void Start () {
        Enable = true;
        stampInfo = null;
        bg = null;
        stampStyle.alignment = TextAnchor.MiddleCenter;
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Fills the two page lists from stampInfo. First-kind stamps go three to a row, and only a
    /// row's first stamp adds its scaled height to the page; other stamps each add their full
    /// height. When the running height passes maxHeight, a new page begins with that stamp. Example
    /// with maxHeight 400 and first-kind stamps 200 high: rows add 140, 280 and then 420, so the
    /// third row opens page two, and each page holds two rows, or six stamps.
    /// </summary>
    void CalculatePages(int maxWidth, int maxHeight)
    {
        int currentPageHeight = 0;
        int currentPageHeight2 = 0;
        int imgInRow = 0;

        // Both lists always start with one empty page, so Show can drop a trailing empty page by
        // its count; with no packages each kind ends with zero pages.
        type1PageCounter = 0;
        type2PageCounter = 0;
        type1ImageDistribution = new ArrayList();
        type2ImageDistribution = new ArrayList();


        ArrayList localList = new ArrayList();
        ArrayList localList2 = new ArrayList();


        type1ImageDistribution.Add(localList);
        type2ImageDistribution.Add(localList2);

        INumer0nApp app = Numer0nSystem.Numer0nApp;

        if (stampInfo == null)
        {
            return;
        }
        
        print("Package Length = " + stampInfo.Length);
        for (int i1 = 0; i1 < stampInfo.Length; i1++)
        {
            // Packages of PkgType "1" are listed only if the player owns that package ID.
            if (stampInfo[i1].PkgType.Equals("1") && !app.PlayerInfo.StampPkgIDList.Contains(stampInfo[i1].PkgID))
            {
                continue;
            }
            StampItem[] stamps = stampInfo[i1].Stamp;
            if (stamps == null)
            {
                continue;
            }

            print("Stamp Count = " + stamps.Length);
            for (int i = 0; i < stamps.Length; i++)
            {
                // In PkgType "3" packages, only the stamp IDs the player holds are listed.
                if (stampInfo[i1].PkgType.Equals("3") && !app.PlayerInfo.SpecialStampIDList.Contains(stamps[i].StampID))
                {
                    continue;
                }
                if (stamps[i].StampType.Equals("1"))
                {
                    // imgInRow is not reset at a page break, so rows of three carry on across
                    // pages.
                    if (imgInRow % 3 == 0)
                    {
                        currentPageHeight += (int)(stamps[i].StampHeight*imageDisplayPercent);
                    }

                    // The break moves the overflowing stamp to the new page and restarts the
                    // height with its row.
                    if (currentPageHeight > maxHeight)
                    {
                        type1PageCounter++;
                        currentPageHeight = (int)(stamps[i].StampHeight*imageDisplayPercent);
                        localList = new ArrayList();
                        type1ImageDistribution.Add(localList);
                    }

                    localList.Add(stamps[i]);
                    imgInRow++;
                }
                else
                {
                    // Second-kind stamps are not scaled. With maxHeight 400 and stamps 150 high,
                    // the heights run 150, 300, 450, so two fit on a page.
                    currentPageHeight2 = currentPageHeight2 + stamps[i].StampHeight;
                    if (currentPageHeight2 > maxHeight)
                    {
                        currentPageHeight2 = stamps[i].StampHeight;
                        type2PageCounter++;
                        localList2 = new ArrayList();
                        type2ImageDistribution.Add(localList2);
                    }
                    localList2.Add(stamps[i]);
                }
            }
        }
    }

    /// <summary>
    /// 画像を読込みます。
    /// </summary>
    /// <param name="stampInfo">読込む画像の情報</param>
    public void Show(StampInfo[] stampInfo)
    {
        type1ImageDistribution = new ArrayList();
        type2ImageDistribution = new ArrayList();
        imageDisplayPercent = 0.7f;
        this.stampInfo = stampInfo;

        bolVisible = true;
        bolClosing = false;
        fAlpha = 1;
        useItem = -1;

        // The page height limit is the window height minus 100 px.
        CalculatePages(((int)rcWindow.width), (int)rcWindow.height-100);

        swipeCtrl.partWidth = rcWindow.width/2f;
        // Each count becomes its list size minus a trailing empty page, so a single empty list
        // gives 0.
        type1PageCounter = type1ImageDistribution.Count;
        type2PageCounter = type2ImageDistribution.Count;
        if (type1ImageDistribution.Count > 0)
        {
            ArrayList cmp = (ArrayList)(type1ImageDistribution[type1ImageDistribution.Count - 1]);
            if (cmp.Count < 1) type1PageCounter--;
        }
        if (type2ImageDistribution.Count > 0)
        {
            ArrayList cmp = (ArrayList)(type2ImageDistribution[type2ImageDistribution.Count - 1]);
            if (cmp.Count < 1) type2PageCounter--;
        }
        print("Type1Page = " + type1PageCounter);
        print("Type2Page = " + type2PageCounter);

        // Keeps the current tab unless one kind has no pages: having only second-kind pages
        // switches to them, and having no second-kind pages forces the first kind.
        if(type1PageCounter < 1 && type2PageCounter > 0){
            isShowingText = true;
        }
        else if(type2PageCounter < 1){
            isShowingText = false;
        }

        // maxValue is the last page index of the shown kind, or -1 when it has no pages.
        if (isShowingText)
        {
            swipeCtrl.maxValue = type2PageCounter-1;
        }
        else
        {
            swipeCtrl.maxValue = type1PageCounter-1;
        }
    }

    public void Reset()
    {
        bolVisible = false;
        bolClosing = false;
        fAlpha = 1;
        useItem = -1;
    }


    void OnGUI()
    {
        if (!bolVisible)
        {
            return;
        }

        GUI.enabled = Enable;

        GUI.matrix = CommonFunc.GetClientMatrix();
        GUI.depth = -6;

        if (bolClosing)
        {
            System.TimeSpan ttm = System.DateTime.Now - dtmClose;
            // Alpha is 1 - 2 × seconds since closing, so it reaches 0 after half a second.
            fAlpha = 1.0f - (float)ttm.TotalSeconds * 2;

            if (fAlpha < 0)
            {
                bolVisible = false;
                return;
            }
        }

        GUI.color = new Color(1, 1, 1, fAlpha);

        // A local rectangle built from the title, separate from the rcWindow field used for
        // paging; the Close button is also placed from it.
        Rect rcWindow = LangManager.GetCenter(LangMsg.StampSelect);
        rcWindow.y += 30;

        LangManager.DrawLabel(LangMsg.StampSelect, (int)rcWindow.x, (int)rcWindow.y);

        // Tabs appear only when both kinds have pages; tab one sits 145 px left of centre and tab
        // two starts at the centre.
        if (type1PageCounter > 0 && type2PageCounter>0)
        {
            int bw = 145;
            int tabHeight = 60;
            int shf = CommonFunc.ClientWidth / 2 - bw;
            //tab 1
            if (isShowingText)
            {
                // Switching kinds sets maxValue to the new last page and pulls currentValue back
                // if it lies past it, so the page index stays valid.
                if (LangManager.DrawButton(LangMsg.StampTabOne, shf, (int)imgRect.y - tabHeight))
                {
                    isShowingText = false;
                    if (type1PageCounter > 0)
                    {
                        swipeCtrl.maxValue = type1PageCounter - 1;
                        if (swipeCtrl.currentValue > swipeCtrl.maxValue)
                        {
                            swipeCtrl.currentValue = swipeCtrl.maxValue;
                        }
                    }
                }
                // The active tab is drawn with its pressed texture, and clicks on it are ignored.
                LangManager.DrawButton(LangMsg.StampTabTwoPressed, CommonFunc.ClientWidth / 2, (int)imgRect.y - tabHeight);
            }
            else
            {
                if (LangManager.DrawButton(LangMsg.StampTabTwo, CommonFunc.ClientWidth / 2, (int)imgRect.y - tabHeight))
                {
                    isShowingText = true;
                    if (type2PageCounter > 0)
                    {
                        swipeCtrl.maxValue = type2PageCounter - 1;
                        if (swipeCtrl.currentValue > swipeCtrl.maxValue)
                        {
                            swipeCtrl.currentValue = swipeCtrl.maxValue;
                        }
                    }
                }
                LangManager.DrawButton(LangMsg.StampTabOnePressed, shf, (int)imgRect.y - tabHeight);
            }
        }


        //Swipe Navigation
        if (swipeCtrl.currentValue == 0)
        {
            GUI.Button(new Rect(0, CommonFunc.ClientHeight / 2, 96, 96), Resources.Load("stamp/swipe_nav_fix") as Texture2D, GUIStyle.none);
            GUI.enabled = false;
        }
        if (LangManager.DrawButton(LangMsg.NavigationLeft, 0, CommonFunc.ClientHeight / 2))
        {
            // Arrows change only currentValue; the pages below are placed from smoothValue.
            swipeCtrl.currentValue--;
        }
        GUI.enabled = true;
        if (swipeCtrl.currentValue == swipeCtrl.maxValue)
        {
            GUI.Button(new Rect(CommonFunc.ClientWidth - 96, CommonFunc.ClientHeight / 2, 96, 96), Resources.Load("stamp/swipe_nav_fix") as Texture2D, GUIStyle.none);
            GUI.enabled = false;
        }
        if (LangManager.DrawButton(LangMsg.NavigationRight, CommonFunc.ClientWidth - 96, CommonFunc.ClientHeight / 2))
        {
            swipeCtrl.currentValue++;
        }
        GUI.enabled = true;

        if (isShowingText)
        {
            // diff is how far the swipe sits from its nearest page, in -0.5..0.5. The nearest page
            // is shifted left by diff × width with alpha 1 - |diff|. The previous page sits one
            // width to its left with alpha -diff, and the next one sits one width to its right
            // with alpha diff, so only the neighbour in the direction of travel is drawn. Example:
            // smoothValue 2.3 puts page 2 at x - 0.3 × width with alpha 0.7 and page 3 at x + 0.7
            // × width with alpha 0.3.
            float diff = (swipeCtrl.smoothValue - Mathf.Round(swipeCtrl.smoothValue));
            float mainPos = imgRect.x - (diff * imgRect.width);

            // The range checks keep every drawn page index between 0 and the page count minus one.
            if (Mathf.Round(swipeCtrl.smoothValue) >= 0 && Mathf.Round(swipeCtrl.smoothValue) < type2PageCounter)
            {
                int mainImg = (int)Mathf.Round(swipeCtrl.smoothValue);
                GUI.color = new Color(1, 1, 1, 1.0f - Mathf.Abs(diff));
                DrawType2Image(mainImg, new Rect(mainPos, imgRect.y, imgRect.width, imgRect.height), mainPos);
            }

            GUI.color = new Color(1, 1, 1, -diff);
            if (GUI.color.a > 0 && Mathf.Round(swipeCtrl.smoothValue) - 1 >= 0 && Mathf.Round(swipeCtrl.smoothValue) - 1 < type2PageCounter)
            {
                int previousImg = (int)Mathf.Round(swipeCtrl.smoothValue) - 1;
                DrawType2Image(previousImg, new Rect(mainPos - imgRect.width, imgRect.y, imgRect.width, imgRect.height), mainPos);
            }

            GUI.color = new Color(1, 1, 1, diff);
            if (GUI.color.a > 0 && Mathf.Round(swipeCtrl.smoothValue) + 1 < type2PageCounter && Mathf.Round(swipeCtrl.smoothValue) + 1 >= 0)
            {
                int nextImg = (int)Mathf.Round(swipeCtrl.smoothValue) + 1;
                DrawType2Image(nextImg, new Rect(mainPos + imgRect.width, imgRect.y, imgRect.width, imgRect.height), mainPos);
            }
        }
        else
        {
            // The same carousel as above, for first-kind stamps.
            float diff = (swipeCtrl.smoothValue - Mathf.Round(swipeCtrl.smoothValue));
            float mainPos = imgRect.x - (diff * imgRect.width);

            if (Mathf.Round(swipeCtrl.smoothValue) >= 0 && Mathf.Round(swipeCtrl.smoothValue) < type1PageCounter)
            {
                int mainImg = (int)Mathf.Round(swipeCtrl.smoothValue);
                GUI.color = new Color(1, 1, 1, 1.0f - Mathf.Abs(diff));
                DrawType1Image(mainImg, new Rect(mainPos, imgRect.y, imgRect.width, imgRect.height), mainPos);
            }

            GUI.color = new Color(1, 1, 1, -diff);
            if (GUI.color.a > 0 && Mathf.Round(swipeCtrl.smoothValue) - 1 >= 0 && Mathf.Round(swipeCtrl.smoothValue) - 1 < type1PageCounter)
            {
                int previousImg = (int)Mathf.Round(swipeCtrl.smoothValue) - 1;
                DrawType1Image(previousImg, new Rect(mainPos - imgRect.width, imgRect.y, imgRect.width, imgRect.height), mainPos);
            }

            GUI.color = new Color(1, 1, 1, diff);
            if (GUI.color.a > 0 && Mathf.Round(swipeCtrl.smoothValue) + 1 < type1PageCounter && Mathf.Round(swipeCtrl.smoothValue) + 1 >= 0)
            {
                int nextImg = (int)Mathf.Round(swipeCtrl.smoothValue) + 1;
                DrawType1Image(nextImg, new Rect(mainPos + imgRect.width, imgRect.y, imgRect.width, imgRect.height), mainPos);
            }
        }

        // Restores full opacity so the Close button is not faded along with the pages.
        GUI.color = new Color(1, 1, 1, 1);
        int n = (CommonFunc.ClientWidth - LangManager.GetNormalTexture(LangMsg.Close).width) / 2;

        if (LangManager.DrawButton(LangMsg.Close, n, (int)(rcWindow.y + rcWindow.height) - closeButtonHeight * 2))
        {
            // Clearing bolVisible here hides the popup from the next frame without a fade; useItem
            // stays -1.
            bolClosing = true;
            bolVisible = false;
            dtmClose = System.DateTime.Now;
            useItem = -1;
        }
    }

    /// <summary>
    /// Draws one second-kind page inside a group at groupRect, so stamp positions are relative to
    /// the page; each stamp is centred horizontally and stacked below the previous one at full
    /// size.
    /// </summary>
    void DrawType2Image(int pageNo, Rect groupRect, float mainPos)
    {
        GUI.BeginGroup(groupRect);
        int n = 0;
        ArrayList localList = (ArrayList)type2ImageDistribution[pageNo];

        for (int j = 0; j < localList.Count; j++)
        {

            float x = ((StampItem)localList[j]).StampWidth;
            float y = ((StampItem)localList[j]).StampHeight;

            // The cache validates the stamp's texture on every draw. While TxtrLnk.Txtr is null
            // the stamp is skipped, but its height is still reserved below.
            stampCacheManager.validateTexture(((StampItem)localList[j]));

            // The button is drawn before mainPos is checked, so stamps stay visible during a
            // slide. A press selects only while mainPos is between 14 and 18, and neighbour pages
            // receive the same mainPos as the nearest page.
            if (((StampItem)localList[j]).TxtrLnk.Txtr != null &&
                GUI.Button(new Rect((imgRect.width - x) / 2, n, x, y),
                ((StampItem)localList[j]).TxtrLnk.Txtr, stampStyle)
                && mainPos > 14f && mainPos < 18f)
            {
                // A selection hides the popup at once and leaves the StampID in useItem.
                useItem = ((StampItem)localList[j]).StampID;
                bolVisible = false;
            }
            n = n + (int)y;

        }


        GUI.EndGroup();
    }

    /// <summary>
    /// Draws one first-kind page as rows of three scaled stamps centred on the page; a stamp's y is
    /// its row index times its own scaled height, so rows line up only when heights match.
    /// </summary>
    void DrawType1Image(int pageNo, Rect groupRect, float mainPos)
    {

        GUI.BeginGroup(groupRect);
        ArrayList localList = (ArrayList)type1ImageDistribution[pageNo];
        int n = 0;
        int col = 0;

        for (int j = 0; j < localList.Count; j++)
        {
            float x = ((StampItem)localList[j]).StampWidth * imageDisplayPercent;
            float y = ((StampItem)localList[j]).StampHeight * imageDisplayPercent;
            float pX = 0;

            // Columns start at centre minus 1.5 widths, minus 0.5 and plus 0.5. With 70 px wide
            // stamps that is -105, -35 and +35, a 210 px block centred on the page.
            if (col == 0)
            {
                pX = pX - x * 1.5f;
            }
            else if (col == 1)
            {
                pX = pX - x * 0.5f;
            }
            else if (col == 2)
            {
                pX = x * 0.5f;
            }
            stampCacheManager.validateTexture(((StampItem)localList[j]));

            if (((StampItem)localList[j]).TxtrLnk.Txtr != null &&
                GUI.Button(new Rect(imgRect.width/2 + pX, n * y, x, y),
                ((StampItem)localList[j]).TxtrLnk.Txtr, stampStyle)
                && mainPos > 14f && mainPos < 18f)
            {
                useItem = ((StampItem)localList[j]).StampID;
                bolVisible = false;
            }
            col++;
            // Every third stamp wraps to the next row.
            if (col % 3 == 0)
            {
                col = 0;
                n++;
            }
        }

        GUI.EndGroup();
    }
}
