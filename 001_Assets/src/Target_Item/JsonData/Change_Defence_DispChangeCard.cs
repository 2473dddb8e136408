/// <summary>
/// Plays the reveal of a card exchange on the player's side, using the digit, number and card that
/// the selection step left in Change_InternalResult. When both a digit and a new number were
/// recorded, it lifts the exchanged card, sets its high/low texture, returns it, flips it open and
/// raises it, then sends the new card to the position and angle of the replaced slot. Each
/// animation is started and then polled once per frame until it reports it has stopped. In every
/// case it then calls DeleteSelectableCards and ends the card effect.
/// </summary>
public class Change_Defence_DispChangeCard : EffectBehavior
{
    // 公開メソッド

    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        // A digit of -1 means no card was picked; PresentChangeCards resets it to -1 before each
        // exchange.
        if (Change_InternalResult.GetChangeDigit() != -1){
            // The number is stored as a string, and SetNewNumber(int) writes -1 as "-1", so this
            // string comparison is the unset case.
            if (Effect.Change.Result.GetNewNumber() != "-1"){
                Effects.CardEffects.EffectStart();

                // myCards still holds the old card at this index, because the slot is only
                // replaced in DeleteSelectableCards, which runs after this block.
                Card_Object changeCard = Effects.CardEffects.myCards[Change_InternalResult.GetChangeDigit()];
                Card_Object newCard = Change_InternalResult.GetNewCard();
                Effects.discriptionLogoEffects.StartEffect("item/production/CHANGE/text003",46);
                //交換したカードを目の前に持ってくる
                Effects.SoundEffects.CardRotation.Play();
                changeCard.move.MoveAs(new UnityEngine.Vector3(0,0.01f,0),0.1f);
                while(changeCard.move.isRunning){
                    yield return new UnityEngine.WaitForSeconds(0);
                }

                //交換先のカードの性質を確定させる
                changeCard.SetHighOrLowTexture();

                //交換したカードを元の位置に戻す
                changeCard.move.ToDefault(0.1f);
                while(changeCard.move.isRunning){
                    yield return new UnityEngine.WaitForSeconds(0);
                }
                // Pause of 0.4 s between returning the old card and flipping it open.
                yield return new UnityEngine.WaitForSeconds(0.4f);

                //新しく出したカードを開く
                float nowTime = 0.2f;
                Effects.SoundEffects.CardRotation.Play();
                changeCard.reverse.Open(nowTime);
                while(changeCard.reverse.isRunning){
                    yield return new UnityEngine.WaitForSeconds(0);
                }

                //交換したカードを眼前に出す
                nowTime = 0.2f;
                Effects.SoundEffects.CardRotation.Play();
                changeCard.move.MoveAs(new UnityEngine.Vector3(0,0.2f,0),nowTime);
                while(changeCard.move.isRunning){
                    yield return new UnityEngine.WaitForSeconds(0);
                }

                //新しく出したカードを手持ちのカードの位置に出す
                nowTime = 0.2f;
                Effects.SoundEffects.CardRotation.Play();
                // The selection step set newCard's default position and angle to the replaced
                // card's, so ToDefault carries it into that slot.
                newCard.move.ToDefault(nowTime);
                newCard.angle.ToDefault(nowTime);
                while(newCard.move.isRunning || newCard.angle.isRunning){
                    yield return new UnityEngine.WaitForSeconds(0);
                }

                Effects.discriptionLogoEffects.EndEffect();
            }
        }
        //スプライトの描画を行ったカードを破棄する
        Effect.Change.Defence.SelectChangeCard.DeleteSelectableCards();

        Effects.CardEffects.EffectEnd();
    }
}
