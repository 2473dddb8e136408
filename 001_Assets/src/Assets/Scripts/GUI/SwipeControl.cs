/*
 * Turns horizontal mouse drags and touches that start inside mouseRect into a paged carousel
 * position. smoothValue is the continuous position in page units and currentValue the integer page
 * from 0 to maxValue. A drag moves smoothValue directly; on release the code projects it forward
 * by the recent movement and snaps currentValue to the rounded result. While nothing is held,
 * Update eases smoothValue toward currentValue with SmoothDamp, and in the non-stamp mode it also
 * advances a page every 10 seconds. Setup derives partFactor from partWidth, and Start calls it
 * after 0.2 seconds unless skipAutoSetup is set.
 */
using UnityEngine;
using System.Collections;

public class SwipeControl: MonoBehaviour
{
	public bool controlEnabled = true;
	
	/// <summary>
	/// Width of one page in input units. Its reciprocal converts drag distance into pages, so it
	/// must be non-zero when Setup runs.
	/// </summary>
	public float partWidth;
	public int startValue;
	public int currentValue;
	public int maxValue;
	public bool skipAutoSetup = false;
	/// <summary>
	/// Hit area where a press or touch must begin to start a drag, in the space reached by undoing
	/// matrix.
	/// </summary>
	public Rect mouseRect;
	public bool allowInput = true;
	public bool clickEdgeToSwitch = false;
	public Rect leftEdgeRectForClickSwitch;
	public Rect rightEdgeRectForClickSwitch;
	private bool touched;
	
	// new Unity5 annotations
	public Matrix4x4 matrix = Matrix4x4.identity;
	
	/// <summary>
	/// Per-finger flag set to 1 when that finger's touch began inside mouseRect. It is indexed by
	/// fingerId, so only fingerIds 0 to 4 fit.
	/// </summary>
	private int[] fingerStartArea = new int[5];
	private int mouseStartArea;
	/// <summary>
	/// Minimum distance, in pages, between the projected release position and currentValue for a
	/// release to change page.
	/// </summary>
	private float smoothDragOffset = 0.2f;
	public  float smoothValue;
	private float smoothStartPos;
	private float lastSmoothValue;
	/// <summary>
	/// Holds the values the release step averages; smoothValue minus that average acts as the fling
	/// velocity.
	/// </summary>
	private float[] prevSmoothValue = new float[5];
	private float partFactor = 1.0f;
	public  float maxSpeed = 20.0f;
	/// <summary>
	/// Real time at the end of the last enabled Update, giving the stamp mode a frame step that
	/// ignores Time.timeScale.
	/// </summary>
	private float realtimeStamp;
	private float xVelocity;
	public  bool stampSwipe = true;
	
	//Used by the input.gui matrix
	private Vector2 mStartPos;
	private Vector3 pos;
	private Vector2 tPos;
	
	
	
	public bool debug;
	public float fTime;
	
