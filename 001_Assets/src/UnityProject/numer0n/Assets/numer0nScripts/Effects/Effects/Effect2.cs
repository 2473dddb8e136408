/*
 * Runs item effects as coroutines on one hidden GameObject, created on first use, so a static
 * class can start coroutines without a MonoBehaviour of its own. Starting an effect first stops
 * every coroutine on that object, so only one effect runs at a time. isRunning reports whether the
 * latest effect has finished. The Slash item keeps its number as an int but exposes it as a
 * string.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public static class Effect2 {
	private class EffectInvoker : MonoBehaviour {
	}
	
	private static MonoBehaviour _effectInvoker;
	public static bool isRunning {
		get; private set;
	}
	
	private static MonoBehaviour effectInvoker {
		get {
			// Unity's == also treats a destroyed object as null, so a new invoker is made if the
			// old one has been destroyed.
			if (_effectInvoker == null) {
				_effectInvoker = new GameObject().AddComponent<EffectInvoker>();
				_effectInvoker.name = "Effect Invoker";
			}
			return _effectInvoker;
		}
	}
	
	private static Coroutine StartCoroutine (IEnumerator routine) {
		// Stops every coroutine on the invoker, including an effect still in progress and its
		// RunCoroutine wrapper.
		StopCoroutine();
		return effectInvoker.StartCoroutine(RunCoroutine(routine));
	}

	//エフェクトの同時実行は許されない
	private static IEnumerator RunCoroutine(IEnumerator routine) {
		isRunning = true;
		
		//routineが終わるまでエフェクトインボーカーで待つ
		yield return effectInvoker.StartCoroutine(routine);
		
		// Only reached when the routine ends by itself, not when StopCoroutine cuts it short.
		isRunning = false;
	}

	//エフェクトの同時実行は許されない
	private static void StopCoroutine () {
		effectInvoker.StopAllCoroutines();
	}
	
	public static class Item {
		
		public class Slash {
			public static class Info {
				public static string slashNumber {
					get {
						return InternalInfo.slashNumber.ToString();
					}
					set {
						// int.Parse throws on text that is not an integer. The getter returns the
						// stored int as text, which is "0" before any set.
						InternalInfo.slashNumber = int.Parse(value);
					}
				}
			}
			
			
			//================================================================================
			// トップ画面を表示するとき使われる共通部分
			//--------------------------------------------------------------------------------
			public class Common {
				public static void DispLogo() {
					StartCoroutine( DispLogoRoutine() );
				}
				
				//----------
				static IEnumerator DispLogoRoutine() {
					yield return 0;
				}
			}
			
			
			
			//================================================================================
			// 攻撃側の演出
			//--------------------------------------------------------------------------------
			public class Attack {
				public static void DispSlashNumber() {
					StartCoroutine( DispSlashNumberRoutine() );
				}
				
				//----------
				static IEnumerator DispSlashNumberRoutine() {
					yield return 0;
				}
			}
			
			
			
			//================================================================================
			// 防御側の演出
			//--------------------------------------------------------------------------------
			public class Defence {
				
			}
			
			
			
			private static class InternalInfo {
				public static int slashNumber;
			}
		}
	}
}
