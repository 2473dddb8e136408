/// <summary>
/// Runs the two-touch choice of an exchange. It first waits for a single touch on one of myCards,
/// then collects candidate numbers from the same half as that card (0–4 or 5–9), skipping every
/// number already held in the first digitCount cards. It creates one card per candidate in a row
/// behind the picked card, waits for a second touch on one of them, and stores the chosen digit,
/// number and card in Change_InternalResult. The ending coroutine moves the cards back, and
/// DeleteSelectableCards later puts the new card into myCards and destroys the rest.
/// </summary>
public class Change_Defence_SelectChangeCard : EffectBehavior
{
    /// <summary>
    /// Candidate cards made by the current run; kept as a field because the ending coroutine and
    /// DeleteSelectableCards read it after the main coroutine has finished.
    /// </summary>
    System.Collections.Generic.List<Card_Object> selectableCards;

    //公開メソッド

    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        // -1 marks "not chosen yet"; only a touch on a matching card replaces these values.
        int changeDigit = -1;
        int newNumber = -1;
        Card_Object newCard = null;

        selectableCards = new System.Collections.Generic.List<Card_Object>();

        bool isSelecting = true;
        // Each pass yields before checking, so touches are read at most once per frame. Only a
        // single touch counts, and a touch on anything outside myCards keeps the loop waiting.
        while(isSelecting){
            yield return new UnityEngine.WaitForSeconds(0);

            if(Effects.TouchEffects.GetTouchCount() == 1){
                for(int a = 0;a < Effects.CardEffects.myCards.Count;a++){
                    if(Effects.TouchEffects.GetTouchCard() == Effects.CardEffects.myCards[a]){
                        changeDigit = a;
                        isSelecting = false;
                        break;
                    }
                }
            }
        }

        Effects.discriptionLogoEffects.EndEffect();

        //変更する予定の数字を取得
        Card_Object changeCard = Effects.CardEffects.myCards[changeDigit];
        // Example: the picked card shows 7 and the first digitCount cards hold 2, 7 and 9, so the
        // candidates are 5, 6 and 8. The picked number is itself excluded whenever its slot is
        // below digitCount.
        int changeNumber = changeCard.number;
        System.Collections.Generic.List<int> selectNumbers = new System.Collections.Generic.List<int>();
        // 5 splits the numbers into a low half 0–4 and a high half 5–9.
        if (changeNumber >= 5){
            AddNewNumber(selectNumbers,5);
            AddNewNumber(selectNumbers,6);
            AddNewNumber(selectNumbers,7);
            AddNewNumber(selectNumbers,8);
            AddNewNumber(selectNumbers,9);
        } else {
            AddNewNumber(selectNumbers,0);
            AddNewNumber(selectNumbers,1);
            AddNewNumber(selectNumbers,2);
            AddNewNumber(selectNumbers,3);
            AddNewNumber(selectNumbers,4);
        }

        //交換したカードを手前に持ってくる
        float nowTime = 0.1f;
        changeCard.move.MoveAs(new UnityEngine.Vector3(0,0.01f,0),nowTime);
        while(changeCard.move.isRunning){
            yield return new UnityEngine.WaitForSeconds(0);
        }

