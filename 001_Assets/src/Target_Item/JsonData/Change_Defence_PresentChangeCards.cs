/// <summary>
/// Starts the player's exchange by clearing the shared Change_InternalResult to digit -1, number
/// "-1" and no card, then turning every card in myCards toward its matching viewCardPositions slot,
/// showing the first prompt and waiting until every card has stopped moving and turning.
/// </summary>
public class Change_Defence_PresentChangeCards : EffectBehavior
{
    // 公開メソッド

    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        //内部的結果の初期化
        Change_InternalResult.SetChangeDigit(-1);
        Change_InternalResult.SetNewNumber(-1);
        Change_InternalResult.SetNewCard(null);

        //カードを出す
        float nowTime = 0.2f;
        // viewCardPositions needs at least as many entries as myCards, because both lists are read
        // with the same index.
        for (int a = 0; a < Effects.CardEffects.myCards.Count; a++) {
            Effects.SoundEffects.CardRotation.Play();
            Effects.CardEffects.myCards[a].move.MoveTo(Effects.CardEffects.viewCardPositions[a].position,nowTime);
            Effects.CardEffects.myCards[a].angle.ToAngle(-Effects.CardEffects.viewCardPositions[a].eulerAngles.x,nowTime);
        }

        Effects.discriptionLogoEffects.StartEffect("item/production/CHANGE/text001",46);
        // All animations were started together, so waiting on the cards in turn lasts about as
        // long as the slowest one.
        for (int a = 0; a < Effects.CardEffects.myCards.Count; a++) {
            while(Effects.CardEffects.myCards[a].move.isRunning || Effects.CardEffects.myCards[a].angle.isRunning){
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }
    }
}
