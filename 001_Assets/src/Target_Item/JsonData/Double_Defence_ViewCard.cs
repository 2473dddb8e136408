/// <summary>
/// Reveals the enemy card chosen by SelectViewCard. It opens the card over 0.5 s, shows a text and
/// waits a second, then closes the card and returns each enemy card to default over 0.3 s, one at a
/// time. When the stored digit is -1 nothing is played.
/// </summary>
public class Double_Defence_ViewCard : EffectBehavior
{
    //公開情報
    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        //2倍でめくるカードがない場合は処理しない
        int viewDigit = Double_InternalResult.GetDigit();
        // -1 is the value left when no enemy card was selected.
        if (viewDigit != -1) {
            Effects.CardEffects.EffectStart();

            Card_Object viewCard = Effects.CardEffects.enemyCards[viewDigit];

            float nowTime = 0.5f;
            viewCard.reverse.Open(nowTime);
            Effects.SoundEffects.CardRotation.Play();
            while (viewCard.reverse.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }

            Effects.discriptionLogoEffects.StartEffect("item/production/double/text003",46);

            yield return new UnityEngine.WaitForSeconds(1);

            nowTime = 0.3f;
            for (int a = 0; a < Effects.CardEffects.digitCount; a++) {
                // The close starts before the move, so the chosen card flips shut while it travels
                // back.
                if (a == viewDigit) {
                    Effects.CardEffects.enemyCards[a].reverse.Close(nowTime);
                }
                Effects.SoundEffects.CardRotation.Play();
                Effects.CardEffects.enemyCards[a].move.ToDefault(nowTime);
                Effects.CardEffects.enemyCards[a].angle.ToDefault(nowTime);

                while (Effects.CardEffects.enemyCards[a].move.isRunning) {
                    yield return new UnityEngine.WaitForSeconds(0);
                }
                while (Effects.CardEffects.enemyCards[a].angle.isRunning) {
                    yield return new UnityEngine.WaitForSeconds(0);
                }
            }
            // EffectEnd is paired with the EffectStart inside this same branch.
            Effects.CardEffects.EffectEnd();
            Effects.discriptionLogoEffects.EndEffect();
        }
    }
}
