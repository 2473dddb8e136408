// スクロールの向き
// FreeScrollManager の中の ScrollDirection と同じもの (PageScrollManagerScript ほか、FreeScrollManager の外のクラスは名前だけで使う)
global using ScrollDirection = FreeScrollManager.ScrollDirection;
