/*
 * On Awake, loads the clip named audioName from the Resources Sound folder into this object's
 * AudioSource.
 */
using UnityEngine;

public class SetResourceAudio : MonoBehaviour
{
	public string audioName;

	// 初期化
	void Awake()
	{
		GetComponent<AudioSource>().clip = Resources.Load("Sound/" + audioName) as AudioClip;
	}
}
