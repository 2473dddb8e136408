/*
 * Only holds public references to a camera and its effect components; it runs no logic itself.
 */
using UnityEngine;

public class Camera_Effects : MonoBehaviour
{
	public Camera mainCamera;// メインカメラ
	public Camera_Root_Rotate cameraRoot;//カメラルートオブジェクトのエフェクト
	
	public Camera_FadeIn fadeIn;//フェードインのエフェクト
	public Camera_FadeOut fadeOut;//フェードアウトのエフェクト

	public TranslateBehavior move;//Transformの変化をするエフェクト
}
