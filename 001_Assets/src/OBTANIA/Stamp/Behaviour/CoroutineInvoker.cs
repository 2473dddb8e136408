/*
 * Makes StartCoroutine public; its StopCoroutine stops every coroutine this component started.
 */
using System.Collections;
using UnityEngine;

public class CoroutineInvoker : MonoBehaviour {

    // コルーチンのキック
    public Coroutine StartCoroutine(IEnumerator routine) {
        return base.StartCoroutine(routine);
    }

    // 終了する
    public void StopCoroutine() {
        base.StopAllCoroutines();
    }

}