    //===================================================================
	IEnumerator Start()
	{

		if(clickEdgeToSwitch && !allowInput){
			Debug.LogWarning("You have enabled clickEdgeToSwitch, but it will not work because allowInput is disabled!", this);
		}	
		
		yield return new WaitForSeconds(0.2f);
		
		if(!skipAutoSetup){
			Setup();
		}
	}
    //===================================================================
	public void Setup()
	{
		partFactor = 1.0f/partWidth;
		// smoothValue takes the old currentValue before currentValue is reset to startValue. When
		// the two differ, the view eases from the old page to startValue on the following idle
		// frames.
		smoothValue = currentValue;
		currentValue = startValue;
		
		if(mouseRect != new Rect(0f,0f,0f,0f)){
			SetMouseRect(mouseRect);
		}
		// Edge rects left at zero are derived by splitting mouseRect into halves.
		if(leftEdgeRectForClickSwitch == new Rect(0f,0f,0f,0f)){
			CalculateEdgeRectsFromMouseRect();
		}
		
		// A zero matrix cannot be inverted in Update, so it is replaced by identity.
		if(matrix == Matrix4x4.zero){ //new Unity5, invmatrix fix for inputs
			matrix = Matrix4x4.identity.inverse;
		}
	}
    //===================================================================
	public void SetMouseRect(Rect myRect)
	{
		mouseRect = myRect;
	}
    //===================================================================
	public void CalculateEdgeRectsFromMouseRect()
	{
		CalculateEdgeRectsFromMouseRect(mouseRect);
	}
    //===================================================================
	public void CalculateEdgeRectsFromMouseRect(Rect myRect)
	{
		// Example: mouseRect (0, 100, 640, 400) gives a left rect (0, 100, 320, 400) and a right
		// rect (320, 100, 320, 400).
		leftEdgeRectForClickSwitch.x      = myRect.x;
		leftEdgeRectForClickSwitch.y      = myRect.y;
		leftEdgeRectForClickSwitch.width  = myRect.width * 0.5f;
		leftEdgeRectForClickSwitch.height = myRect.height; 
		
		rightEdgeRectForClickSwitch.x      = myRect.x + myRect.width * 0.5f;
		rightEdgeRectForClickSwitch.y      = myRect.y;
		rightEdgeRectForClickSwitch.width  = myRect.width * 0.5f;
		rightEdgeRectForClickSwitch.height = myRect.height; 
	}
    //===================================================================
	public void SetEdgeRects(Rect leftRect, Rect rightRect)
	{
		leftEdgeRectForClickSwitch = leftRect;
		rightEdgeRectForClickSwitch = rightRect;	
	}
    //===================================================================
	private float GetAvgValue(float[] arr)
	{
		float sum = 0;
		for(int i = 0; i < arr.Length; i++)
			sum += arr[i];
		
		return sum / arr.Length;
	}
    //===================================================================
	private void FillArrayWithValue(float[] arr, float val)
	{
		for(int i = 0; i < arr.Length; i++)
			arr[i] = val;
	}
    //===================================================================
    // Update
    //===================================================================
	void Update()
	{
		if(controlEnabled){
			touched = false;
			if (allowInput)
			{
				if(Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
				{
					// Unity reports the mouse with y growing upward, so y is flipped to GUI
					// coordinates and then mapped through the inverse of matrix into mouseRect's
					// space.
					pos  = new Vector3(Input.mousePosition[0], Screen.height-Input.mousePosition[1], 0);
					tPos = matrix.inverse.MultiplyPoint3x4(pos); //matrix is new Unity5 fix
					
				    if(Input.GetMouseButtonDown(0) && mouseRect.Contains(tPos)){ // changed to tPos
				        mouseStartArea = 1;
				    }
						
				    if(mouseStartArea == 1)
				    {
				        touched = true;
				        
				        if(Input.GetMouseButtonDown(0)){
				        	mStartPos = tPos;
				            // Stores an offset so that, at any later x, smoothValue equals its
				            // value at the press minus the travel times partFactor. Dragging left
				            // therefore raises the value.
				            smoothStartPos = smoothValue + tPos.x * partFactor;
				            FillArrayWithValue(prevSmoothValue, smoothValue);

				        }
				        
				        smoothValue = smoothStartPos - tPos.x * partFactor;
															
							
				        // Overscroll is limited to 0.12 page beyond either end.
				        if(smoothValue < (-0.12f))
				            smoothValue = -0.12f;
				        else if (smoothValue > maxValue + 0.12f)
				            smoothValue = maxValue + 0.12f;
				        
				        // A release after a move under 5 units (squared distance below 25) counts
				        // as a tap and keeps the page. Otherwise the projection is smoothValue +
				        // (smoothValue - average). With currentValue 1, smoothValue 1.5 and
				        // average 1.3 the projection is 1.7, which is 0.7 away, so currentValue
				        // becomes round(1.7) = 2, clamped to 0..maxValue, and xVelocity 0.2 seeds
				        // the easing.
				        if(Input.GetMouseButtonUp(0))
				        {
							    // Check to see if it was a tap or a swipe
							    if((tPos - mStartPos).sqrMagnitude < 25 )
							    {
							        // Tap -> Do nothing
							    }
							    else if((currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)))) > smoothDragOffset ||
				               (currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)))) < -smoothDragOffset)
							    {
				            currentValue = (int)Mathf.Round(smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)));
				            xVelocity = smoothValue-GetAvgValue(prevSmoothValue);
				            
