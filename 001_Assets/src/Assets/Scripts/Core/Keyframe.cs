/*
 * Plays a value of type T over time from keyframes added in time order. Add gives the previous
 * keyframe the new time and value as its end, Run records the start time, and GetNowValue moves a
 * forward-only index past finished keyframes before asking the current keyframe for its value.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 指定した時間で動く型を指定できるキーフレームアニメーション。
/// </summary>
/// <typeparam name="T">アニメーションの動く型。</typeparam>
public class KeyframeAnimation<T> {

	float startTime;

	List<KeyframeData<T>> keyframes = new List<KeyframeData<T>>();
	int nowKeyframeIndex;

	public KeyframeAnimation() {
	}

	public KeyframeAnimation(T defaultValue) {
		Add(0.0f, defaultValue);
	}

	KeyframeData<T> nowKeyframeData {
		get {
			return keyframes[nowKeyframeIndex];
		}
	}

	/// <summary>
	/// 時間を指定せずにキーフレームを追加するときの時間を取得するクラスを設定します。
	/// </summary>
	public CommonKeyframe commonFrame { get; set; }

	/// <summary>
	/// キーフレームデータの数が0以上ならTrue。
	/// </summary>
	public bool isAnimated { get { return keyframes.Count > 0; } }

	/// <summary>
	/// アニメーションが再生中ならTrue。
	/// </summary>
	public bool isRunning { get { return nowKeyframeIndex < keyframes.Count - 1; } }

	public void Add(float time, T value) {
		// A time of zero on a non-empty list replaces the first keyframe and skips the end-value
		// step; on an empty list it is appended.
		if (time == 0.0f && keyframes.Count > 0) {
			keyframes[0] = new KeyframeData<T>(time, value);
			return;
		} else {
			keyframes.Add(new KeyframeData<T>(time, value));
		}

		//2つ以上キーフレームが設定してあれば前のキーフレームにend値を設定（前のキーフレームを完了にする）
		if (keyframes.Count >= 2) {
			keyframes[keyframes.Count - 2].SetEndValue(time, value);
		}
	}

	/// <summary>
	/// CommonFrameを設定して呼ばないと動かない。
	/// </summary>
	public void Add(T value) {
		// This throws if commonFrame was never set.
		Add(commonFrame.nowTime, value);
	}

	public void Run() {
		startTime = Time.time;
		nowKeyframeIndex = 0;
	}

	public T GetNowValue() {
		float now = Time.time - startTime;

		// Only Run resets the index. With keyframes at 0, 1 and 2 and 1.5 seconds elapsed, it
		// moves from 0 to 1 once 1.5 is past the first keyframe's end time. An empty list throws
		// at the index lookup.
		while (true) {
			if (nowKeyframeIndex >= keyframes.Count - 1) {
				break;
			}
			else if(now > nowKeyframeData.GetEndTime()){
				nowKeyframeIndex++;
			}else {break;}
		}
		

		return nowKeyframeData.GetNowValue(now);
	}
}

public class CommonKeyframe {

	public CommonKeyframe() {
	}

	public float nowTime { get; private set; }

	public void SetTime(float time) {
		nowTime = time;
	}
}
