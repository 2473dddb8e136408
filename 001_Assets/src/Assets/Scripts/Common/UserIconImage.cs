/*
 * Supplies a player icon texture either from bundled resources or, for icon ID "000" with a
 * Facebook ID, by downloading the profile picture. Callers start with a GetIconTexture or
 * GetFacebookIconTexture method, poll IsDone until true, read IconTexture, then call Dispose.
 * Dispose destroys only textures built from a download.
 */
using System;
using Numer0n.Core.App;
using UnityEngine;

public class UserIconImage : IDisposable
{
	private WWW www = null;
	private Texture2D tex = null;
	private bool bolWWW = false;
	
	public bool IsDone
	{
		get {
			// A finished download is turned into a texture once, and www is cleared so later polls
			// only check tex.
			if(www != null) {
				if (!www.isDone) {
					return false;
				}
				// A reply starting with GIF is replaced by bundled icon 998, and bolWWW stays
				// false so Dispose will not destroy that shared resource.
				if (www.text.StartsWith("GIF")) {
					tex = Resources.Load("profile/icon/" + "998") as Texture2D;
					bolWWW = false;
				}
				else {
					tex = www.texture;
					bolWWW = true;
				}
				www = null;
			}

			return tex != null;
		}
	}
	
	public Texture2D IconTexture
	{
		get { return tex; }
	}
	
	public void GetIconTexture(PlayerInfo playerInfo)
	{
		GetIconTexture(playerInfo.IconImage, playerInfo.FacebookID);
	}
	
	public void GetIconTexture(string strIconID, string strFacebookID)
	{
		bolWWW = false;
		
		// For example, icon "000" with a Facebook ID set starts a download, while icon "000" with
		// an empty Facebook ID loads profile/icon/000 from resources.
		if(!string.IsNullOrEmpty(strFacebookID) && string.Equals(strIconID, "000")) {
			www = new WWW(string.Format("http://graph.facebook.com/{0}/picture", strFacebookID));
		}
		else {
			tex = Resources.Load(string.Format("profile/icon/{0}", strIconID)) as Texture2D;
		}
	}
	
	public void GetFacebookIconTexture(PlayerInfo playerInfo)
	{
		www = new WWW(string.Format("http://graph.facebook.com/{0}/picture", playerInfo.FacebookID));
		bolWWW = false;
	}
	
	public void GetFacebookIconTexture(string strFacebookID)
	{
		www = new WWW(string.Format("http://graph.facebook.com/{0}/picture", strFacebookID));
		bolWWW = false;
	}
	
	public void Dispose()
	{
		// Only downloaded textures are destroyed; those from Resources.Load are shared assets.
		if (bolWWW && tex != null) {
			UnityEngine.Object.Destroy(tex);
		}
		
		bolWWW = false;
		www = null;
		tex = null;
	}
}