        //あいてるカードを元に戻す
        nowTime = 0.2f;
        Effects.SoundEffects.CardRotation.Play();
        // Only the first digitCount cards are returned here, which includes the card that was just
        // pulled forward.
        for (int a = 0; a < Effects.CardEffects.digitCount; a++) {
            Effects.CardEffects.myCards[a].move.ToDefault(nowTime);
            Effects.CardEffects.myCards[a].angle.ToDefault(nowTime);
        }
        for(int a = 0;a < Effects.CardEffects.digitCount;a++){
            while(Effects.CardEffects.myCards[a].move.isRunning || Effects.CardEffects.myCards[a].angle.isRunning){
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }

        //手前に持ってきたカードの後ろにカードを設置する
        float showPositionSize = Effects.CardEffects.showPositionSize;
        float cardCreatePoint = -0.15f;
        // The row is centred on viewCardPosition. With 5 candidates and showPositionSize 0.1, z
        // starts at -0.2 and steps by 0.1. Because the vector is subtracted, the cards land at z
        // offsets +0.2, +0.1, 0, -0.1 and -0.2, and 0.15 higher in y.
        UnityEngine.Vector3 newShowPosition = new UnityEngine.Vector3(0,cardCreatePoint,-(selectNumbers.Count - 1)*(showPositionSize*0.5f));
        foreach(int nowNumber in selectNumbers){
            Card_Object newSelectableCard =
                (Card_Object)UnityEngine.GameObject.Instantiate(
                    Effects.CardEffects.cardPrefab,
                    Effects.CardEffects.viewCardPosition.position - newShowPosition,
                    Effects.CardEffects.myCardPosition.transform.rotation
                );
            // A duration of 0 sets the angle at once, before the card is shown.
            newSelectableCard.angle.ToAngle(-Effects.CardEffects.viewCardPosition.eulerAngles.x,0);
            newSelectableCard.SetNumber(nowNumber);
            // Parenting to viewCardPosition keeps the candidates attached to that transform.
            newSelectableCard.transform.parent = Effects.CardEffects.viewCardPosition;
            selectableCards.Add(newSelectableCard);
            newShowPosition.z += showPositionSize;
        }

        //設置したカードの表示
        nowTime = 0.2f;
        Effects.SoundEffects.CardRotation.Play();
        foreach(Card_Object nowCard in selectableCards){
            // The y step here uses the same cardCreatePoint value as the spawn offset.
            nowCard.move.MoveAs(new UnityEngine.Vector3(0,cardCreatePoint,0),nowTime);
        }

        Effects.discriptionLogoEffects.StartEffect("item/production/CHANGE/text002",46);

        foreach(Card_Object nowCard in selectableCards){
            while(nowCard.move.isRunning){
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }

        isSelecting = true;
        int selectDigit = -1;
        // If every number of the half is already held, selectableCards is empty and no touch can
        // match, so this loop keeps waiting.
        while(isSelecting){
            yield return new UnityEngine.WaitForSeconds(0);

            if(Effects.TouchEffects.GetTouchCount() == 1){
                for(int a = 0;a < selectNumbers.Count;a++){
                    // selectNumbers and selectableCards have the same length, one card per number,
                    // so a shared index is valid.
                    if(Effects.TouchEffects.GetTouchCard() == selectableCards[a]){
                        selectDigit = a;
                        isSelecting = false;
                        break;
                    }
                }
            }
        }

        Effects.discriptionLogoEffects.EndEffect();

        //選ばれたカードがnewCard
        newCard = selectableCards[selectDigit];
        Change_InternalResult.SetNewCard(newCard);
        // Copying the replaced card's transform into the defaults lets DispChangeCard send the new
        // card into that slot with ToDefault.
        newCard.move.SetDefaultPosition(changeCard.transform.position);
        newCard.angle.SetDefaultAngle(changeCard.transform.eulerAngles.x);
        newCard.transform.parent = changeCard.transform.parent;

        newNumber = newCard.number;

        // The digit and number are written last, after the card, and DispChangeCard checks both
        // against -1.
        Change_InternalResult.SetChangeDigit(changeDigit);
        Change_InternalResult.SetNewNumber(newNumber);
    }

    /// <summary>
    /// Moves the chosen candidate and the others by different small offsets, then returns myCards
    /// to default while the chosen card moves again and the other candidates go to their defaults.
    /// It waits for every card before finishing.
    /// </summary>
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalEndingCoroutine() {
        // The chosen card is read back from the shared result, so it is null if no choice was
        // stored.
        Card_Object newCard = Change_InternalResult.GetNewCard();
        Effects.discriptionLogoEffects.EndEffect();

        //選んだカード以外は前に出ているので手前に戻す
        float nowTime = 0.1f;
        Effects.SoundEffects.CardRotation.Play();
        foreach(Card_Object nowCard in selectableCards){
            if(nowCard == newCard){
                nowCard.move.MoveAs(new UnityEngine.Vector3(0,0.01f,0),nowTime);
            }else{
                nowCard.move.MoveAs(new UnityEngine.Vector3(0,-0.005f,0),nowTime);
            }
        }

        foreach(Card_Object nowCard in selectableCards){
            while(nowCard.move.isRunning){
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }

        //選ばれなかったカードは消える
        nowTime = 0.2f;
        foreach(Card_Object nowCard in Effects.CardEffects.myCards){
            nowCard.move.ToDefault(nowTime);
        }

        foreach (Card_Object nowCard in selectableCards) {
            if (nowCard == newCard) {
                nowCard.move.MoveAs(new UnityEngine.Vector3(0,-0.01f,0),nowTime);
            } else {
                nowCard.move.ToDefault(nowTime);
            }
        }
        foreach (Card_Object nowCard in Effects.CardEffects.myCards){
            while(nowCard.move.isRunning){
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }
        foreach (Card_Object nowCard in selectableCards) {
            while (nowCard.move.isRunning) {
                yield return new UnityEngine.WaitForSeconds(0);
            }
        }
    }

    /// <summary>
    /// Appends newNumber unless one of the first digitCount cards already shows it; each caller
    /// passes a number only once, so the list has no duplicates.
    /// </summary>
    void AddNewNumber(System.Collections.Generic.List<int> newNumbers,int newNumber){
        for(int a = 0;a < Effects.CardEffects.digitCount;a++){
            if(Effects.CardEffects.myCards[a].number == newNumber){
                return;//もうあるので
            }
        }
        newNumbers.Add(newNumber);//もうない
    }

    /// <summary>
    /// When a new card was chosen, it puts that card into myCards at the stored digit and swaps the
    /// replaced card into the list in its place. It then destroys every card left in the list, so
    /// the old card goes and the chosen one stays. With no chosen card, all candidates are
    /// destroyed and myCards is unchanged. selectableCards must have been built by an earlier main
    /// run.
    /// </summary>
    public void DeleteSelectableCards() {
        Card_Object newCard = Change_InternalResult.GetNewCard();
        // Unity's object test is false for null and for destroyed objects.
        if (newCard)
        {
            Card_Object changeCard = Effects.CardEffects.myCards[Change_InternalResult.GetChangeDigit()];
            selectableCards.Add(changeCard);
            Effects.CardEffects.myCards[Change_InternalResult.GetChangeDigit()] = newCard;
            selectableCards.Remove(newCard);
        }

        foreach (Card_Object nowCard in selectableCards)
        {
            if (nowCard != newCard)
            {
                UnityEngine.GameObject.Destroy(nowCard.gameObject);
            }
        }
    }
}
