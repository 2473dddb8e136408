/*
 * Shows a sliding ranking window that lists either the chip ranking or the gold room win ranking.
 * Start hooks the app's result callbacks and either takes the cached arrays or requests them; the
 * callbacks store the arrays when a request succeeds. Show resets the window, and OnGUI slides it
 * in from the right, converts the selected array to display strings and draws up to intViewCnt
 * rows inside a scroll view. Update turns a touch drag inside that view into a velocity that OnGUI
 * adds to the scroll position and damps on each call. The close button starts a fade that finally
 * clears IsEnable.
 */
using UnityEngine;
using Numer0n.Core;
using Numer0n;
using Numer0n.Core.App;

/// <summary>
/// ランキング画面
/// </summary>
public class RankingScript : MonoBehaviour {

	/// <summary>
	/// Style names handed to ResourceLoader in Start.
	/// </summary>
	StyleName[] snUseStyle = new StyleName[]{
		StyleName.TallWindow,
		StyleName.Ranking_More,
		StyleName.Ranking_Rank,
		StyleName.Ranking_User,
		StyleName.CloseButton,
	};

	private RankingInfo[] chipRanking = null;
	private GoldRoomRankingInfo[] goldRanking = null;

	private enum RankingType
	{
		ChipRanking,
		WinRanking,
	}

	/// <summary>
	/// The selected list; only the tab buttons in OnGUI change it, and each switch resets
	/// intViewCnt to 10.
	/// </summary>
	private RankingType rankingType = RankingType.ChipRanking;
	private Vector2 scrollPosition;
	private Rect scrollRect;
	/// <summary>
	/// Scroll velocity: Update sets y from a touch drag, and OnGUI adds it to scrollPosition and
	/// multiplies it by 0.8 on each call.
	/// </summary>
	private Vector2 vecPosition = new Vector2(0,0);
	/// <summary>
	/// Current x of the window; it starts at the client's right edge and is eased toward the
	/// centered position.
	/// </summary>
	private int windowLeft;

	/// <summary>
	/// Number of rows drawn; the More button raises it by 10.
	/// </summary>
	private int intViewCnt = 10;

	private float fAlpha = 0f;
	private bool bolClosing = false;

	public bool IsEnable{get;private set;}

	void Awake() {
	}

	public void Show() {
		IsEnable = true;
		intViewCnt = 10;
		fAlpha = 1.0f;
		// Places the window just past the right edge so OnGUI slides it in.
		windowLeft = CommonFunc.ClientWidth;
	}

	public void Close() {
		// Hides the window at once, without the fade the close button uses.
		IsEnable = false;		
	}

	// Use this for initialization
	void Start() {
		INumer0nApp app = Numer0nSystem.Numer0nApp;

		app.GetRankingInfoResult = this.GetRankingInfoResult;
		app.GetGoldRoomRankingInfoResult = this.GetGoldRoomRankingInfoResult;

		// A cached array is used directly; a null one triggers a request whose result comes back
		// through the callbacks set above.
		if (app.RankingInfo == null) {
			app.GetRankingInfo();
		}
		else
		{
			chipRanking = app.RankingInfo;
		}

		if (app.GoldRoomRankingInfo == null) {
			app.GetGoldRoomRankingInfo();
		}
		else
		{
			goldRanking = app.GoldRoomRankingInfo;
		}

		ResourceLoader rl = new ResourceLoader();
		rl.AddRange(snUseStyle);
	}

