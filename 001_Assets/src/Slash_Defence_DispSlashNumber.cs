/*
 * Defence slash-number step. It computes the number from my own cards, shows the display prefab
 * and waits until that object destroys itself, just as the attack step does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slash_Defence_DispSlashNumber : EffectBehavior
{
    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
    {
        SlashInternalFunction.SetSlashNumber(Effects.CardEffects.myCards);
        DispSlashNumberScript dispSlashNumber = (Instantiate(Resources.Load("DispSlashNumberPrefab"), new Vector3(10000, 10000, 10000), default(Quaternion)) as GameObject).GetComponent<DispSlashNumberScript>();
        while (dispSlashNumber != null)
        {
            yield return new WaitForSeconds(0);
        }
    }
}
