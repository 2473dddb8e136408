/*
 * Shows the frame cards in one of two ways, chosen by the flag given to StartEffect. For the enemy
 * it only darkens the screen with the fade plane and ends. For the player it hides the faces and
 * places each frame card at its view position. It then bobs the card picked by SetFrameIndex up
 * and down until that index is set negative.
 */
using UnityEngine;

/// <summary>
/// カードを回転させてめくる
/// </summary>
public class Common_ViewFrames : EffectBehavior {
	private bool enemyFlag;				//相手のターンかどうか
	/// <summary>
	/// Selects which entry of frameMyCards bobs; while bobbing it must stay 0, 1 or 2, matching the
	/// size of the x table.
	/// </summary>
	private int frameIndex = 1;			//カードに使用するフレーム(A&D&C)

	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="eF">相手のターン？</param>
	public void StartEffect(bool eF) {
		enemyFlag = eF;
		BaseStartEffect();
	}

	public void SetFrameIndex(int index) {
		frameIndex = index;
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override System.Collections.Generic.IEnumerator< UnityEngine.WaitForSeconds > InternalMainCoroutine() {
		if (enemyFlag) {
			var fadePlane = Effects.CameraEffects.fadeOut.fadePlane;
			Vector3 fadePlaneNewPos = new Vector3(fadePlane.transform.localPosition.x, fadePlane.transform.localPosition.y, 0.2887889f);
			fadePlane.transform.localPosition = fadePlaneNewPos;
			fadePlane.material.SetFloat("_Alpha", 0.8f);
			fadePlane.enabled = true;
			yield return new WaitForSeconds(0.0f);
		}else {
			Effects.CardEffects.FaceVisibles(Effects.CardEffects.frameMyCards, false);
			for(int i=0;i<Effects.CardEffects.digitCount;i++) {
				Card_Object viewCard = Effects.CardEffects.frameMyCards[i];
				float nowTime = 0.0f;
				viewCard.angle.ToAngle(-Effects.CardEffects.viewCardPosition.localEulerAngles.x, nowTime);
				viewCard.move.MoveTo(Effects.CardEffects.viewCardPositions[i].position, nowTime);
				while (viewCard.angle.isRunning || viewCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }
			}

			//矢印の上下
			float[] x = new float[] { -0.04f, 0.0f, 0.041f };
			bool bolArrowUp = false;
			float maxY = 0.14f;
			float minY = 0.135f;
			float arrowDeltaY = maxY;
			// Every 0.1 s the height steps by 0.001 between 0.135 and 0.14, reversing at each end:
			// starting at 0.14 it falls five steps to 0.135, then climbs back. Calling
			// SetFrameIndex with a negative value ends the loop.
			while (frameIndex >= 0) {
				yield return new WaitForSeconds(0.1f);
				if (bolArrowUp) {
					arrowDeltaY += 0.001f;
				}else {
					arrowDeltaY -= 0.001f;
				}
				if (arrowDeltaY >= maxY) {
					bolArrowUp = false;
					arrowDeltaY = maxY;
				}
				if (arrowDeltaY <= minY) {
					bolArrowUp = true;
					arrowDeltaY = minY;
				}
				if (frameIndex >= 0) {
					Vector3 viewCardNewPos = new Vector3(x[frameIndex], arrowDeltaY, -0.058f);
					Vector3 viewCardNewScale = new Vector3(0.03f, 0.03f, 0.03f);
					Effects.CardEffects.frameMyCards[frameIndex].transform.localPosition = viewCardNewPos;
					Effects.CardEffects.frameMyCards[frameIndex].transform.localScale = viewCardNewScale;
					Effects.CardEffects.HighLowEffectStart(frameIndex);
				}
			}
			Effects.CardEffects.FaceVisibles(Effects.CardEffects.frameMyCards, false);
		}
	}

}
