/*
 * Forwards Facebook operations to an Android-side Java object by method name and converts its
 * return values to C# types. The Java object comes from Numer0nSystem.getFacebookMediator and is
 * told to initialize only on the first Initialize call. Every other member calls through that
 * stored object, so Initialize has to run before any of them. Dictionary parameters are flattened
 * into alternating key/value string arrays before they cross to Java, and Dialog polls the last
 * result until the Java side fills it in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Numer0n.Core;

public class FacebookAndroid : Facebook
{

	/// <summary>
	/// Set once by Initialize and read by every other member; it stays null until Initialize runs.
	/// </summary>
	private AndroidJavaObject _objFacebook;
	
	/**
	 * Constructor
	 */
	public FacebookAndroid(){}
	
	/**
	 * initializes sdk
	 */
	public override void Initialize(string appId){
		
		// A second Initialize call with the field already set does nothing, so the app ID from the
		// first call stays in effect.
		if (_objFacebook == null)
		{
			_objFacebook = Numer0nSystem.getFacebookMediator;
			_objFacebook.Call("initialize", new System.Object[] { appId });
		}
	}
	
	/**
	 * dispose this object
	 */
	public override void Dispose(){
		_objFacebook.Dispose();
	}
	
	/**
	 * set delegate result
	 */
	public override void SetResultDelegate(string callbackObject, string callbackMethod){
		_objFacebook.Call("setResultDelegate", new System.Object[] { callbackObject, callbackMethod });
	}
	
	/**
	 * login
	 */
	public override void Authorize(string[] permissions){
		_objFacebook.Call("authorize", new System.Object[] { 0, permissions });
	}
	
	/**
	 * get last result
	 */
	public override string GetResult(){
		return _objFacebook.Call<System.String>("getResult");
	}
	
	/**
	 * to logout
	 */
	public override void Logout(){
		_objFacebook.Call("logout");
	}
	
	/**
	 * simple request
	 */
	public override void Request(string graphPath, Dictionary<string, string> param, string method){
		string[] tmpParams = StringArrayFromDictionary(param);
		_objFacebook.Call("request", new System.Object[] { graphPath, tmpParams, method });
	}
	
	/**
	 * foundation part of dialog
	 */
	public override System.Collections.IEnumerator Dialog(string action, Dictionary<string, string> param){
		string[] strParams = StringArrayFromDictionary(param);
		_objFacebook.Call("dialog", new System.Object[] { action, strParams });
		
		// The condition is checked each time the coroutine resumes. Under Unity, yield return null
		// resumes on the next frame, and the loop ends once getResult returns a non-empty string.
		while (string.IsNullOrEmpty(GetResult()))
		{
			// wait
			yield return null;
		}
	}
	
	/**
	 * true when session is valid
	 */
	public override bool sessionValid {
		get { return _objFacebook.Call<System.Boolean>("isSessionValid"); }
	}
	
	/**
	 * true when dialog is already drawn
	 */
	public override bool dialogIsVisible {
		get { return _objFacebook.Call<System.Boolean>("dialogIsVisible"); }
	}
	
	/**
	 * gets access token
	 */
	public override string accessToken {
		get { return _objFacebook.Call<System.String>("getAccessToken"); }
		set { _objFacebook.Call("setAccessToken", new System.Object[]{value}); }
	}
	
	/**
	 * gets access expires
	 */
	public override long accessExpires {
		get { return _objFacebook.Call<System.Int64>("getAccessExpires"); }
		set { _objFacebook.Call("setAccessExpires", new System.Object[]{value}); }
	}
	
	/**
	 * access complete flag
	 */
	public bool completed {
		get{ return _objFacebook.Call<System.Boolean>("isCompleted"); }
	}
	
	// ディクショナリを文字列配列へ変換
	public static string[] StringArrayFromDictionary(Dictionary<string, string> dict) {
		
		if(dict == null){
			return new string[0];
		}
		
		// The array gets two slots per entry, in the dictionary's enumeration order. For example,
		// {"a":"1","b":"2"} becomes ["a","1","b","2"]. A null dictionary returns early with an
		// empty array.
		string[] strParams = new string[dict.Count * 2];
		int i = 0;
		foreach (KeyValuePair<string, string> keypair in dict)
		{
			strParams[i++] = keypair.Key;
			strParams[i++] = keypair.Value;
		}
		
		return strParams;
	}
	
}
