/// <summary>
/// Lays out the player's cards at showCardPositions one at a time, then idles every frame with no
/// exit of its own. isPresenting is true during the layout and the one-second pause after it, and
/// false afterwards. The digit in Double_InternalResult is reset to -1 at the start and is set from
/// outside, for example through Double_Result.SetShownDigit. The ending coroutine returns the cards
/// only if that digit is still negative.
/// </summary>
public class Double_Attack_WaitSelectViewCard : EffectBehavior
{
    //公開処理フィールド
    public bool isPresenting { get; private set; }

    //公開処情報
    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        //公開メソッドが呼ばれるまでは抜けない

        int showDigit = -1;
        isPresenting = true;
        Double_InternalResult.SetDigit(showDigit);

        System.Collections.Generic.List<Card_Object> myCards = Effects.CardEffects.myCards;
        // showCardPositions needs at least as many entries as myCards.
        System.Collections.Generic.List<UnityEngine.Transform> showCardPositions = Effects.CardEffects.showCardPositions;

        float nowTime = 0.3f;
        Effects.discriptionLogoEffects.StartEffect("item/production/double/text004",46);

        for (int a = 0; a < myCards.Count; a++) {
            Effects.SoundEffects.CardRotation.Play();
            myCards[a].move.MoveTo(showCardPositions[a].position,nowTime);
            myCards[a].angle.ToAngle(showCardPositions[a].eulerAngles.x,nowTime);

            while (myCards[a].move.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }

            while (myCards[a].angle.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }

        yield return new UnityEngine.WaitForSeconds(1);

        isPresenting = false;
        // This loop never ends on its own, so the main coroutine only stops when it is ended from
        // outside.
        while (true){
            yield return new UnityEngine.WaitForSeconds(0);
        }
    }

    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalEndingCoroutine(){
        Effects.discriptionLogoEffects.EndEffect();

        //なにも選んでない
        if (Double_InternalResult.GetDigit() < 0) {
            // When a digit was chosen the cards stay laid out, and ShowCard later returns all of
            // them to default.
            System.Collections.Generic.List<Card_Object> myCards = Effects.CardEffects.myCards;

            float nowTime = 0.1f;
            for (int a = 0; a < Effects.CardEffects.digitCount; a++) {
                Effects.SoundEffects.CardRotation.Play();
                myCards[a].move.ToDefault(nowTime);
                myCards[a].angle.ToDefault(nowTime);

                while (myCards[a].move.isRunning) {
                    yield return new UnityEngine.WaitForSeconds(0);
                }

                while (myCards[a].angle.isRunning) {
                    yield return new UnityEngine.WaitForSeconds(0);
                }
            }
        }
    }
}
