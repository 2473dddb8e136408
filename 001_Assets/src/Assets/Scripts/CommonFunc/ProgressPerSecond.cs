/*
 * Tracks a 0-to-1 progress over timeOfTask seconds that can be started, paused, resumed, reversed
 * and stopped; StartTask, PauseTask and ReverseTask set the clock fields, LateUpdate turns elapsed
 * time into nowProgress each frame, and derived classes hook in through the protected virtual
 * Internal methods.
 */
using UnityEngine;	// Unity系
using System;   // C#系
using System.Collections.Generic;
using System.Linq;	// LINQ(C#3.0以降)

/// <summary>
/// 1フレーム毎の経過時間を加算した0～1の値を管理するクラス
/// </summary>
public class ProgressPerSecond : MonoBehaviour
{
    /// <summary>
    /// Awakeにスタートプログレスを行うかどうか
    /// </summary>
    public bool StartTaskOnAwake;
    /// <summary>
    /// 動作時間。
    /// </summary>
    public float timeOfTask;

    // 1フレーム毎の経過時間を加算
    private float startTime;
    // 一時停止された時の値
    private float pauseStartTime;
    // 逆から進行し始まった時の値
    private float reverseStartTime;

    /// <summary>
    /// 実行中の可否を指します。true:実行中
    /// </summary>
    public bool isRunning { get; private set; }
    /// <summary>
    /// 一時停止中の可否を指します。true:一時停止中
    /// </summary>
    public bool isPausing { get; private set; }
    /// <summary>
    /// 逆から進行中の可否を指します。true:逆から進行中
    /// </summary>
    public bool isReversing { get; private set; }
    /// <summary>
    /// プログレスが完了した場合にTrue
    /// </summary>
    public bool isCompleted { get; private set; }
    /// <summary>
    /// 現在の経過を0～1で取れます。
    /// </summary>
    public float nowProgress { get; private set; } // 今の経過値。

    // 一気に全部作る

    public static T Create<T>(string newPPSName, float time, Transform parentObject) where T : ProgressPerSecond
    {
        // AddComponent runs Awake at once, before the name, parent or timeOfTask are set here.
        T instance = new GameObject().AddComponent<T>() as T;

        if (!string.IsNullOrEmpty(newPPSName))
            instance.name = newPPSName;

        // A null or destroyed parent leaves the object at the scene root.
        if (parentObject)
            instance.transform.parent = parentObject;

        instance.timeOfTask = time;
        return instance;
    }

    // 名前を指定して作る。
    public static T New<T>(string newPPSName) where T : ProgressPerSecond
    {
        return Create<T>(newPPSName, 0, null);
    }

    // 親を指定して作る。
    public static T New<T>(Transform parentObject) where T : ProgressPerSecond
    {
        return Create<T>(null, 0, parentObject);
    }

    // タスクの時間を指定して作る。
    public static T New<T>(float time) where T : ProgressPerSecond
    {
        return Create<T>(null, time, null);
    }

    public static T New<T>() where T : ProgressPerSecond
    {
        return Create<T>(null, 0, null);
    }

    /// <summary>
    /// For components made by Create the flag is still false here, so only a value set in the
    /// Inspector starts the task on Awake.
    /// </summary>
    void Awake()
    {
        if (StartTaskOnAwake)
            StartTask();
    }
    private bool runTestCoroutine = false;
    void Start()
    {
        if (runTestCoroutine)
            StartCoroutine(testC());
    }
    IEnumerator<WaitForSeconds> testC()
    {
        yield return new WaitForSeconds(2.0f);
        ReverseTask();
        yield return new WaitForSeconds(2.0f);
        StartTask();
        yield return new WaitForSeconds(2.0f);
        StopTask();
    }

    /// <summary>
    /// 非同期更新
    /// </summary>
    void Update()
    {
        print(isRunning + ":" + nowProgress);

    }

    /// <summary>
    /// プログレスタスクの開始
    /// </summary>
    public void StartTask()
    {
        if (isPausing)
        {
            // pauseStartTime holds the elapsed seconds at pause, so moving startTime back by it
            // resumes where it stopped: started at 10, paused at 13, resumed at 20 gives startTime
            // 17 and elapsed 3.
            startTime = Time.time - pauseStartTime;
        }
        else
        {
            startTime = Time.time;
            // A zero duration finishes at once: progress is 1 and the first LateUpdate marks it
            // completed.
            if (timeOfTask == 0)
            {
                nowProgress = 1;
            }
            else
            {
                nowProgress = 0; //値を戻してからスタートしてます。
            }
        }

        isRunning = true;
        isCompleted = false;
        isPausing = false;

        InternalStartTask();
    }
    /// <summary>
    /// プログレスを管理するために、更新中は常に値を更新し続ける
    /// </summary>
    void LateUpdate()
    {
        if (!isRunning)
            return;

        // While paused the clock keeps running but nothing is read; StartTask compensates on
        // resume.
        if (isPausing)
            return;

        float value;

        if (isReversing)
        {
            // timeOfTask - reverseStartTime is the elapsed time e0 at reversal, so value = 2*e0 -
            // elapsed starts at e0 and falls by one per second; with timeOfTask 4 reversed at
            // elapsed 3, elapsed 5 gives value 1 and progress 0.25.
            value = (timeOfTask - reverseStartTime) * 2 - (Time.time - startTime);
            if (value <= 0)
                value = 0;
        }
        else
        {
            value = Time.time - startTime; // 経過時間を取得
            // Clamped so progress stops at exactly 1.
            if (value >= timeOfTask)  // 経過時間がタスク時間を超えた。
            {
                value = timeOfTask;
            }
        }

        // With zero duration nowProgress keeps the value StartTask set.
        if (timeOfTask != 0)
        {
            nowProgress = value / timeOfTask;
        }

        // Reaching the end in the current direction stops the task and sets isCompleted;
        // InternalUpdateTask still runs once for that final value.
        if (isReversing)
        {
            if (nowProgress <= 0)
            {
                nowProgress = 0;
                isRunning = false;
                isCompleted = true;
            }
        }
        else
        {
            if (nowProgress >= 1)
            {
                nowProgress = 1;
                isRunning = false;
                isCompleted = true;
            }
        }

        InternalUpdateTask();
    }

    /// <summary>
    /// プログレスを一時停止します。
    /// </summary>
    public void PauseTask()
    {
        isPausing = true;

        // Stores elapsed seconds, not a time stamp, for StartTask to resume from.
        pauseStartTime = Time.time - startTime;

        InternalStartTask();
    }
    /// <summary>
    /// プログレスを逆から始めます。
    /// </summary>
    public void ReverseTask()
    {
        // Stored as timeOfTask minus elapsed so LateUpdate can recover the elapsed time at
        // reversal; the clock itself is not reset.
        reverseStartTime = timeOfTask - (Time.time - startTime);

        isReversing = true;
    }

    /// <summary>
    /// プログレスを止めます。再開する場合はスタートからになります
    /// </summary>
    public void StopTask()
    {
        // Leaves nowProgress at its last value.
        isRunning = false;
        isCompleted = false;

        InternalStopTask();
    }

    //-----------------------
    // ビヘイビア
    //-----------------------
    protected virtual void InternalStartTask() { }
    protected virtual void InternalUpdateTask() { }
    protected virtual void InternalPauseTask() { }
    protected virtual void InternalStopTask() { }
}
