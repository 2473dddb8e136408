using System;
using System.Collections.Generic;
using UnityEngine;

namespace Numer0n.Core{
	public class Numer0nSystem
	{
		private static Numer0nSystem _instance;

		private object _objLockLogin = new object();
		private Numer0n.Core.Login.INumer0nLogin _login;	

		private object _objLockApp = new object();
		private Numer0n.Core.App.INumer0nApp _app;	

		private TimeSpan _spanServerTime;

		private  List<int> iMobileAdIdList = new List<int>();

		private Numer0nSystem(){
			_spanServerTime = TimeSpan.Zero;

			string bundleVersion = getBundleVersion();
			if (!string.IsNullOrEmpty (bundleVersion)) {
				string[] splitSrc = bundleVersion.Split (".".ToCharArray ());
				int[] VersionArray = new int[3];

				if ((splitSrc.Length == 3) &&
					int.TryParse(splitSrc[0], out VersionArray[0]) &&
					int.TryParse(splitSrc[1], out VersionArray[1]) &&
					int.TryParse(splitSrc[2], out VersionArray[2])) {

					string bv = string.Format("{0}.{1}.{2}", VersionArray[0].ToString("00"), VersionArray[1].ToString("00"), VersionArray[2].ToString("00"));
					BundleVersion = bv;
				}
			} else {
				BundleVersion = "00.00.00";
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				iMobileAdIdList.Add (CreateiMobileAd (new Rect (0, CommonFunc.ClientHeight - Numer0nSystem.iMobileAdHeight, CommonFunc.ClientWidth, Numer0nSystem.iMobileAdHeight)));
				HideiMobileAd (iMobileAdIdList.Count > 0 ? iMobileAdIdList[0] : -1);

			}
				
		}

		private static object _objLock = new object();
		public static Numer0nSystem GetInstance(){
			if (_instance == null) {
				lock (_objLock) {
					if (_instance == null) {
						_instance = new Numer0nSystem ();
					}
				}
			}

			return _instance;
		}




/////////////////Unity用処理////////////
		private static bool _bolMockMode = false;
		public static bool MockMode{
			get{ return _bolMockMode; }
			set{ _bolMockMode = value; }
		}
		private static MockInfo _mockInfo = new MockInfo();
		public static MockInfo MockInfo{
			get{ return _mockInfo; }
		}

		public Numer0n.Core.Ms.MsManager MsManager{ get; internal set; }
		
		public DateTime DateTime{ get{ return DateTime.Now - _spanServerTime; } }
		public void InitializeDateTime(DateTime dtmServer){
			_spanServerTime = DateTime.Now - dtmServer;
		}

		private static bool _bolIndicator = false;

		private static bool _bolForegroundService = false;


		public static string[] getRemovalStringList(string json){
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			return UnityPlayer.CallStatic<string[]>("getRemoveStringList", json);
			#else
			return null;
			#endif
		}

		private static int _amazon = 0; //0:未取得, 1:Amazon, -1:Androidスマホ
		public static bool IsAmazon{
			get {
				#if UNITY_ANDROID
				if(_amazon == 0){
					AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
					bool bolAmazon = UnityPlayer.CallStatic<bool>("isAmazon");
					_amazon = bolAmazon ? 1 : -1;
				}

				return _amazon == 1;
				#else
				return false;
				#endif
			}
		}

		public static void showSystemErrorDialog(string confLang){
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			Instance.Call("showSystemErrorDialog");
			#endif
		}

		public static void showNetworkErrorDialog(string confLang){
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			Instance.Call("showNetworkErrorDialog");
			#endif
		}

		public static void showPurchaseCompleteDialog(string confLang){
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			Instance.Call("showPurchaseCompleteDialog");
			#endif
		}
		public static AndroidJavaObject getFacebookMediator{
			get{
				#if UNITY_ANDROID
					AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
					AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
					return (AndroidJavaObject)Instance.Call<AndroidJavaObject>("getFacebookMediator");
				#else
					return null;
				#endif
			}
		}

		public bool EnableNetwork{
			get{
				#if UNITY_ANDROID
				AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
				AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
				return (bool)Instance.Call<bool>("getNetworkState");
				#else
				return false;
				#endif
			}
		}

		public static bool isRetinaDisplay()
		{
			return false;
		}

		//Amazonランチャアイコンと広告のギャップ解消用にiMobileAdの高さをセットする
		public static int iMobileAdHeight{get{return 0;}}

		public static List<int> GetiMobileAdID{get{
				Numer0nSystem numer0nSystem = GetInstance ();
				return numer0nSystem.iMobileAdIdList;
			}
		}

		public static void HideiMobileAd(int iMobileAdID){
			if(iMobileAdID == -1){
				return;
			}
			#if UNITY_IPHONE
			iMobile.hideIMobileAdView(iMobileAdID);
			#endif
		}

		public static void ShowiMobileAd(int iMobileAdID){
			if(iMobileAdID == -1){
				return;
			}
			#if UNITY_IPHONE
			iMobile.showIMobileAdView(iMobileAdID);
			#endif
		}

