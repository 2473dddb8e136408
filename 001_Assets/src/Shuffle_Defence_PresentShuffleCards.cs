/*
 * Starts the defence shuffle. It records the current numbers as the result and shows the
 * description logo unless Quest is set. It then turns and moves each of my cards to its view
 * position and waits until all of them have stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuffle_Defence_PresentShuffleCards : EffectBehavior
{
    public bool Quest;

    public override void StartEffect()
    {
        BaseStartEffect();
    }

    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
    {
        // The current order is recorded first, so Shuffle_InternalResult holds a value before the
        // cards are rearranged.
        Shuffle_InternalResult.SetNewNumbers(Effect.Card.GetMyNumbers());

        if (!Quest)
        {
            Effects.discriptionLogoEffects.StartEffect("item/production/shuffle/text001", 46);
        }

        float waitTime = 0.2f;
        Effects.SoundEffects.CardRotation.Play();
        for (int i = 0; i < Effects.CardEffects.myCards.Count; ++i)
        {
            // Cards are matched to viewCardPositions by index, so that list needs at least as many
            // entries as myCards.
            Effects.CardEffects.myCards[i].angle.ToAngle(-Effects.CardEffects.viewCardPosition.localEulerAngles.x, waitTime);
            Effects.CardEffects.myCards[i].move.MoveTo(Effects.CardEffects.viewCardPositions[i].position, waitTime);
        }

        // Waiting card by card is fine because all moves were started together above.
        for (int i = 0; i < Effects.CardEffects.myCards.Count; ++i)
        {
            while (Effects.CardEffects.myCards[i].angle.isRunning || Effects.CardEffects.myCards[i].move.isRunning)
            {
                yield return new WaitForSeconds(0);
            }
        }
    }
}
