/*
 * Shows a shuffle of a given card list. The StartEffect overload stores the cards and then calls
 * BaseStartEffect, so the list must be set this way before the coroutine reads it. The coroutine
 * blanks the card faces and jiggles the cards three times. It then sends each card back to its
 * default position and restores the number textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuffle_Common_DispShuffleCards : EffectBehavior
{
    public void StartEffect(List<Card_Object> shuffleCards)
    {
        cards = shuffleCards;
        BaseStartEffect();
    }

    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
    {
        SetCardTexture(false);

        float waitTime = 0.10f;
        for (int i = 0; i < 3; ++i)
        {
            // Each round waits 0.15 s: the 0.1 s move plus a 0.05 s gap.
            ShuffleCard(waitTime);
            yield return new WaitForSeconds(waitTime + 0.05f);
        }

        Effects.SoundEffects.CardRotation.Play();
        foreach (Card_Object nowCard in cards)
        {
            nowCard.move.ToDefault(waitTime);
        }
        yield return new WaitForSeconds(waitTime);
        SetCardTexture(true);
    }

    //シャッフルさせる
    private void ShuffleCard(float time)
    {
        Effects.SoundEffects.CardRotation.Play();
        foreach (Card_Object nowCard in cards)
        {
            Vector3 nowPosition = nowCard.transform.position;
            // Random.Range with integers excludes the maximum, so the offset is -10 to 9 steps of
            // 0.0003, which is -0.003 to 0.0027.
            nowPosition.x += 0.0003f * Random.Range(-10, 10);
            nowCard.transform.position = nowPosition;
            // The jittered x is applied at once. A move toward the mirrored z then starts, so each
            // round flips the cards across z = 0.
            nowPosition.z *= -1;
            nowCard.move.MoveTo(nowPosition, time);
        }
    }

    //テクスチャを設定する
    private void SetCardTexture(bool isNumber)
    {
        if (isNumber)
        {
            foreach (Card_Object nowCard in cards)
            {
                nowCard.SetNumberTexture();
            }
        }
        else
        {
            foreach (Card_Object nowCard in cards)
            {
                nowCard.SetBlankTexture();
            }
        }
    }

    private List<Card_Object> cards;
}
