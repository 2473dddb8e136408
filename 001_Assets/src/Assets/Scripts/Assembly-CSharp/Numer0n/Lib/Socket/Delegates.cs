namespace Numer0n.Lib.Socket
{
    //----------------------------------------
    // イベントハンドラの型定義
    //----------------------------------------
    /// <summary>非同期切断イベント</summary>
    public delegate void AsyncDisconnectEventHandler(object source);

    /// <summary>非同期受信イベント</summary>
    public delegate void AsyncReceiveEventHandler(object source, Numer0nAsyncReceiveEventArgs e);

    /// <summary>管理下の非同期切断イベント</summary>
    public delegate void ManagedAsyncDisconnectEventHandler(object source, Numer0nManagedAsyncDisconnectEventArgs e);

    /// <summary>管理下の非同期受信イベント</summary>
    public delegate void ManagedAsyncReceiveEventHandler(object source, Numer0nManagedAsyncReceiveEventArgs e);

    /// <summary>ソケットサーバ接続受付イベント</summary>
    public delegate void SocketServerAcceptEventHandler(object source, Numer0nSocketServerAcceptEventArgs e);
}
