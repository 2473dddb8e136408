/*
 * Shows another player's profile in a GUIWindow: the window size, images, stat labels and an OK
 * button are built in Start. Open, which needs those fields and so must come after Start, fills
 * them from a PlayerInfo and opens the window. The opponent icon loads through UserIconImage, and
 * WindowUpdate applies it once it is done. WindowUpdate also closes the window when OK is clicked.
 */
using Numer0n.Core.App;
using Numer0n.Effect.GUI;
using UnityEngine;
using static Effects;

public class OpponentProfileScript : GUIWindow
{
		// アイコン	
		private UserIconImage opponentIcon;
		/// <summary>
		/// Marks whether the loaded icon has been copied to the thumbnail; Open resets it so each
		/// opponent's icon is applied exactly once.
		/// </summary>
		private bool isIconLoaded;

		// 画像系
		private GUITextureInfo windowTextureInfo;		// ウィンドウ画像
		private GUITextureInfo profileTextureInfo;		// プロフィール画像(VSバナー)
		private GUITextureInfo thumbnailTextureInfo;	// ユーザーのアイコン
		private GUITextureInfo titleIcomTextureInfo;	// 称号アイコン
		private GUITextureInfo titleNameTextureInfo;	// 称号名		

		// テキスト系
		// ・ユーザー名
		// ・レベル
		// ・対戦記録
		// ・勝利記録
		// ・勝利率
		// ・ランキング
		// ・獲得チップの総数
		private GUILabelInfo userNameLabelInfo;
		private GUILabelInfo levelLabelInfo;
		private GUILabelInfo battleRecordsLabelInfo;
		private GUILabelInfo winningRecordsLabelInfo;
		private GUILabelInfo winningRatesLabelInfo;
		private GUILabelInfo rankingLabelInfo;
		private GUILabelInfo totalAcquiredChipsLabelInfo;
		
		// OKボタン
		private GUIButtonInfo okButtonInfo;		// 閉じるボタン	

		//-------------------------------------
		// コンストラクタ
		//-------------------------------------
		public OpponentProfileScript()
		{
				// 処理なし		
		}
	
		void Start()
		{
				SetSize(607f, 738f);	// ウィンドウサイズの設定	
				SetDepth(-5);			// 描画順の設定		
		
				// アイコン(インスタンス化)		
				opponentIcon = new UserIconImage();

				// 以降配置したGUIの初期値におけるフォントの種類を指定しているもの
				GUIInfo.SetDefaultFont(FontEffects.size21);			
				
				// 画像系の初期化
				windowTextureInfo 		= this.RegisterGUIInfo(new GUITextureInfo(StyleName.MidWindow) );	// ウィンドウ画像
				profileTextureInfo		= this.RegisterGUIInfo(new GUITextureInfo(50f, 50f) );				// プロフィール画像(VSバナー)
				thumbnailTextureInfo	= this.RegisterGUIInfo(new GUITextureInfo(15f, 5.5f, 100f, 100f,	// ユーザーのアイコン
																			new GUIAnchor(HorizontalGUIAnchor.Left, VerticalGUIAnchor.Upper)));
				// Field name kept as written.
				titleIcomTextureInfo	= this.RegisterGUIInfo(new GUITextureInfo(50f, 59.5f, 150f, 150f));	// 称号アイコン
				titleNameTextureInfo	= this.RegisterGUIInfo(new GUITextureInfo(50f, 74.5f) );			// 称号名							
				
				
				// テキスト系の初期化
				Vector2 vec2Pos = new Vector2(86f, 6.8f);	// 配置位置
				// Each label sits 5.3 below the previous one, giving y = 6.8, 12.1, 17.4 and so on
				// down to 38.6 for the seventh label.
				float fltOffset = 5.3f;						// オフセット	
		
				// ユーザー名
				userNameLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("User Name", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));
				vec2Pos.y += fltOffset;
				
