/*
 * Copies effect components assigned in the Inspector into the static fields of Effects and into
 * Effect.Card, so other code can reach them without looking them up in the scene.
 */
using UnityEngine;

public class InternalEffectsSetting : MonoBehaviour {
	public Card_Settings cardSettings;
	public Camera_Effects cameraEffects;
	public Card_Effects cardEffects;
	public DiscriptionLogo_Effects discriptionLogoEffects;
	public Font_Effects fontEffects;
	public ItemLogo_Effects itemLogoEffects;
	public Sound_Effects soundEffects;
	public Touch_Effects touchEffects;
	
	void Awake() {
		// Code that reads these statics before this Awake runs sees null.
		Effect.Card = cardSettings;
		Effects.CameraEffects = cameraEffects;
		Effects.CardEffects = cardEffects;
		Effects.discriptionLogoEffects = discriptionLogoEffects;
		Effects.FontEffects = fontEffects;
		Effects.itemLogoEffects = itemLogoEffects;
		Effects.SoundEffects = soundEffects;
		Effects.TouchEffects = touchEffects;
	}
}
