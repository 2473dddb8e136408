/*
 * When the object wakes, publishes the item effect components set in the Inspector through
 * Effect's static fields, and keeps itself as the static instance.
 */
using UnityEngine;

public class StaticEffectsSetting : MonoBehaviour {
	public Change_Type changeEffects;
	public Double_Type doubleEffects;
	public HighAndLow_Type highAndLowEffects;
	public Shuffle_Type shuffleEffects;
	public Target_Type targetEffects;
	public Time_Type timeEffects;
	public Quest_Type questEffects;
	
	public BattleStart_Effects battleStartEffects;
	public BattleEnd_Effects battleEndEffects;
	
	public static StaticEffectsSetting instance;
	
	void Awake() {
		// If several of these exist, the last one to wake overwrites instance and every Effect
		// field.
		instance = this;
		
		Effect.Change = changeEffects;
		Effect.Double = doubleEffects;
		Effect.HighAndLow = highAndLowEffects;
		Effect.Shuffle = shuffleEffects;
		Effect.Target = targetEffects;
		Effect.Time = timeEffects;
		Effect.Slash = new Slash_Type();
		Effect.Quest = questEffects;
		Effect.BattleStart = battleStartEffects;
	}
}
