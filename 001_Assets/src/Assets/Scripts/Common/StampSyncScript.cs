using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// スタンプライブラリの同期
/// StampCacheManagerと同じGameObjectに付ける。スタンプショップのバージョンが変わったとき(またはライブラリ未取得のとき)
/// SyncStampLibraryでスタンプ一覧を取得してNumer0nApp.StampInfoに設定し、StampCacheManagerでパックをダウンロード・解凍する
/// 完了はStampCacheManagerからsyncCompletedで通知される
/// </summary>
public class StampSyncScript : MonoBehaviour
{
    StampCacheManager stampCacheManager;
    Numer0nSetting comNmSetting;
    SyncStampLibrary syncStampLibrary;

    /// <summary>
    /// 同期が終わったか
    /// </summary>
    public bool IsDone { get; private set; }

    // Awakeメソッド
    void Awake()
    {
        stampCacheManager = GetComponent("StampCacheManager") as StampCacheManager;
        comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
    }

    // Startメソッド
    void Start()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        if (app.StampInfo != null && app.PlayerInfo.StampShopVersion == comNmSetting.StampShopVersion)
        {
            IsDone = true;
            return;
        }
        syncStampLibrary = new SyncStampLibrary();
        syncStampLibrary.DownloadStampJSON(app.PlayerInfo.UserID);
    }

    // Updateメソッド
    void Update()
    {
        if (syncStampLibrary == null || !syncStampLibrary.IsDone)
        {
            return;
        }
        string strJSON = syncStampLibrary.GetStampJSON;
        syncStampLibrary.Dispose();
        syncStampLibrary = null;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
        StampInfo[] newPackList = app.GetStampLibraryInfo(strJSON);
        if (newPackList == null)
        {
            Debug.Log("Stamp library not loaded: " + strJSON);
            IsDone = true;
            return;
        }
        StampInfo[] oldPackList = app.StampInfo;
        app.StampInfo = newPackList;
        stampCacheManager.startSync(oldPackList, newPackList);
    }

    // StampCacheManagerからのダウンロード完了通知
    void syncCompleted(bool syncError)
    {
        if (!syncError)
        {
            comNmSetting.StampShopVersion = Numer0nSystem.Numer0nApp.PlayerInfo.StampShopVersion;
        }
        IsDone = true;
    }
}
