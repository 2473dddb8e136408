/*
 * Reports how long, and where, a single touch or left mouse press has stayed inside a detection
 * rectangle. A static per-frame counter tracks the raw press and each instance builds its own
 * count on top of it; both advance only when read on consecutive frames, so callers must poll
 * frameCount or position every frame. Positions use a top-left origin.
 */
using UnityEngine;

/// <summary>
///<para>タッチステータス取得。</para>
///一番最初の検出エリアのPositionを基準にがんばるやつ。
/// </summary>
public class TouchInfoManager 
{
	private static Vector2 _screenTouchPosition;
	private static int _lastAccessFrameNumber;

	private Rect _detectionRect;
	private bool _isTouchStartInDetectionRect = true;  // 検出範囲内でタッチが開始されたかどうか

	private int _touchFrameCount;
	private int lastAccessFrame;

	private Vector2 _touchPosition;
	private bool isTouching;

	/// <summary>
	///<para>始点検出エリア指定。</para>
	///scale対応の場合に使う。
	/// </summary>
	public TouchInfoManager(Rect detectionRect)
	{
		this.detectionRect = detectionRect;
	}
	/// <summary>
	/// スクリーンタッチイベントを初期化する。
	/// デフォルトだと画面全体からの検出になるので注意。
	/// 初めて使う場合も呼んでおくこと
	/// </summary>
	public TouchInfoManager()
	{
		this.detectionRect = new Rect(0,0,Screen.width, Screen.height);
	}
	
	/// <summary>
	/// Shared by every instance; the per-frame caching below makes several reads in one frame count
	/// once.
	/// </summary>
	static int _screenTouchFrameCount = 0;
	/// <summary>
	/// スクリーンタッチの開始フレームから何フレームタッチしつけているかどうか。
	///<para>マルチタッチは想定しない。</para>
	/// </summary>
	private static int screenTouchFrameCount
	{
		get
		{
			// 答えが変わらない場合は計算しない。
			//現在のフレーム数と保存してあるフレーム数が同じだった場合
			//保存してあるフレーム数に変化が無かったら保存してある値を返す
			if (Time.frameCount == _lastAccessFrameNumber)
			{
				return _screenTouchFrameCount;
			}

			//連続でシーン内のオブジェクトからアクセスしている時
			if (Time.frameCount == _lastAccessFrameNumber+1)
			{
				//前回アクセスしてから１フレーム後ならば
				_lastAccessFrameNumber = Time.frameCount;

				//エディタ用入力はスクリーンタッチ非対応。
				switch (Application.platform)
				{
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.Android:
					//タッチされているかどうかを判定している
					if (Input.touchCount > 0)
						//(タッチされていたら)タッチフレームの数の変数を加算してインクリメントする
						_screenTouchFrameCount++;
					else
						//タッチされていなれば初期化処理
						_screenTouchFrameCount = 0;
					break;
				//もしUnity Editor上だったら
				default:
					//マウスのボタンが押されている間
					if (Input.GetMouseButton(0)) 
						//変数に加算して
						_screenTouchFrameCount++;
					//押されていなければ
					else
						//初期化
						_screenTouchFrameCount = 0;
					break;
				}
                return _screenTouchFrameCount;
			}
			// Any gap in reads, or the first read ever, resets to 0 even while the press is held;
			// e.g. reads on frames 10, 11 and 12 with a held press return 0, 1 and 2.
			_lastAccessFrameNumber = Time.frameCount;
            _screenTouchFrameCount = 0;
			return _screenTouchFrameCount;
		}
	}
	
