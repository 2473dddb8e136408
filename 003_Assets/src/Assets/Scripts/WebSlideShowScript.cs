/*
 * Runs a slide show of web images passed in through the SceneChanger's relay object.
 * LoadSlideCoroutine downloads them in order with WWW, NextImageCoroutine moves to the next
 * successfully loaded image, and OnGUI shows it full-width in a vertical scroll view that advances
 * on tap. The shared intIndex keeps downloads at most one image ahead of the one shown.
 * bolNextProc blocks a second advance while one is pending, and bolScroll, set by Update's swipe
 * tracking, keeps a scroll from counting as a tap. After the last image the scene changes to the
 * info's next scene, or to MainMenu if none is given.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Numer0n.Core;

public class WebSlideShowScript : MonoBehaviour
{
	public AudioSource gAudio;

	//コンポーネント
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;

	//表示情報
	private WebSlideShowInfo webSlideShowInfo;
	private WWW[] arrWWW;
	private Texture2D texImage;
	private int intIndex;
	private bool bolNextProc;

	//スクロール
	private Vector2 vecPosition;
	private Vector2 vecMoveVolume;
	private bool bolScroll;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		//コンポーネントの取得
		comSceneChanger = this.GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = this.GetComponent("Numer0nSetting") as Numer0nSetting;
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start()
	{
		//音楽
		gAudio.audio.mute = !comNmSetting.EnableBGM;

		//表示情報の取得
		//スクリプト間受け渡しデータ
		webSlideShowInfo = comSceneChanger.RelayObject as WebSlideShowInfo;
		comSceneChanger.RelayObject = null;
		arrWWW = new WWW[webSlideShowInfo.Count];
		// Starts at -1 so the first NextImageCoroutine step lands on image 0.
		intIndex = -1;
		texImage = null;
		bolScroll = false;

		//画像
		StartCoroutine(LoadSlideCoroutine());
		StartCoroutine(NextImageCoroutine());
	}
	/// <summary>
	/// 画像を取得する
	/// </summary>
	private IEnumerator<WaitForSeconds> LoadSlideCoroutine()
	{
		// Example: with intIndex 0, images 0 and 1 may load, but i = 2 waits until intIndex
		// reaches 1.
		for (int i = 0; i < webSlideShowInfo.Count; i++)
		{
			//前に表示している画像より先を取得するな
			while (intIndex + 1 < i)
				yield return new WaitForSeconds(0);
			//通信
			arrWWW[i] = new WWW(webSlideShowInfo[i]);
			//待機
			while (!arrWWW[i].isDone)
				yield return new WaitForSeconds(0);
		}
	}
	/// <summary>
	/// 次の画像を表示する
	/// </summary>
	private IEnumerator<WaitForSeconds> NextImageCoroutine()
	{
		bolNextProc = true;
		Numer0nSystem.StartIndicator();

		do
		{
			// Failed downloads leave bolNextProc set, so the loop moves on to the following image.
			intIndex++;
			if (arrWWW.Length <= intIndex)
			{
				//すべて表示したら次のシーンへ
				string strNextSceneName = webSlideShowInfo.NextSceneName;
				if (string.IsNullOrEmpty(strNextSceneName))
					strNextSceneName = "MainMenu";
				comSceneChanger.Change(strNextSceneName);
				yield break;
			}
			//待機
			while (arrWWW[intIndex] == null || !arrWWW[intIndex].isDone)
				yield return new WaitForSeconds(0);
			//エラーが出たら表示しない
			if (string.IsNullOrEmpty(arrWWW[intIndex].error))
			{
				//すでに画像が表示されていたら削除
				if (texImage != null)
				{
					Destroy(texImage);
				}
				//表示用に取得
				texImage = arrWWW[intIndex].texture;
				bolNextProc = false;
			}
		} while (bolNextProc);

		Numer0nSystem.StopIndicator();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update()
	{
		//スクロール処理
		if (Input.touchCount > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Began ||
				Input.touches[0].phase == TouchPhase.Moved)
			{
				//移動量の取得
				vecMoveVolume = CommonFunc.GetSwipeVolume(new Rect(0, 0,
					CommonFunc.ClientWidth, CommonFunc.ClientHeight));
				//移動したかだけ確認したい
				if (vecMoveVolume.y != 0)
					bolScroll = true;
			}
		}
		//移動量分反映
		vecPosition += vecMoveVolume;
		//移動量を適正化
		vecMoveVolume.Scale(new Vector2(0.8f, 0.8f));
		//移動量が微小なら
		if ((Input.touchCount == 0) && (Math.Abs(vecMoveVolume.y) < 0.1f))
		{
			// Momentum decays by a factor of 0.8 per frame (10, 8, 6.4 …). Once no finger is down
			// and vertical movement drops below 0.1, it stops and taps count again.
			vecMoveVolume.y = 0;
			bolScroll = false;
		}
	}

	/// <summary>
	/// GUI表示
	/// </summary>
	private void OnGUI()
	{
		//画面補正行列
		GUI.matrix = CommonFunc.GetClientMatrix();
		//フォーマットずらし防止
		GUI.skin.horizontalScrollbar = null;
		GUI.skin.horizontalScrollbarThumb = null;
		GUI.skin.verticalScrollbar = null;
		GUI.skin.verticalScrollbarThumb = null;

		//表示中の画像がある
		if (texImage != null)
		{
			//表示範囲計算
			Rect rect = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight);
			// The scroll content is at least one screen tall and grows to the texture's height, so
			// the image is stretched to client width and to that height.
			int intHight = CommonFunc.ClientHeight < texImage.height ?
				texImage.height : CommonFunc.ClientHeight;
			Rect scrollRect = new Rect(0, 0, CommonFunc.ClientWidth, intHight);
			//スクロール開始
			vecPosition = GUI.BeginScrollView(rect, vecPosition, scrollRect);

				//画像
				int drawHight = (intHight < texImage.height ?
					texImage.height : intHight);
				GUI.DrawTexture(new Rect(0, 0, CommonFunc.ClientWidth, drawHight),
					texImage, ScaleMode.StretchToFill);

			//スクロール終了
			GUI.EndScrollView();

			//画像を押したら
			if (GUI.Button(new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight), string.Empty, GUIStyle.none))
			{
				//画像の読み込みも画像の切り替え処理の最中ではない
				if (!bolNextProc && !bolScroll)
					StartCoroutine(NextImageCoroutine());
			}
		}
	}

	/// <summary>
	/// オブジェクトを破棄する
	/// </summary>
	private void OnDestroy()
	{
		// Releases every download and the shown texture, then language resources and unused
		// assets.
		for (int i = 0; i < arrWWW.Length; i++)
		if (arrWWW[i] != null) arrWWW[i].Dispose();
		if (texImage != null)
		{
			Destroy(texImage);
			texImage = null;
		}
		LangManager.ReleaseAll();
		Resources.UnloadUnusedAssets();
	}
}