				            if (currentValue > maxValue)
				                currentValue = maxValue;
				            else if (currentValue < 0)
				                currentValue = 0;
				        	}
				            // The mouse drag ends on release whether or not the page changed.
				            mouseStartArea = 0;
				        }
						
				        // The copy runs upward, so every slot takes the old first slot before slot
				        // 0 receives this frame's value.
				        for(int ii = 1; ii < prevSmoothValue.Length; ii++)
				            prevSmoothValue[ii] = prevSmoothValue[ii-1];
				                
				        prevSmoothValue[0] = smoothValue;
				    }
				}
						
				foreach(Touch myTouch in Input.touches){
				    pos  = new Vector3(myTouch.position.x, Screen.height-myTouch.position.y, 0);
				    tPos = matrix.inverse.MultiplyPoint3x4(pos); //matrix is new Unity5 fix
					print(tPos + " inside "+ mouseRect + "?");
				    // The touch path mirrors the mouse path per finger, except that its release
				    // has no tap check. A short tap can still change page if the projection is
				    // more than 0.2 from currentValue.
				    if (myTouch.phase == TouchPhase.Began && mouseRect.Contains(tPos)){ // changed to tPos
				        fingerStartArea[myTouch.fingerId] = 1;
						print("hit!");
				    }
				    if(fingerStartArea[myTouch.fingerId] == 1)
				    {
				        touched = true;
				        
				        if (myTouch.phase == TouchPhase.Began){
				            smoothStartPos = smoothValue + tPos.x * partFactor;
				            FillArrayWithValue(prevSmoothValue, smoothValue);
				        }
				        
				        smoothValue = smoothStartPos - tPos.x * partFactor;
				        
				        if(smoothValue < (-0.12f))
				            smoothValue = -0.12f;
				        else if (smoothValue > maxValue + 0.12f)
				            smoothValue = maxValue + 0.12f;
				        
				        if(myTouch.phase == TouchPhase.Ended){
				            if((currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)))) > smoothDragOffset ||
				               (currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)))) < -smoothDragOffset)
				            {
				                currentValue = (int)Mathf.Round(smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)));
				                xVelocity = smoothValue - GetAvgValue(prevSmoothValue);
				                
				                if (currentValue > maxValue)
				                    currentValue = maxValue;
				                else if (currentValue < 0)
				                    currentValue = 0;
				            }
				        }
				        
					    for(int ii = 1; ii < prevSmoothValue.Length; ii++)
					        prevSmoothValue[ii] = prevSmoothValue[ii-1];
					            	
				        prevSmoothValue[0] = smoothValue;
				    }
				    // Clearing the flag on end or cancel means that finger's next touch starts a
				    // drag only if it begins inside mouseRect.
				    if (myTouch.phase == TouchPhase.Ended || myTouch.phase == TouchPhase.Canceled)
				        fingerStartArea[myTouch.fingerId] = 0;
				}
			}
					
			// touched is set only while a drag is in progress, so easing and autorotation run only
			// when no button or finger is holding the carousel.
			if(!touched)
			{
				// a stamp that works much better!
				if(stampSwipe){
					// The step is real seconds since the previous enabled frame, so the easing
					// still moves when Time.timeScale is 0. Time spent with controlEnabled false
					// is included in the first step after re-enabling.
					smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref xVelocity, 0.1f, maxSpeed, Time.realtimeSinceStartup - realtimeStamp);
				}else{
					// just to show how it used to be
					smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref xVelocity, 0.3f, maxSpeed, Time.deltaTime);				

					// Autorotate
					if (maxValue >= 1){
						fTime +=Time.deltaTime; 
						// Every 10 seconds ( 9 + 0.3 speed ) The menu will sligthly move to the right and then finish turning with next frame
				        if(fTime >= 10f)   
						{  
							fTime -= 10;
							// Example with maxValue 3: page 3 wraps to 0, and smoothValue 3
							// becomes 3 - 3 - 1 = -1. The carousel then keeps moving forward into
							// page 0 instead of sliding back across every page.
							currentValue = (currentValue + 1) % (maxValue+1);
						    if(currentValue == 0){
								smoothValue = currentValue + smoothValue - maxValue - 1;
							}
						} 
					}
				}
			}else{
				// Any touch restarts the 10-second autorotate count.
				fTime = 0;
			}
					
			realtimeStamp = Time.realtimeSinceStartup;
		}
	}


    //===================================================================
    // OnGUI
    //===================================================================
	void OnGUI()
	{
		if(debug){
			if(Input.touchCount > 0)
			{
				GUI.Label(new Rect(Input.GetTouch(0).position.x + 15, Screen.height-Input.GetTouch(0).position.y - 60f, 200f, 100f), "pos : " + pos + "\ntPos: " + tPos);
			}
			
			// Drawing the box with the same matrix shows the hit area in the space the input is
			// mapped into.
			GUI.matrix = matrix;
			GUI.Box(mouseRect, GUIContent.none);
		
		}
	}

}// end of class
