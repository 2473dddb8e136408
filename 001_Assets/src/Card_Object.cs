/*
 * Represents one number card on the battle table. It stores the card's digit and swaps textures on
 * its face and frame renderers from the shared Effects.CardEffects set. Movement, angle, flipping
 * and alpha are left to the four component fields. Every renderer access is skipped when that
 * renderer is null, so a card without a back or frame still works.
 */
using UnityEngine;

/// <summary>
/// バトルテーブル上の数字カード１枚
/// 動き（move）、角度（angle）、裏返し（reverse）、透明度（alpha）は部品のコンポーネントが行う
/// </summary>
public class Card_Object : MonoBehaviour {
	public Card_Object_Move move;
	public Card_Object_Angle angle;
	public Card_Object_Reverse reverse;
	public Card_Object_Alpha alpha;

	// 表面（数字）、裏面、枠のレンダラー
	public Renderer faceRenderer;
	public Renderer backRenderer;
	public Renderer frameRenderer;

	/// <summary>
	/// カードの数字
	/// </summary>
	public int number { get; private set; }

	/// <summary>
	/// 数字を設定し、表面に数字のテクスチャを貼る
	/// </summary>
	public void SetNumber(int n) {
		number = n;
		SetNumberTexture();
	}

	/// <summary>
	/// 表面に数字のテクスチャを貼る
	/// </summary>
	public void SetNumberTexture() {
		// The digit indexes numberTextures directly, so it must lie within that array. Before
		// SetNumber is called, number is 0.
		SetFaceTexture(Effects.CardEffects.numberTextures[number]);
	}

	/// <summary>
	/// 表面に空白のテクスチャを貼る
	/// </summary>
	public void SetBlankTexture() {
		SetFaceTexture(Effects.CardEffects.blankTexture);
	}

	/// <summary>
	/// 表面にハイ（5～9）かロー（0～4）のテクスチャを貼り、どちらかを返す
	/// </summary>
	public HighOrLow SetHighOrLowTexture() {
		// Digits 5 and up count as high and everything below, negatives included, as low; for
		// example, 7 sets the high texture and returns High.
		if (number >= 5) {
			SetFaceTexture(Effects.CardEffects.highTexture);
			return HighOrLow.High;
		}
		SetFaceTexture(Effects.CardEffects.lowTexture);
		return HighOrLow.Low;
	}

	/// <summary>
	/// 枠の色を設定する（0:赤 1:オレンジ 2:シアン）
	/// </summary>
	public void SetFrameTexture(int color) {
		if (frameRenderer == null) {
			return;
		}
		switch (color) {
		case 0:
			frameRenderer.material.mainTexture = Effects.CardEffects.redFrameTexture;
			break;
		case 1:
			frameRenderer.material.mainTexture = Effects.CardEffects.orangeFrameTexture;
			break;
		// Any value other than 0 or 1 selects the cyan frame.
		default:
			frameRenderer.material.mainTexture = Effects.CardEffects.cyanFrameTexture;
			break;
		}
	}

	/// <summary>
	/// カード全体の表示・非表示
	/// </summary>
	public void SetVisible(bool visible) {
		SetFaceVisible(visible);
		SetBackVisible(visible);
		if (frameRenderer != null) {
			frameRenderer.enabled = visible;
		}
	}

	/// <summary>
	/// 表面の表示・非表示
	/// </summary>
	public void SetFaceVisible(bool visible) {
		if (faceRenderer != null) {
			faceRenderer.enabled = visible;
		}
	}

	/// <summary>
	/// 裏面の表示・非表示
	/// </summary>
	public void SetBackVisible(bool visible) {
		if (backRenderer != null) {
			backRenderer.enabled = visible;
		}
	}

	private void SetFaceTexture(Texture2D texture) {
		if (faceRenderer != null) {
			faceRenderer.material.mainTexture = texture;
		}
	}
}