	/// <summary>
	/// スクリーンタッチの座標を返す。
	/// </summary>
	private static Vector2 screenTouchPosition
	{
		get
		{
			// screenTouchStartしてたときはフレームが０なので更新しない。
			if (screenTouchFrameCount > 0)
			{
				// Updated only while pressed, so after release the last position is kept.
				switch (Application.platform)
				{
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.Android:
					_screenTouchPosition = Input.GetTouch(0).position;
					break;
				default:
					_screenTouchPosition = Input.mousePosition;
					break;
				}
				// Flips y to a top-left origin: on a 600-high screen, input y 100 becomes 500.
				_screenTouchPosition.y = Screen.height - _screenTouchPosition.y;
			}
			return _screenTouchPosition;
		}
	}
	
	
	/// <summary>
	/// <para>検出エリア。初期値は全画面。</para>
	/// 自動でstartからの座標に変換されます。
	/// </summary>
	public Rect detectionRect
	{
		private get
		{
			return _detectionRect;
		}
		set
		{
			_detectionRect = value;
		}
	}

	/// <summary>
	/// <para>検出エリア内にある場合だけに始点にするかどうか。</para> 
	/// 全画面を有効にしたい場合はtrue
	/// </summary>
	public bool isTouchStartInDetectionRect
	{
		set
		{
			_isTouchStartInDetectionRect = value;
		}
	}

	/// <summary>
	/// 指定エリア内をタッチし続けているフレーム数。
	/// </summary>
	public int frameCount
	{
		get
		{
			// 答えが変わらない場合は計算しない。
			//現在のフレーム数と保存してあるフレーム数が同じだった場合
			//保存してあるフレーム数に変化が無かったら保存してある値を返す
			if (Time.frameCount == lastAccessFrame)
			{
				return _touchFrameCount;
			}
			
			//連続でシーン内のオブジェクトからアクセスしている時
			if (Time.frameCount == lastAccessFrame+1 && screenTouchFrameCount > 0)
			{
				lastAccessFrame = Time.frameCount;
				
				if(isTouching)
				{
					if (screenTouchFrameCount > 0) 
					{
                        // 検出範囲内なら
						if (detectionRect.Contains(screenTouchPosition))
							_touchFrameCount++;
                        // 検出エリア外にタッチしていたら初期化
                        else
                        { 
							// Leaving the rectangle ends the count, and by default it starts again
							// only with a new press inside.
							_touchFrameCount = 0;
                            isTouching = false;
                        }
					}
				}
				else if (detectionRect.Contains(screenTouchPosition))
				{
                    // １フレームだけでもタッチしていたら判定は始まっている
					if (screenTouchFrameCount == 1)
						isTouching = true;

					// With the start rule off, a press that began elsewhere starts counting once
					// it enters the rectangle; with it on, only a press whose first counted frame
					// lies inside starts. Either way the count first rises on the next frame.
					if(!_isTouchStartInDetectionRect && screenTouchFrameCount > 0)
						isTouching = true;

				}
				
				return _touchFrameCount;
			}
			
            // Reached on a gap in reads or when nothing is pressed, so releasing ends the count.
            lastAccessFrame = Time.frameCount;
			_touchFrameCount = 0;
			isTouching = false;
			
			return _touchFrameCount;
		}
	}
	
	/// <summary>
    /// タッチしている場所の座標を返す
	/// </summary>
	public Vector2 position
	{
		get
		{
			// While not counting, returns the point stored on the last counting frame.
			if (frameCount == 0)
				return _touchPosition;
			
			_touchPosition = screenTouchPosition;
			
			// Makes the point relative to the rectangle's corner: rect x 100 and touch x 150 give
			// 50.
			_touchPosition.x -= detectionRect.xMin;
			_touchPosition.y -= detectionRect.yMin;
			
			return _touchPosition;
		}
		
	}
	/// <summary>
	/// タッチしている時のポジションを0~1の確率で返す
	/// 少し小数点を丸めている
	/// </summary>
	public Vector2 positionToPercent
	{
		get
		{
			Vector2 pos = position;
			// Truncates to hundredths: width 200 and x 51.9 give 25.95, cut to 25, so 0.25.
			pos.x = 0.01f * (int)(pos.x/detectionRect.width*100);
			pos.y = 0.01f * (int)(pos.y/detectionRect.height*100);
			
			return pos;
		}
	}	
}
