/*
 * Instantiates the slash logo animation prefab and polls isRunning every frame. When it turns
 * false, this code destroys the object itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slash_Common_DispLogo : EffectBehavior
{
    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
    {
        SlashLogoAnimation logoAnime = (Instantiate(Resources.Load("SlashLogoAnimationPrefab"), new Vector3(10000, 10000, 10000), default(Quaternion)) as GameObject).GetComponent<SlashLogoAnimation>();
        while (logoAnime.isRunning)
        {
            yield return new WaitForSeconds(0);
        }
        Destroy(logoAnime.gameObject);
    }
}
