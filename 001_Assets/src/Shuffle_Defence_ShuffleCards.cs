/*
 * Lets the player pick cards one at a time to set a new order. The main coroutine records each
 * card's default position as a slot. On each frame with a single touch, it moves the touched card
 * into the next slot and removes it from myCards. It stops once digitCount cards are chosen. In
 * Quest mode only one specific card is accepted at each step. The ending coroutine fills the
 * remaining slots with leftover cards and makes the new positions the defaults. It then writes
 * newNumbers back to myCards and Shuffle_InternalResult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuffle_Defence_ShuffleCards : EffectBehavior
{
    public bool Quest;

	public override void StartEffect()
	{
		BaseStartEffect();
	}

	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
        // Both lists are reset on every run.
        newNumbers = new List<Card_Object>();
        cardPositions = new List<Vector3>();

        foreach (Card_Object nowCard in Effects.CardEffects.myCards)
        {
            // Slots follow the original card order, so the nth pick goes to slot n.
            cardPositions.Add(nowCard.move.GetDefaultPosition());
        }

        bool isSelecting = true;
        while (isSelecting)
        {
            yield return new WaitForSeconds(0);

            // Frames with no touch or with several touches are ignored.
            if (Effects.TouchEffects.GetTouchCount() == 1)
            {
                for (int i = 0; i < Effects.CardEffects.myCards.Count; ++i)
                {
                    if (IsTouched(i) == false)
                    {
                        continue;
                    }

                    bool isNotOverlap = true;
                    foreach (Card_Object selectedCard in newNumbers)
                    {
                        if (Effects.TouchEffects.GetTouchCard() == selectedCard)
                        {
                            isNotOverlap = false;
                        }
                    }

                    if (isNotOverlap == false)
                    {
                        continue;
                    }

                    // SelectNewCard removes the card from myCards while this index loop runs, so
                    // later cards shift one place left.
                    SelectNewCard(Effects.CardEffects.myCards[i]);
                    if (newNumbers.Count >= Effects.CardEffects.digitCount)
                    {
                        isSelecting = false;
                        break;
                    }
                }
            }
        }
	}

    private bool IsTouched(int i)
    {
        //押されない条件を記述
        if (Quest == false)
        {
            // Outside Quest mode, any touched card is accepted.
            return Effects.TouchEffects.GetTouchCard() == Effects.CardEffects.myCards[i];
        }

        if (Effects.TouchEffects.GetTouchCard() != Effects.CardEffects.myCards[i])
        {
            return false;
        }

        return ApplyQuestConstraints();
    }

    private int GetSelectedCardNo()
    {
        // Maps the count before this pick to a frame index: 0 gives 0, 1 gives 2, and 2 or more
        // gives -1.
        if (newNumbers.Count == 0)
        {
            return 0;
        }
        if (newNumbers.Count == 1)
        {
            return 2;
        }
        if (newNumbers.Count == 2)
        {
            return -1;
        }
        return -1;
    }

    private bool ApplyQuestConstraints()
    {
        bool ret = false;

        // Indexes refer to the current, shrinking myCards. With cards A, B, C: the first pick must
        // be B (index 1). A is then index 0, and after A is removed, C is index 0.
        if ((newNumbers.Count == 0 && Effects.TouchEffects.GetTouchCard() == Effects.CardEffects.myCards[1]))
        {
            ret = true;
        }

        if ((newNumbers.Count == 1 && Effects.TouchEffects.GetTouchCard() == Effects.CardEffects.myCards[0]))
        {
            ret = true;
        }

        if ((newNumbers.Count == 2 && Effects.TouchEffects.GetTouchCard() == Effects.CardEffects.myCards[0]))
        {
            ret = true;
        }

        if (ret)
        {
            // Called before SelectNewCard adds the card, so the frame index uses the count before
            // this pick.
            Effect.Quest.Common.View.SetFrameIndex(GetSelectedCardNo());
        }

        return ret;
    }

    private void SelectNewCard(Card_Object newCard)
    {
        float waitTime = 0.2f;
        Effects.SoundEffects.CardRotation.Play();
        newCard.angle.ToDefault(waitTime);
        // The slot index is the number of cards picked so far, so MoveTo must run before Add.
        newCard.move.MoveTo(cardPositions[newNumbers.Count], waitTime);
        newNumbers.Add(newCard);
        Effects.CardEffects.myCards.Remove(newCard);
    }

	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine()
	{
        Effects.discriptionLogoEffects.EndEffect();

        //結果が短かったら残りのカードを追加する
        if (newNumbers.Count < Effects.CardEffects.digitCount)
        {
            // The count is copied because SelectNewCard shrinks myCards. Index 0 is therefore
            // always the next leftover card, and each move finishes before the next one starts.
            int myCardCount = Effects.CardEffects.myCards.Count;
            for (int i = 0; i < myCardCount; ++i)
            {
                Card_Object nowCard = Effects.CardEffects.myCards[0];
                SelectNewCard(nowCard);
                while (nowCard.move.isRunning)
                {
                    yield return new WaitForSeconds(0);
                }
            }
        }

        foreach (Card_Object nowCard in newNumbers)
        {
            while (nowCard.move.isRunning)
            {
                yield return new WaitForSeconds(0);
            }
            // The slot each card reached becomes its new default position.
            nowCard.move.SetDefaultPosition(nowCard.transform.position);
        }

        // myCards is replaced by the picked order, so later steps see the new sequence.
        Effects.CardEffects.myCards = newNumbers;
        Shuffle_InternalResult.SetNewNumbers(newNumbers);
	}

    private List<Card_Object> newNumbers;
    private List<Vector3> cardPositions;
}
