//---------------------------------
//--  LangManagerのusing先        --
//---------------------------------
// LangManager.cs(とStampCacheManager.cs)は P31RestKit と ICSharpCode.SharpZipLib.Zip を
// usingしているが、どちらのメンバーも使っていない。
// ライブラリ(Prime31 / SharpZipLib)が無くてもusingが解決できるよう、空の名前空間を宣言する。
// (名前空間の宣言は何か所にあっても衝突しない)

namespace P31RestKit
{
}

namespace ICSharpCode.SharpZipLib.Zip
{
}