		public int CreateiMobileAd(Rect displayRect)
		{
			#if UNITY_IPHONE
			iMobileIconParams_iOS iconParams = new iMobileIconParams_iOS();
			// 1行あたりのアイコン表示数を指定します（1～6の範囲で指定可能。ただし、失敗する場合もある）
			iconParams.iconNumber = 4;

			//(UnityEngine.Screen.height / UnityEngine.Screen.width) = {1.33 : iPhone4, 1.50 : iPhone5, 1.77 : iPhone6p}
			double aspectRatio = System.Math.Round( Screen.height / (double)Screen.width, 2);
			iconParams.iconSize = 40;
			if(aspectRatio == 1.33){
				iconParams.iconSize = 76;
			}

			int divider = Numer0nSystem.isRetinaDisplay () ? 2 : 1;

			Debug.Log("aspectRatio = " + aspectRatio);
			Debug.Log("Screen.width = " + Screen.width);
			Debug.Log("Screen.height = " + Screen.height);
			Debug.Log("divider = " + divider);

			Rect testRect = CommonFunc.ClientRectToScreenRect(displayRect);
			Debug.Log("ScreenRect" + testRect);

			int iMobileAdID = iMobile.createIMobileAdIconView_iOS(0, 0, 0, testRect.x / divider, testRect.y / divider, testRect.width / divider, testRect.height / divider, iconParams, false);
			return iMobileAdID;
			#else
			return -1;
			#endif
		}
		
		public static string PushToken{get{
				#if UNITY_ANDROID
				if(IsAmazon){
					return string.Empty;
				}
				AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
				AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
				return (string)Instance.Call<string>("getPushToken");
				#else
				return null;
				#endif
			}
		}

		public static void StartIndicator(bool flag){
			if (_bolIndicator) {
				return;
			}

			_bolIndicator = true;
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			if (!flag) {
				Instance.Call ("startDialog");
			} else {
				Debug.Log("calling startUpdateDialog");
				Instance.Call ("startUpdateDialog");
			}
			#endif
		}

		public static void StartKeepForegroundService(){
			if (_bolForegroundService) {
				return;
			}

			_bolForegroundService = true;

			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			Instance.Call("startKeepForegroundService");
			#endif
		}

		public static void StopKeepForegroundService(){
			if (!_bolForegroundService) {
				return;
			}

			_bolForegroundService = false;

			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			Instance.Call("stopKeepForegroundService");
			#endif
		}

		public static bool IsUpdateIndicatorRunning(){
			return _bolIndicator;
		}

		public static void StartIndicator(){
			StartIndicator (false);
		}

		public static void StartUpdateIndicator(){
			StartIndicator (true);
		}


		public static void StopIndicator(){
			if (!_bolIndicator) {
				return;
			}

			_bolIndicator = false;
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			Instance.Call ("stopDialog");
			#endif
		}

		public static string getBundleVersion(){
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.jpn.gemstone.numer0n.android.MainActivity");
			AndroidJavaObject Instance = UnityPlayer.GetStatic<AndroidJavaObject>("Instance");
			return Instance.Call<string>("getBundleCode");
			#else
			return null;
			#endif

		}

		public static string BundleVersion{ get; set; }

		public delegate void NotifyNetworkStatusDelegate(bool bolEnable);
		public NotifyNetworkStatusDelegate NotifyNetworkStatus{get;set;}

		public static string ImageCacheDirectory{
			get{ 
				return Application.persistentDataPath;
			}
		}

		public static Numer0nSystem Instance{
			get {return Numer0nSystem.GetInstance();}
		}

		//ログイン処理ハンドラ
		public static Numer0n.Core.Login.INumer0nLogin Numer0nLogin{
			get {
				Numer0nSystem ns = Numer0nSystem.GetInstance();
				if(ns._login == null){
					lock(ns._objLockLogin){
						if(ns._login == null){
							Numer0n.Core.Login.INumer0nLogin login;
							if(!MockMode){
								login = new Numer0n.Core.Login.Numer0nLogin();
							}else{
								login = new Numer0n.Core.Login.Numer0nLoginMock();
							}
							ns._login = login;
						}
					}
				}
				return ns._login;
			}
		}
		
		//アプリケーション管理ハンドラ
		public static Numer0n.Core.App.INumer0nApp Numer0nApp{
			get {
				Numer0nSystem ns = Numer0nSystem.GetInstance();
				if(ns._app == null){
					lock(ns._objLockApp){
						if(ns._app == null){
							Numer0n.Core.App.INumer0nApp app;
							if(!MockMode){
								app = new Numer0n.Core.App.Numer0nApp();
							}else{
								app = new Numer0n.Core.App.Numer0nAppMock();
							}
							ns._app = app;
						}
					}
				}
				return ns._app;
			}
		}

		public void SetEnableNetwork(bool bolEnable){
			if(NotifyNetworkStatus != null){
				NotifyNetworkStatus.Invoke(bolEnable);
			}
		}
		
		public void Release(){
			MsManager = null;
			_login = null;
			if(_app != null){
				_app.Disconnect();
			}
			_app = null;
			
			_spanServerTime = TimeSpan.Zero;
		}

		public static string MetapsCustomerID{
			get{
				return "YOUR_METAPS_CUSTOMER_ID";
			}
		}
		public static string MetapsAppliID{
			get{
				return "YOUR_METAPS_APPLI_ID";
			}
		}
		public static string MetapsAppliKey{
			get{
				return "YOUR_METAPS_APPLI_KEY";
			}
		}
	}
}