				// レベル表記
				levelLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("Level", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));
				vec2Pos.y += fltOffset;
				
				// 対戦記録
				battleRecordsLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("Battle Records", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));
				vec2Pos.y += fltOffset;	
				
				// 勝利記録
				winningRecordsLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("Winning Records", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));
				vec2Pos.y += fltOffset;					
				
				// 勝利率	
				winningRatesLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("Winning Rates", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));
				vec2Pos.y += fltOffset;				
				
				// ランキング
				rankingLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("Ranking", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));
				vec2Pos.y += fltOffset;				
				
				// 獲得したチップの総数
				totalAcquiredChipsLabelInfo = this.RegisterGUIInfo(new GUILabelInfo("Total Acquired Chips", vec2Pos,	
							new GUIAnchor(HorizontalGUIAnchor.Right)));	
																
				// OKボタン
				okButtonInfo = this.RegisterGUIInfo(new GUIButtonInfo(StyleName.OkButton, 50f, 85f) );				
		}
	
		//-------------------------------------
		// 開く
		//-------------------------------------
		public void Open(PlayerInfo playerInfo)
		{		
				// プロフィール画像の設定(VSバナー)
				profileTextureInfo.SetTexture(StyleName.VSProfile, true);
				
				// 相手情報のアイコンを設定		
				isIconLoaded = false;
				// The request is started here, and the texture is picked up later in WindowUpdate
				// when IsDone turns true.
				opponentIcon.GetIconTexture(playerInfo);

				// 称号情報
				// 称号IDが000でない場合
				if(! "000".Equals(playerInfo.LastTitle))
				{
						// int.Parse drops leading zeros, so a title ID of "012" loads
						// "title/icon/12". A non-numeric ID would throw here.
						titleIcomTextureInfo.SetTexture((Texture2D)Resources.Load("title/icon/" + int.Parse(playerInfo.LastTitle).ToString()), false);		
						// The name image is looked up under the current language folder, with the
						// same numeric ID.
						titleNameTextureInfo.SetTexture((Texture2D)Resources.Load(Effect.GetLanguage() + "/title/title/" + int.Parse(playerInfo.LastTitle).ToString()), true);	
				}
				// 000の時
				else
				{
						// 称号アイコン、称号名を削除
						titleIcomTextureInfo.DeleteTexture();
						// Clears both title images so nothing from a previously shown player
						// remains.
						titleNameTextureInfo.DeleteTexture();						
				}

				// 相手情報からプロフィールの内容を書き換え
				userNameLabelInfo.SetText(playerInfo.UserName);							// ユーザー名		
				levelLabelInfo.SetText(playerInfo.Level.ToString());					// レベル	
				battleRecordsLabelInfo.SetText(playerInfo.ConfrontCount.ToString());	// 対戦記録
				winningRecordsLabelInfo.SetText(playerInfo.WinCount.ToString());		// 勝利記録
				// Shows the rate with one truncated decimal and a percent sign, e.g. "77.7%".
				winningRatesLabelInfo.SetText(GetWinningRate(playerInfo.ConfrontCount, playerInfo.WinCount)  + "%");	// 勝利率
								
				// ランキングの設定
				if(playerInfo.Ranking == 0)
				{
						// A ranking of 0 is shown as "-".
						rankingLabelInfo.SetText("-");
				}
				else
				{
						rankingLabelInfo.SetText(playerInfo.Ranking.ToString());	
				}
				// 獲得チップの総数
				totalAcquiredChipsLabelInfo.SetText(playerInfo.TotalChipCount.ToString());				
				
				// 表示開始
				base.Open();	
		}	

		//-------------------------------------
		// 勝率の算出と表示変更
		// 引数1 : 対局数
		// 引数2 : 勝利数
		// 返り値: 小数点2桁目以下切り捨ての少数10.0表記の勝率
		//------------------------------------
		private float GetWinningRate(int battleRecords, int winningRecords)
		{
				// 対戦記録が0の時
				if(battleRecords == 0)
				{
						// Avoids dividing by zero for a player with no matches.
						return 0f;
				}

				// 勝率を取得
				float fltWinningRate = ( (float)winningRecords / (float)battleRecords) * 100;
				// 勝率に対して10倍にする
				float fltPower	     = 10f;
				fltWinningRate *= fltPower;
				// 関数のFloorを使って数値の切り捨てと、切り捨ての整数を取得
				fltWinningRate = Mathf.Floor(fltWinningRate);
				// 10で割って小数に戻す
                fltWinningRate /= fltPower;
				
				// Example: 7 wins of 9 gives 77.777…, times 10 is 777.77…, Floor gives 777, and
				// dividing by 10 returns 77.7.
				return fltWinningRate;
		}
	
		//-------------------------------------
		// ウィンドウ更新処理
		// このウィンドウが有効になっている場合のみ呼ばれる
		//-------------------------------------
		protected override void WindowUpdate ()
		{
				// OKボタンが押された時
				if (okButtonInfo.isClick) {
						// ダイアログボックス(this)を閉じる処理
						Close ();
				}

				// ユーザーのアイコンが取得できていないとき～取得できた時にユーザーのアイコンを書き換え
				if(opponentIcon.IsDone && !isIconLoaded)
				{
						// Runs only once per Open, after the asynchronous icon load reports done.
						thumbnailTextureInfo.SetTexture(opponentIcon.IconTexture, false);
						isIconLoaded = true;
				}					
		}			
}
