/*
 * Keeps a local cache of stamp and stamp-pack PNG images under the app's persistent data folder,
 * split into one folder per locale. Images load from that cache when present, from bundled
 * Resources for built-in packs, or are left empty. startSync compares old and new pack lists and
 * queues downloads of whole pack zips or single PNGs. The queued download coroutines share a
 * counter and an index so they run one at a time in queue order. When every download has finished,
 * CheckDownloadCompleted sends syncCompleted with an error flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

using Numer0n.Core.App;

public class StampCacheManager : MonoBehaviour
{
		/// <summary>
		/// Packs whose ID is at most this value ship inside the app's Resources and are never
		/// downloaded; higher IDs depend on files in the persistent cache.
		/// </summary>
		private static int PACKAGE_ID_INCLUDED_IN_BINARY = 2;
		private static string STAMP_RESOURCE_DIRECTORY = "stamp";

		private static string HOST_ADDRESS = "stamp-server.example";
		private static string HTTP_ZIP_FILE_DIRECTORY = "/~appuser/stamp/stamp_pack";
		private static string HTTP_IMAGE_FILE_DIRECTORY = "/~appuser/stamp/stamp_images";
		
		// WebTexture list
		private List<StampTextureLink> loadedTextureList;
		/// <summary>
		/// Set by any failed download or extraction during a sync and passed to syncCompleted; only
		/// startSync resets it.
		/// </summary>
		private bool syncError;
		/// <summary>
		/// Number of downloads queued but not yet finished; startSync uses its value before each
		/// post-increment as that coroutine's queue index, and CheckDownloadCompleted waits until
		/// it drops back to zero.
		/// </summary>
		private int downloadCounter;
		/// <summary>
		/// Index of the download allowed to run; each download coroutine waits until this equals
		/// its own index, so downloads run one after another in the order they were queued.
		/// </summary>
		private int currentDownloadIndex;

		public static string ImageCacheDirectory {
				get { return Application.persistentDataPath; }
		}
		
		
		private static string getPackFileName(int packId, int version, bool ext)
		{
				// Pads the ID to four digits and the version to two, e.g. pack 5 version 3 gives
				// "pack_0005_03.png", or "pack_0005_03" without the extension, which is the form
				// used as a Resources name.
				return "pack_" + packId.ToString ("0000") + "_" + version.ToString("00") + (ext? ".png": string.Empty);
		}
		
		public static string getStampFileName(int stampId, int version, bool ext)
		{
				return "stamp_" + stampId.ToString ("0000") + "_" + version.ToString ("00") + (ext ? ".png" : string.Empty);
		}
		
		public static string getStampCaptionFileName(int stampId, int version, bool ext)
		{
				return "stamp_" + stampId.ToString ("0000") + "_" + version.ToString ("00") + "_cap" + (ext ? ".png" : string.Empty);
		}
		
		private static string getHttpZipFilePath(int packId, string locale)
		{
				// Uses the locale folder and the unpadded pack ID, so pack 12 in locale "ja" gives
				// a URL ending "/ja/pack12.zip".
				return "http://" + HOST_ADDRESS + HTTP_ZIP_FILE_DIRECTORY + "/" + locale + "/pack" + packId + ".zip";
		}
		
		private static string getHttpPackFilePath(int packId, int version, string locale)
		{
				return "http://" + HOST_ADDRESS + HTTP_IMAGE_FILE_DIRECTORY + "/" + locale + "/" + getPackFileName (packId, version, true);
		}
		
		public static string getHttpStampFilePath(int stampId, int version, string locale)
		{
				return "http://" + HOST_ADDRESS + HTTP_IMAGE_FILE_DIRECTORY + "/" + locale + "/" + getStampFileName (stampId, version, true);
		}
		
		public static string getHttpStampCaptionFilePath(int stampId, int version, string locale)
		{
				return "http://" + HOST_ADDRESS + HTTP_IMAGE_FILE_DIRECTORY + "/" + locale + "/" + getStampCaptionFileName (stampId, version, true);
		}

		public static string getPackFilePath(int packId, int version, string locale)
		{
				// Cache paths are the persistent data path, then the locale folder, then the file
				// name; StartZipDownload extracts into that same locale folder, so zip contents
				// are found only if they use these file names.
				return ImageCacheDirectory + "/" + locale + "/" + getPackFileName(packId, version, true);
		}
		
		public static string getStampFilePath(int stampId, int version, string locale)
		{
				return ImageCacheDirectory + "/" + locale + "/" + getStampFileName(stampId, version, true);
		}
		
		public static string getStampCaptionFilePath(int stampId, int version, string locale)
		{
				return ImageCacheDirectory + "/" + locale + "/" + getStampCaptionFileName(stampId, version, true);
		}
		
		public static bool isStampFileExists(int stampId, int version, string locale)
		{
				string localFilePath = getStampFilePath(stampId, version, locale);
				
				return File.Exists(localFilePath);
		}
		
		public static bool isPackFileExists(int packId, int version, string locale)
		{
				string localFilePath = getPackFilePath (packId, version, locale);
				
				return File.Exists(localFilePath);
		}
		
    /// <summary>
    /// ローカルに存在すればそこからloadし、なければバイナリ同梱のパックのみResourcesからloadする。
    /// </summary>
    /// <returns>The texture for.</returns>
    /// <param name="localFilePath">Local file path.</param>
    /// <param name="resourceName">Resource name.</param>
    /// <param name="packId">Pack id.</param>
		private StampTextureLink getTextureFor(string localFilePath, string resourceName, int packId)
		{
    StampTextureLink txtrLnk;

    if (File.Exists(localFilePath)) {
        txtrLnk = new StampTextureLink(new WWW("file://" + localFilePath), null);
    } else if (packId <= PACKAGE_ID_INCLUDED_IN_BINARY) {
        txtrLnk = new StampTextureLink(null
            , Resources.Load(STAMP_RESOURCE_DIRECTORY + "/" + resourceName) as Texture2D);
    } else {
        txtrLnk = new StampTextureLink(null, null);
    }

    // memo: WebTextureを保持しておきdestroyしないと、MDに入ったときにstampの画像が表示されなくなる。
    loadedTextureList.Add(txtrLnk);

    return txtrLnk;
		}
		
		public void loadStampImage(StampItem stamp)
		{
				string localFilePath = getStampFilePath (stamp.StampID, stamp.StampVersion, GetPackLocale(stamp.Pack));
				string resourceName = getStampFileName (stamp.StampID, stamp.StampVersion, false);
				// The locale comes from the stamp's pack, so a stamp is looked up in its pack's
				// locale folder.
				stamp.TxtrLnk = this.getTextureFor (localFilePath, resourceName, stamp.Pack.PkgID);
		}
		
		public void loadStampCapImage(StampItem stamp)
		{
				string localFilePath = getStampCaptionFilePath(stamp.StampID, stamp.StampVersion, GetPackLocale(stamp.Pack));
				string resourceName = getStampCaptionFileName(stamp.StampID, stamp.StampVersion, false);
				stamp.CapTxtrLnk = this.getTextureFor (localFilePath, resourceName, stamp.Pack.PkgID);
		}
		
		public void loadPackImage(StampInfo pack)
		{
				string localFilePath = getPackFilePath(pack.PkgID, pack.PkgVersion, GetPackLocale(pack));
				string resourceName = getPackFileName(pack.PkgID, pack.PkgVersion, false);
				pack.TxtrLnk = this.getTextureFor (localFilePath, resourceName, pack.PkgID);
		}

		void Start ()
		{
				// getTextureFor, validateTexture and OnDestroy all use this list, so they need
				// Start to have run first.
				loadedTextureList = new List<StampTextureLink> ();
		}
		
		// Update is called once per frame
		void Update ()
		{
				
		}

		private IEnumerator StartZipDownload(int downloadIndex, int packId
				, string locale)
		{
    // Polls every 10 ms until the shared index reaches this coroutine's queue position.
    while (currentDownloadIndex != downloadIndex) {
        yield return new WaitForSeconds (0.01f);
    }

				string url = getHttpZipFilePath (packId, locale);

    WWW www = new WWW(url);

    yield return www;

    if (string.IsNullOrEmpty (www.error)) {
        // Names the archive after the last URL segment, e.g. "pack12.zip", and writes it into the
        // locale folder before extracting and deleting it.
        string zipfileName = url.Substring(url.LastIndexOf('/') + 1);
        string extractDirectory = ImageCacheDirectory + "/" + locale;
        string zipFilePath = extractDirectory + "/" + zipfileName;

        if (!Directory.Exists (extractDirectory)) {
            Directory.CreateDirectory (extractDirectory);
        }

        try {
        File.WriteAllBytes (zipFilePath, www.bytes);

        ExtractZipFile (zipFilePath, string.Empty, extractDirectory);
        
        if (File.Exists (zipFilePath)) {
            File.Delete (zipFilePath);
        }
        } catch (Exception) {
            syncError = true;
        }
    } else {
        syncError = true;
    }
				
		// The new-pack flag is keyed by pack ID, e.g. "IS_NEW_PACK12", and is written after the
		// download attempt whatever its result.
		PlayerPrefs.SetInt ("IS_NEW_PACK" + packId, 1);
		PlayerPrefs.Save ();
				
    // Decrementing the count and advancing the index release the next queued download; both must
    // run on every path, including errors, or later downloads and the completion check would wait
    // forever.
    downloadCounter--;
    currentDownloadIndex++;
		}

		private IEnumerator StartPngDownload(int downloadIndex, string url, string localFilePath)
		{
    while (currentDownloadIndex != downloadIndex) {
        yield return new WaitForSeconds (0.01f);
    }

    WWW www = new WWW(url);
    
    yield return www;
    
    if (string.IsNullOrEmpty (www.error)) {
        if (!Directory.Exists (localFilePath)) {
            // Creates the parent folder, taken as the text before the last '/' of the target path,
            // before writing the PNG bytes.
            Directory.CreateDirectory (localFilePath.Substring (0, localFilePath.LastIndexOf ("/")));
        }
        
        File.WriteAllBytes(localFilePath, www.bytes);
    } else {
        syncError = true;
    }
        
    downloadCounter--;
    currentDownloadIndex++;
		}

		private IEnumerator CheckDownloadCompleted()
		{
    // StartCoroutine runs code up to the first yield at once, so with no downloads queued,
    // syncCompleted is sent before startSync returns.
    while (downloadCounter > 0) {
        yield return new WaitForSeconds (0.1f);
    }

    // SendMessage calls syncCompleted on components of this GameObject; true means at least one
    // download or extraction failed.
    this.gameObject.SendMessage ("syncCompleted", syncError);
		}

		public static bool isDownloadNeeded(StampInfo pack)
		{
    // Built-in packs never need a download; any other pack does if its pack image or any of its
    // stamp images is missing for the current locale.
    if (pack.PkgID > PACKAGE_ID_INCLUDED_IN_BINARY) {
        string localFilePath = getPackFilePath(pack.PkgID, pack.PkgVersion
            , GetPackLocale (pack));

        if (!File.Exists (localFilePath)) {
            return true;
        }
    
        for (int i = 0; i < pack.Stamp.Length; i++) {
            StampItem stamp = pack.Stamp [i];
                
            localFilePath = StampCacheManager.getStampFilePath (stamp.StampID
                , stamp.StampVersion, GetPackLocale (pack));
            
            if (!File.Exists (localFilePath)) {
                return true;
            }
        }
    }
			return false;
		}

		public static bool isDownloadNeeded(StampInfo[] packList)
		{
    // A null list means nothing to fetch.
    if (packList == null) {
        return false;
    }

    for (int i = 0; i < packList.Length; i++) {
        StampInfo pack = packList [i];

        if (isDownloadNeeded (pack)) {
            return true;
        }
    }
			
			return false;
		}

		public void startSync(StampInfo[] oldPackList, StampInfo[] newPackList)
		{
				// Resets the shared queue state, so the first download queued below gets index 0
				// and runs first.
				downloadCounter = 0;
				currentDownloadIndex = 0;
				syncError = false;
				
				// IDs of packs already known before this sync.
				HashSet<int> oldPackIdList = new HashSet<int> ();

				if (oldPackList != null) {
				    for (int i = 0; i < oldPackList.Length; i++) {
				        oldPackIdList.Add (oldPackList [i].PkgID);
				    }
				}
				
    for (int i = 0; i < newPackList.Length; i++) {
			    StampInfo newPack = newPackList [i];
			    
	       	if (newPack.PkgID <= PACKAGE_ID_INCLUDED_IN_BINARY) {
	       	    continue;
	       	}
	       	
	       	// pack以下をdlする。
	       	if (!oldPackIdList.Contains (newPack.PkgID)) {
	       	    // A pack that is not in the old list and is missing any image is fetched as one
	       	    // zip holding all of its images.
	       	    if (isDownloadNeeded (newPack)) {
		           	    string locale = GetPackLocale(newPack);
				
			           	// Passes the counter's current value as the queue index, then increments
			           	// the counter to track pending work.
			           	StartCoroutine(StartZipDownload(downloadCounter++, newPack.PkgID, locale));
			       	}
			   	} else {
			   	    // pack以下で無い場合、個別のスタンプ・パックのダウンロード
			   	    string localFilePath = getPackFilePath(newPack.PkgID, newPack.PkgVersion
			   	        , GetPackLocale (newPack));
			   	    
			   	    // For a pack already known, the pack image and each missing stamp image are
			   	    // queued as separate PNG downloads.
			   	    if (!File.Exists (localFilePath)) {
			   	        string url = getHttpPackFilePath(newPack.PkgID, newPack.PkgVersion
			   	            , GetPackLocale (newPack));

			   	        StartCoroutine(StartPngDownload(downloadCounter++, url, localFilePath));
			   	    }
			   	    
				     	for (int j = 0; j < newPack.Stamp.Length; j++) {
					     	 	  StampItem stamp = newPack.Stamp[j];
					     	 	
					     	 	  localFilePath = getStampFilePath(stamp.StampID, stamp.StampVersion
					     	 	      , GetPackLocale (newPack));
					     	 	  
					     	 	  if (!File.Exists (localFilePath))	{
					         	    string url = getHttpStampFilePath(stamp.StampID, stamp.StampVersion
					         	        , GetPackLocale (newPack));
					         	    
					         	    StartCoroutine(StartPngDownload(downloadCounter++, url, localFilePath));
						       		}
					     	}
				 	}
    }
				
    // Started after all downloads are queued, so the counter already holds the full total.
    StartCoroutine(CheckDownloadCompleted());
		}

		//ZipFileを解凍するメソッド
		public void ExtractZipFile(string archiveFilenameIn, string password, string outFolder)
		{
				// Extracts each file entry into outFolder, keeping its relative path; directory
				// entries are skipped, and a password is set only when a non-empty one is given.
				ZipFile zf = null;
				
				try {
				    FileStream fs = File.OpenRead(archiveFilenameIn);
				    zf = new ZipFile(fs);
				    
						if (!String.IsNullOrEmpty(password)) {
						    zf.Password = password; // AES encrypted entries are handled automatically
						}
						
						// Ending the root with a separator keeps the prefix check below from
						// matching a sibling folder, e.g. root ".../ja/" does not match
						// ".../jax/a.png".
						string rootPath = Path.GetFullPath(outFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
						foreach (ZipEntry zipEntry in zf) {
								if (!zipEntry.IsFile) {
				            //ディレクトリは無視
				            continue;
				        }
				        //エントリ名取得
				        String entryFileName = zipEntry.Name;
				
				        byte[] buffer = new byte[4096];
				
				        //解凍
				        Stream zipStream = zf.GetInputStream(zipEntry);
				
				        //ファイルパス作成
				        String fullZipToPath = Path.Combine(outFolder, entryFileName);
				        // Entries that resolve outside outFolder, such as "../x.png", are skipped
				        // and their stream is closed.
				        if (!Path.GetFullPath(fullZipToPath).StartsWith(rootPath)) {
				            zipStream.Close();
				            continue;
				        }
				
				        //親ディレクトリパス取得
				        string directoryName = Path.GetDirectoryName(fullZipToPath);
				        if (directoryName.Length > 0) {
				            //なかったら親ディレクトリ作成
				            //あったら上書き(特に何も表示が無い)
				            Directory.CreateDirectory(directoryName);
				        }
				
				        //ファイルエントリの解凍
				        using (FileStream streamWriter = File.Create(fullZipToPath))
				        {
				            StreamUtils.Copy(zipStream, streamWriter, buffer);
				        }
				    }
				} finally {
				    if (zf != null) {
				        // Making the zip the stream owner lets Close also close the FileStream
				        // opened above.
				        zf.IsStreamOwner = true; // Makes close also shut the underlying stream
				        zf.Close(); // Ensure we release resources
				    }
				}

		}

		// 何故かpackのlocalisednamesがhashtableになっているのでそこからlocaleを取得する。。。
		private static string GetPackLocale(StampInfo temp)
		{
				// English, Japanese and Korean look up "en", "ja" or "ko" in the pack's table; any
				// other language, a missing key or a null table gives "ja".
				Hashtable hashTable = temp.LocaleHashTable;
				
				NmLang currLang = LangManager.GetCurrentLanguage();
				
				if (currLang == NmLang.en) {
				    return GetValueFromHashTable(hashTable, "en");
				} else if (currLang == NmLang.ja) {
				    return GetValueFromHashTable(hashTable, "ja");
				} else if (currLang == NmLang.ko) {
				    return GetValueFromHashTable(hashTable, "ko");
				} else {
				    return "ja";
				}
		}
		
		private static string GetValueFromHashTable(Hashtable hashTable, string key)
		{
				if (hashTable != null) {
				    foreach (DictionaryEntry entry in hashTable) {
				        // Keys are compared as strings and the first match's value is returned.
				        if (key.Equals(entry.Key.ToString())) {
				            return entry.Value.ToString();
				        }
				    }
				}
				
				return "ja";
		}

		public static StampItem getPackFromStampId (StampInfo[] packList, int stampId)
		{
    // Returns the matching stamp item, not its pack: the first stamp with that ID, searching packs
    // in order, or null when none matches or the list is null.
    if (packList != null) {
        for (int i = 0; i < packList.Length; i ++) {
            StampInfo pack = packList[i];

            for (int j = 0; j < pack.Stamp.Length; j ++) {
                StampItem stamp = pack.Stamp[j];
            
                if (stamp.StampID == stampId)
                    return stamp;
                }
        }
    }
			
			return null;
		}

		public void validateTexture (StampItem stamp)
		{
    if (stamp.TxtrLnk == null || !loadedTextureList.Contains (stamp.TxtrLnk)) {
        loadStampImage (stamp);

        if (stamp.TxtrLnk.Txtr == null) {
            StartCoroutine (loadWebTexture (stamp));
        }
    }
		}

		public void validateTexture (StampInfo pack)
		{
    if (pack.TxtrLnk == null || !loadedTextureList.Contains (pack.TxtrLnk)) {
        loadPackImage (pack);
        
        if (pack.TxtrLnk.Txtr == null) {
            StartCoroutine (loadWebTexture (pack));
        }
    }
		}

    private IEnumerator loadWebTexture(StampItem stamp)
    {
    // WebLnk is null when the texture came from Resources or was not found; yielding null then
    // just waits one frame, and the null check skips the assignment.
    WWW www = stamp.TxtrLnk.WebLnk;

    yield return (www);

    if ((www != null) && string.IsNullOrEmpty(www.error))
        {
        stamp.TxtrLnk.Txtr = www.texture;
        }
		}

    private IEnumerator loadWebTexture(StampInfo pack)
    {
    WWW www = pack.TxtrLnk.WebLnk;
    
    yield return (www);

    if ((www != null) && string.IsNullOrEmpty(www.error))
        {
         pack.TxtrLnk.Txtr = www.texture;
        }
		}

		void OnDestroy()
		{
    Debug.Log ("StampCacheManager onDestroy called.....");

    // Textures made by WWW are destroyed explicitly and every link is cleared; UnloadUnusedAssets
    // then frees Resources-loaded textures that nothing still references.
    foreach (StampTextureLink txtrLnk in loadedTextureList) {
        if (txtrLnk != null) {
            if ((txtrLnk.WebLnk != null) && (txtrLnk.WebLnk.texture != null)) {
                Destroy (txtrLnk.WebLnk.texture);
            }
            
            txtrLnk.Txtr = null;
            txtrLnk.WebLnk = null;
        }
    }

    Resources.UnloadUnusedAssets();
		}
}
