/// <summary>
/// Starts the defence side by resetting Double_InternalResult to digit -1 and number -1. It then
/// moves each of the first digitCount enemy cards to its viewCardPositions slot, waiting for each
/// card's move and turn before starting the next.
/// </summary>
public class Double_Defence_PresentViewCards : EffectBehavior
{
    //公開情報
    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        //結果を初期化
        Double_InternalResult.SetDigit(-1);
        Double_InternalResult.SetNumber(-1);


        float nowTime = 0.3f;

        // enemyCards and viewCardPositions both need at least digitCount entries. At 0.3 s per
        // card the moves run in sequence, so 4 cards take about 1.2 s.
        for (int a = 0; a < Effects.CardEffects.digitCount; a++) {
            Effects.SoundEffects.CardRotation.Play();
            Effects.CardEffects.enemyCards[a].move.MoveTo(Effects.CardEffects.viewCardPositions[a].position,nowTime);
            Effects.CardEffects.enemyCards[a].angle.ToAngle(Effects.CardEffects.viewCardPositions[a].eulerAngles.x,nowTime);

            while (Effects.CardEffects.enemyCards[a].move.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }

            while (Effects.CardEffects.enemyCards[a].angle.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }
    }
}
