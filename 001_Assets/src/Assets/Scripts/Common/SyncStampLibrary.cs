/*
 * Downloads a user's stamp shop JSON by polling. DownloadStampJSON starts the request, IsDone is
 * polled until true, and GetStampJSON then holds the trimmed body.
 */
using System;
using UnityEngine;

public class SyncStampLibrary : IDisposable
{
	private WWW www = null;
	private string stampJSON = null;
	private bool bolWWW = false;

	public bool IsDone
	{
		get {
			// The bolWWW check makes the read and trim happen only once, and IsDone stays false
			// until a download has started.
			if (www != null && www.isDone && !bolWWW) {
				bolWWW = true;
				stampJSON = www.text.Trim();
			}
			
			return bolWWW;
		}
	}

	public string GetStampJSON
	{
		get { return stampJSON; }
	}

	public void DownloadStampJSON(string userid)
	{
		bolWWW = false;
		
		www = new WWW(string.Format("http://game-server.example/~game/stamp/stamp_shop.php?user_id="
		                            + userid));
	}

	public void Dispose()
	{
		bolWWW = false;
		www = null;
	}
}
