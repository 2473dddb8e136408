using UnityEngine;

/// <summary>
/// Awake and the rest also run in the editor without play mode.
/// </summary>
[ExecuteInEditMode]
public class SingleModeInfoScroll : MonoBehaviour {
	private const float inertiaDuration = 0.5f;
	public GUISkin optionsSkin;
	
	// Row style
	public GUIStyle rowSelectedStyle;

	float scrollVelocity;
	float timeTouchPhaseEnded;
	float previousDelta;

	public Vector2 scrollPosition;

	public int numRows;

	public Vector2 rowSize; // X & Y row size
	public Vector2 windowMargin; // X & Y window margins
	public Vector2 windowPosition; // X & Y window postion

	public Vector2 listMargin; // X & Y selection list X & Y margins

	public Vector2 scrollVec;

	int selected = -1;

	Rect windowRect;

	// Example history
	string[] newsArray = {"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2",
		"012       1        2"};

	float scale_x;
	float scale_y;

	void Awake()
	{
		// Scales from a 640x960 layout. A 1280x1920 screen gives 2.0 on both axes.
		scale_x = Screen.width/640f;
		scale_y = Screen.height/960f;
	}

	public void set_info()
	{
	}
	
	public void calc()
	{
		// With no single touch, any fling speed left from the last release keeps decaying.
		if (iPhoneInput.touchCount != 1) {
			selected = -1;			
			if (scrollVelocity != 0.0f)
			{							
				// slow down over time
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				// Lerp clamps t to 0..1.
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0.0f, t);
				scrollVec.y = frameVelocity * Time.deltaTime;
				scrollPosition.y += frameVelocity * Time.deltaTime;
				// t is compared with inertiaDuration (0.5), so the speed is cleared when t reaches
				// 0.5, i.e. 0.25 s after release.
				if (t >= inertiaDuration)
				{
					scrollVelocity = 0.0f;
				}
			}
			return;
		}
		iPhoneTouch touch = iPhoneInput.touches[0];
		// Touch y counts up from the bottom. Flipped, only touches at least 750 layout pixels down
		// from the top are handled.
		float ytmp = Screen.height -  touch.position.y;
		if (ytmp < 750.0f * scale_y)
		{
			return;
		}

		if (touch.phase == iPhoneTouchPhase.Began)
		{
			previousDelta = 0.0f;
			scrollVelocity = 0;
		}
		
		else if (touch.phase == iPhoneTouchPhase.Canceled)
		{
			selected = -1;
			previousDelta = 0.0f;
		}
		
		else if (touch.phase == iPhoneTouchPhase.Moved)
		{
			selected = -1;
			previousDelta = touch.deltaPosition.y;
			scrollPosition.y += touch.deltaPosition.y;
			scrollVec.y = touch.deltaPosition.y;
		}

		
		else if (touch.phase == iPhoneTouchPhase.Ended)
		{
			if (selected > -1)
			{
				Debug.Log("Player selected row " + selected);
			}
			else
			{
				if (Mathf.Abs(touch.deltaPosition.y) >= 10.0f)
				{
					// Flings only when the last frame moved at least 10 px. The speed is px/s cut
					// to a whole number: 20 px in 0.016 s gives 1250.
					scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);				
				}
				timeTouchPhaseEnded = Time.time;
			}
		}
	}

	public void guiUpdate() {
		GUI.skin = optionsSkin;
		
		// A 400x160 layout window, less the margin on each side, scaled to the screen.
		windowRect = new Rect ((windowMargin.x + windowPosition.x) * scale_x, (windowMargin.y + windowPosition.y) * scale_y,
		                       (400 - (2 * windowMargin.x)) * scale_x, (160 - (2 * windowMargin.y)) * scale_y);

		GUI.Window (0, windowRect, DoWindow, string.Empty);
	}

	// Draws EGUILayout selection grid
	void DoWindow (int windowID) {
		Rect historyWindowRect = GetHistoryWindowRect();
		Rect historyListRect = GetHistoryListRect();
		
		scrollPosition = GUI.BeginScrollView(historyWindowRect, scrollPosition, historyListRect);

		var rowPosition = new Rect(0, 0, rowSize.x, rowSize.y);

		for (var i=0 ; i<numRows ; i++) {
			// Only rows overlapping the visible band are drawn. numRows must not exceed
			// newsArray's length (30).
			if(rowPosition.yMax >= scrollPosition.y && rowPosition.yMin <= scrollPosition.y + historyWindowRect.height) {
				
				var newsItem = newsArray[i];
				
				GUI.Label(rowPosition, newsItem);
			}
            rowPosition.y += rowSize.y;
		}

		GUI.EndScrollView();
	}

	// Converts the position that the player touched on the screen to
	// an index into the row array
	int TouchToRowIndex(Vector2 touchPos) {
		// Reverse and take absolute value
		float yVal = Screen.height - touchPos.y;

		// Add the amount the scroll rectangle has been scrolled
		yVal += scrollPosition.y;

		// Remove the window's margin and the selection grids margin
		yVal -= windowMargin.y;
		yVal -= listMargin.y;
		
		// Find number of rows and make sure not to return more rows than there are
		int rowVal = (int)(yVal / rowSize.y);
		rowVal = Mathf.Min(rowVal, numRows);
		
		return rowVal;
	}

	// Use this to set up the scroll view so that initially the most recent entry from
	// the history is at the bottom of the rectangle where you can see as much of the
	// history as possible
	public void SetScrollPositionToNewestHistory() {
		previousDelta = 0.0f;		selected = -1;
		scrollVelocity = 0;
		// Puts the last row at the bottom of the view. The value is negative when the rows are
		// shorter than the view.
		scrollPosition.y = GetHistoryListRect().height - GetHistoryWindowRect().height;

		scrollVec.y = GetHistoryListRect().height - GetHistoryWindowRect().height;
		
	}
	
	// Returns the GUI rectangle in which we will render the scroll view
	Rect GetHistoryWindowRect(){	
		// Built from windowRect, which stays zero-sized until guiUpdate has run once.
		Vector2 size = new Vector2(windowRect.width - (2*listMargin.x), windowRect.height - (2*listMargin.y));
		
		return new Rect(listMargin.x, listMargin.y, size.x, size.y);
	}

	// Returns the rectangle that defines the history list in the scroll view
	Rect GetHistoryListRect(){
		return new Rect(0, 0, rowSize.x, numRows * rowSize.y);
	}
}
