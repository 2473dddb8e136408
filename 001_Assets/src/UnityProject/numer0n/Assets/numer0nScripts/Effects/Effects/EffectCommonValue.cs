/*
 * Caches screen size values from CommonFunc's client size, computed once when the class is first
 * used.
 */
using UnityEngine;

namespace Numer0n.Effect {
	public static class EffectCommonValue {
		public static Vector2 RasterScreenSize {
			get; private set;
		}
		public static Vector2 RasterScreenParcent {
			get; private set;
		}
		
		public static Vector2 VectorScreenRate {
			get; private set;
		}
		public static Vector2 VectorScreenPercent {
			get; private set;
		}
		
		static EffectCommonValue() {
			RasterScreenSize = new Vector2( CommonFunc.ClientWidth, CommonFunc.ClientHeight );
			// One percent of each side: a 1920x1080 client gives (19.2, 10.8).
			RasterScreenParcent = RasterScreenSize / 100;
			Debug.Log( RasterScreenSize );
			Debug.Log( RasterScreenParcent );
		}
	}
}
