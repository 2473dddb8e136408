/*
 * Holds the game-wide effect state: a language code behind SetLanguage and GetLanguage, two skip
 * flags, and static references to each item's effect component. InternalEffectsSetting and
 * StaticEffectsSetting fill these references in from their Awake methods. CreateGameObject spawns
 * a new GameObject with one component attached. The nested classes hold logo effects that are
 * built when their class is first used.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
	// 現在の言語. スクリプト上ではこの変数へ直接アクセスせず、関数を通す事！
	static string language = "ja";
	
	
	/// <summary>
	/// Write-only. It forwards to Effects.SoundEffects, so setting it throws a
	/// NullReferenceException if InternalEffectsSetting.Awake has not yet assigned that field.
	/// </summary>
	public static bool EnableSound {
		set {
			Effects.SoundEffects.EnableSound(value);
		}
	}
	
	public static void SetLanguage(string newLanguage) {
		language = newLanguage;
	}
	
	public static string GetLanguage() {
		return language;
	}
	
	
	// スタティックなエフェクトに関する変数 ----------
	public static bool SkipBattleStartEffect = false;
	
	public static bool SkipItemLogo = false;
	
	/// <summary>
	/// Card is assigned by InternalEffectsSetting.Awake and the others by
	/// StaticEffectsSetting.Awake; until then they are null.
	/// </summary>
	public static Card_Settings Card;
	public static Change_Type Change;
	public static Double_Type Double;
	public static HighAndLow_Type HighAndLow;
	public static Shuffle_Type Shuffle;
	public static Target_Type Target;
	public static Time_Type Time;
	public static Slash_Type Slash;
	public static BattleStart_Effects BattleStart;
	public static Quest_Type Quest;
	
	public static T CreateGameObject<T>() where T : MonoBehaviour {
		T t = (new GameObject()).AddComponent<T>();
		// Names the object after the component type, so a component Foo gives "Foo Object".
		t.name = typeof(T).Name + " Object";
		return t;
	}
	public static T CreateGameObject<T>(GameObject parentObject) where T : MonoBehaviour {
		T t = CreateGameObject<T>();
		t.transform.parent = parentObject.transform;
		return t;
	}
	
	public static Gender GetGender(string faseBookID) {
		WWW url = new WWW("http://graph.facebook.com/" + faseBookID);
		
		return Gender.Unset;
	}
	public enum Gender {
		Unset = 0,
		Male,
		Female,
	}
	
	public class Changes {
		public class Result {
			
		}
		public class Common {
			public static ActivityBehaviourManager DispLogo = ActivityBehaviourManager.Create<Effect_Item_Change_Common_DispLogo>();
		}
		
		public class Attack {
			public class WaitSelectChangeCard {
				
			}
			public class DispChangeCard {
				
			}
		}
		
		public class Defence {
			public class PresentChangeCards {
				
			}
			public class SelectChangeCard {
				
			}
			public class DispChangeCard {
				
			}
		}
	}
	
	
	
	public class BattleEnd {
		public class GiveUp {
			public static Effect_BattleEnd_GiveUp_DispLogo DispLogo = new Effect_BattleEnd_GiveUp_DispLogo();
		}
		
		public class Numer0n {
			public static Effect_BattleEnd_Numer0n_DispLogo DispLogo = new Effect_BattleEnd_Numer0n_DispLogo();
		}
	}
}
