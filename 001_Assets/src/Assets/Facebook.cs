using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Facebook連携の基底クラス
/// プラットフォームごとのクラス(FacebookAndroid)がネイティブ側へ処理を渡す
/// </summary>
public abstract class Facebook
{
	/**
	 * initializes sdk
	 */
	public abstract void Initialize(string appId);
	
	/**
	 * dispose this object
	 */
	public abstract void Dispose();
	
	/**
	 * set delegate result
	 */
	public abstract void SetResultDelegate(string callbackObject, string callbackMethod);
	
	/**
	 * login
	 */
	public abstract void Authorize(string[] permissions);
	
	/**
	 * get last result
	 */
	public abstract string GetResult();
	
	/**
	 * to logout
	 */
	public abstract void Logout();
	
	/**
	 * simple request
	 */
	public abstract void Request(string graphPath, Dictionary<string, string> param, string method);
	
	/**
	 * foundation part of dialog
	 */
	public abstract IEnumerator Dialog(string action, Dictionary<string, string> param);
	
	/**
	 * true when session is valid
	 */
	public abstract bool sessionValid { get; }
	
	/**
	 * true when dialog is already drawn
	 */
	public abstract bool dialogIsVisible { get; }
	
	/**
	 * gets access token
	 */
	public abstract string accessToken { get; set; }
	
	/**
	 * gets access expires
	 */
	public abstract long accessExpires { get; set; }
}
