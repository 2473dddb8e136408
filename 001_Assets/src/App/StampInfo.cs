/*
 * Describes stamp packs. A StampInfo pack holds a title, version, type, price, locale names and
 * its array of StampItem entries. Each StampItem points back to its pack and carries an ID,
 * version, type, enabled flag and image size. StampTextureLink pairs a Unity WWW request with a
 * Texture2D and serves as the pack's display image and as each stamp's display and capture images.
 */
using System.Collections;
using UnityEngine;

namespace Numer0n.Core.App
{
	public class StampInfo
	{
		public StampInfo ()
		{
		}

		//スタンプパックNo
		public int PkgID{ get; set;}

		//スタンプパックタイトル
		public string PkgTitle{ get; internal set;}

		//スタンプパックのバージョン
		public int PkgVersion{ get; internal set;}

		//パッケージのタイプ
		public string PkgType{ get; set;}

		//価格
		public int PkgPrice{ get; internal set;}

		//スタンプの配列
		public StampItem[] Stamp{ get; set;}

		//対象ロケール
		public string Locale{ get; internal set;}

		//ロケールごとの名称
		public Hashtable LocaleHashTable{ get; set;}

		//表示画像テクスチャ
		public StampTextureLink TxtrLnk{ get; set;}
	}

	/// <summary>
	/// スタンプ情報
	/// </summary>
	public class StampItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public StampItem (StampInfo pack, int intStampID, int intStampVersion, string strStampType, bool boolIsEnable, int intWidth, int intHeight)
		{
			this.StampID = intStampID;
			this.StampVersion = intStampVersion;
			this.StampType = strStampType;
			this.IsEnable = boolIsEnable;
			this.StampWidth = intWidth;
			this.StampHeight = intHeight;
			// Only this constructor sets Pack, and nothing here adds the item to pack.Stamp, which
			// is assigned separately through its public setter.
			this.Pack = pack;
		}

		//スタンプID
		public int StampID { get; private set; }

		//スタンプのバージョン
		public int StampVersion{ get; private set; }

		//有効フラグ
		public bool IsEnable{ get; private set; }

		//スタンプ画像のwidth
		public int StampWidth{ get; private set; }

		//スタンプ画像のheight
		public int StampHeight{ get; private set; }

		//スタンプの所属しているパッケージ情報
		public StampInfo Pack { get; private set; }

		//タイプ ex)NORMAL,SPECIAL
		public string StampType{ get; private set; }

		//表示画像テクスチャ
		public StampTextureLink TxtrLnk{ get; set;}

		//キャプチャ用の透明画像テクスチャ
		public StampTextureLink CapTxtrLnk{ get; set;}
	}

	public class StampTextureLink
	{
		/// <summary>
		/// Both members keep public setters, so the request and the texture can each be replaced
		/// after construction.
		/// </summary>
		public StampTextureLink (WWW WebLnk, Texture2D Txtr)
		{
			this.WebLnk = WebLnk;
			this.Txtr = Txtr;
		}

		public WWW WebLnk { get; set;}

		public Texture2D Txtr{ get; set;}
	}
}
