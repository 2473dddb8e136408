/// <summary>
/// Opens the player's card at the digit stored in Double_InternalResult, records its number there
/// and holds it open for a second. It then closes that card and returns every card to its default
/// position and angle, one after another. When the digit is negative it stores -1 and only starts
/// and ends the card effect.
/// </summary>
public class Double_Attack_ShowCard : EffectBehavior
{
    //公開処情報
    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        Effects.CardEffects.EffectStart();

        // Clearing the number first leaves -1 when no digit was chosen.
        Double_InternalResult.SetNumber(-1);

        int showDigit = Double_InternalResult.GetDigit();
        System.Collections.Generic.List<Card_Object> myCards = Effects.CardEffects.myCards;

        if (showDigit >= 0) {
            // The stored digit must be below myCards.Count.
            Card_Object showCard = myCards[showDigit];

            Double_InternalResult.SetNumber(showCard.number);

            float nowTime = 0.2f;
            showCard.reverse.Open(nowTime);
            Effects.SoundEffects.CardRotation.Play();
            while (showCard.reverse.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }

            yield return new UnityEngine.WaitForSeconds(1);

            nowTime = 0.1f;
            // Each card finishes its move and its turn before the next one starts. For example, 4
            // cards at 0.1 s each take at least 0.4 s. The opened card is closed while it moves
            // back.
            for (int a = 0; a < myCards.Count; a++) {
                if(a == showDigit){
                    myCards[a].reverse.Close(nowTime);
                }
                Effects.SoundEffects.CardRotation.Play();
                myCards[a].move.ToDefault(nowTime);
                myCards[a].angle.ToDefault(nowTime);

                while (myCards[a].move.isRunning) {
                    yield return new UnityEngine.WaitForSeconds(0);
                }
                while(myCards[a].angle.isRunning){
                    yield return new UnityEngine.WaitForSeconds(0);
                }
            }
        }

        Effects.CardEffects.EffectEnd();
    }
}