	void Update(){
		if(IsEnable == false){
			return;
		}
		
		// scrollRect is set by OnGUI, so drags are tracked only after the first draw.
		Rect scr = CommonFunc.ClientRectToScreenRect(scrollRect);
		
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).position.x >= scr.x){
				if(Input.GetTouch(0).position.x <= scr.xMax){
					// Touch y counts up from the bottom of the screen while GUI rects count down
					// from the top, hence the flip against Screen.height.
					if(Input.GetTouch(0).position.y <= Screen.height - scr.y){
						if(Input.GetTouch(0).position.y >= Screen.height - scr.yMax){
							if(Input.GetTouch(0).phase == TouchPhase.Moved){
								vecPosition.y = Input.GetTouch(0).deltaPosition.y;
								// The pixel delta is divided by the y of GetClientAreaRange before
								// OnGUI applies it.
								vecPosition.y = vecPosition.y / CommonFunc.GetClientAreaRange().y;
							}
						}
					}
				}
			}
		}
	}

	//－－－－－－－－－－－－－－－－－－－－－－－－－
	// private
	//－－－－－－－－－－－－－－－－－－－－－－－－－
	private void GetRankingInfoResult(bool bolResult, string strErrorCode) {
		// On failure the stored array is left as it was, so the list keeps its old rows or stays
		// empty.
		if (bolResult) {
			var app = Numer0nSystem.Numer0nApp;
			this.chipRanking = app.RankingInfo;
		}
		else {
		}
	}

	private void GetGoldRoomRankingInfoResult(bool bolResult, string strErrorCode) {
		if (bolResult) {
			var app = Numer0nSystem.Numer0nApp;
			this.goldRanking = app.GoldRoomRankingInfo;
		}
		else {
		}
	}

	public void OnGUI() {
		if (IsEnable == false) {
			return;
		}

		if(bolClosing){
			// The fade steps once per OnGUI call, and Unity can make several calls a frame; from
			// 1, it takes about 25 calls to drop below 0.
			fAlpha -= 0.04f;
			if(fAlpha < 0){
				bolClosing = false;
				IsEnable = false;
				return;
			}
		}

		GUI.skin.horizontalScrollbar = null;
		GUI.skin.horizontalScrollbarThumb = null;
		GUI.skin.verticalScrollbar = null;
		GUI.skin.verticalScrollbarThumb = null;

		GUI.color = new Color(1.0f,1.0f,1.0f,fAlpha);

		//メインウィンドウの大きさ、場所をデフォルトで表示
		GUI.matrix = CommonFunc.GetClientMatrix();
		Rect lmTallWindow = LangManager.GetCenter(LangMsg.TallWindow);

		//座標の移動
		//イージング
		if(windowLeft > lmTallWindow.x + 100){
			windowLeft -= 60;
		}else{
			windowLeft -= 2;
		}
		if(windowLeft < lmTallWindow.x){
			windowLeft = (int)lmTallWindow.x;
		}
		lmTallWindow.x = windowLeft;

		LangManager.DrawLabel(LangMsg.TallWindow, (int)lmTallWindow.x, (int)lmTallWindow.y);


		LangManager.DrawLabel(LangMsg.Ranking_Rank,(int)lmTallWindow.x + 10,(int)lmTallWindow.y + 50);
		LangManager.DrawLabel(LangMsg.Ranking_User,(int)lmTallWindow.x + 145,(int)lmTallWindow.y + 50);

		switch(this.rankingType){
			case RankingType.ChipRanking:
				LangManager.DrawLabel(LangMsg.Ranking_Chip,(int)lmTallWindow.x + 50 + 360,(int)lmTallWindow.y + 50);
				break;
			case RankingType.WinRanking:
				LangManager.DrawLabel(LangMsg.Ranking_Win,(int)lmTallWindow.x + 50 + 360,(int)lmTallWindow.y + 50);
				break;
		}
 
		scrollPosition += vecPosition;
		vecPosition.Scale(new Vector2(0.8f,0.8f));

		// Fixed 520x540 viewport; Update hit-tests touches against this rect.
		this.scrollRect = new Rect(lmTallWindow.x + 50, lmTallWindow.y + 100, 520, 540);
		DispRankingInfo[] infos = null;
		switch(this.rankingType){
			case RankingType.ChipRanking:

			// Display strings are rebuilt from the stored array on every call.
			infos = this.chipRanking == null ? null : DispRankingInfo.ToDispRankingInfo(this.chipRanking);
			break;
			case RankingType.WinRanking:

			infos  = this.goldRanking == null ? null : DispRankingInfo.ToDispRankingInfo(this.goldRanking);
			break;
		}

		// Content height is 86 plus 43 per allowed row, so 10 rows give 516. That is under the 540
		// viewport, so scrolling starts only once More has raised the count.
		scrollPosition = GUI.BeginScrollView(this.scrollRect, scrollPosition,
		                                     new Rect(0, 0, 593, 86 + intViewCnt * 43));

		if(infos != null){
			int intY = 20;

			for (int i = 0; i < infos.Length; i++) {

				//10件単位で処理
				if(i < intViewCnt){
					// The rank is right-aligned ending at x 70, the name starts at 115, and the
					// value is right-aligned at 490; the 1-unit-wide rects depend on overflow
					// clipping.
					LangManager.DrawText(infos[i].Rank,NmLang.en,26,new Rect(70, intY,1,1),TextAnchor.MiddleRight,TextClipping.Overflow);
					LangManager.DrawText(infos[i].Name,NmLang.en,26,new Rect(115, intY,1,1),TextAnchor.MiddleLeft,TextClipping.Overflow);
					LangManager.DrawText(infos[i].Value,NmLang.en,26,new Rect(490, intY,1,1),TextAnchor.MiddleRight,TextClipping.Overflow);
					
					intY = intY + 43;
				}
				
			}
		}

		GUI.EndScrollView();

		// The More button shows only while rows remain; with 25 rows the count goes 10, 20, 25,
		// and then the button disappears.
		if(infos != null && intViewCnt < infos.Length){
			Rect rectMore = MngStyle.GetCenter(lmTallWindow,StyleName.Ranking_More);
			if(LangManager.DrawButton(LangMsg.Ranking_More,(int)rectMore.x,(int)lmTallWindow.y + 650)){
				intViewCnt += 10;
				if(intViewCnt > infos.Length){
					intViewCnt = infos.Length;
				}
			}


		}

		// The tab buttons appear only when the gold ranking has entries. DrawButton runs before
		// the type check, so the button for the current list is still drawn.
		if(this.goldRanking != null && this.goldRanking.Length > 0){
			if(LangManager.DrawButton(LangMsg.Ranking_Get_Chip,(int)lmTallWindow.x + 5,(int)lmTallWindow.y + 710) && this.rankingType != RankingType.ChipRanking){
				this.rankingType = RankingType.ChipRanking;
				intViewCnt = 10;
			}
			if(LangManager.DrawButton(LangMsg.Ranking_Gold_Room,(int)lmTallWindow.x + 310,(int)lmTallWindow.y + 710) && this.rankingType != RankingType.WinRanking){
				this.rankingType = RankingType.WinRanking;
				intViewCnt = 10;
			}
		}
			
		Rect rectClose = LangManager.GetCenter(lmTallWindow,LangMsg.CloseButton);
		// Starts the fade rather than hiding at once.
		if(LangManager.DrawButton(LangMsg.CloseButton,(int)rectClose.x,(int)lmTallWindow.y + 770)){
			bolClosing = true;
		}
	}

	/// <summary>
	/// ランキング情報
	/// </summary>
	private class DispRankingInfo
	{
		public DispRankingInfo(string strRank, string strName, string strValue) {
			this.Rank = strRank;
			this.Name = strName;
			this.Value = strValue;
		}

		/// <summary>ランク</summary>
		public string Rank { get; internal set; }

		/// <summary>ユーザ名</summary>
		public string Name { get; internal set; }

		/// <summary>強さ</summary>
		public string Value { get; internal set; }

		/// <summary>
		/// The caller passes a non-null array; values become strings, using Chip here and WinCount
		/// in the gold room overload.
		/// </summary>
		public static DispRankingInfo[] ToDispRankingInfo(RankingInfo[] infos) {

			var dispInfos = new DispRankingInfo[infos.Length];

			for (int i = 0; i < dispInfos.Length; i++) {
				dispInfos[i] = new DispRankingInfo(
					infos[i].Rank.ToString(), infos[i].Name, infos[i].Chip.ToString());
			}

			return dispInfos;
		}

		public static DispRankingInfo[] ToDispRankingInfo(GoldRoomRankingInfo[] infos) {

			var dispInfos = new DispRankingInfo[infos.Length];

			for (int i = 0; i < dispInfos.Length; i++) {
				dispInfos[i] = new DispRankingInfo(
					infos[i].Rank.ToString(), infos[i].Name, infos[i].WinCount.ToString());
			}

			return dispInfos;
		}
	}
}
