/// <summary>
/// Shows a prompt and waits for one touch on an enemy card, then stores the touched index and that
/// card's number in Double_InternalResult. If the digit is still -1 at the end, the ending
/// coroutine waits for the prompt to close, returns the enemy cards to default one by one, and
/// shows another text for 1.5 s.
/// </summary>
public class Double_Defence_SelectViewCard : EffectBehavior
{
    //公開情報
    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        int shownDigit = -1;
        Effects.discriptionLogoEffects.StartEffect("item/production/double/text001",46);

        bool isSelecting = true;
        // There is no timeout; the loop ends only when a single touch lands on an enemy card.
        while (isSelecting) {
            yield return new UnityEngine.WaitForSeconds(0);

            if (Effects.TouchEffects.GetTouchCount() == 1) {
                for (int a = 0; a < Effects.CardEffects.enemyCards.Count; a++) {
                    if (Effects.TouchEffects.GetTouchCard() == Effects.CardEffects.enemyCards[a]) {
                        shownDigit = a;
                        isSelecting = false;
                        break;
                    }
                }
            }
        }

        Double_InternalResult.SetDigit(shownDigit);
        if (shownDigit >= 0) {
            Double_InternalResult.SetNumber(Effects.CardEffects.enemyCards[shownDigit].number);
        } else {
            Double_InternalResult.SetNumber(-1);
        }
    }

    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalEndingCoroutine(){
        Effects.discriptionLogoEffects.EndEffect();
        // -1 remains when the touch loop never completed, since PresentViewCards resets the digit
        // beforehand.
        if (Double_InternalResult.GetDigit() == -1) {
            // The cards are only moved after the prompt has finished closing.
            while (Effects.discriptionLogoEffects.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }

            float nowTime = 0.1f;
            for (int a = 0; a < Effects.CardEffects.digitCount; a++) {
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

            Effects.discriptionLogoEffects.StartEffect("item/production/double/text003",46);
            // Keeps the text on screen for 1.5 s before closing it.
            yield return new UnityEngine.WaitForSeconds(1.5f);

            Effects.discriptionLogoEffects.EndEffect();
        }
    }
}
