/*
 * Two logo copies start 400 units to the left and right, one 60 above and one 60 below the default
 * height. They slide to the centre while the background and logos fade in. After a half-second
 * hold, the logos double in scale while everything fades out.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Slashのロゴアニメーションです。
/// 背景がフェードインし、ロゴが左右から切り込んで重なり、拡大しながら消えます。
/// </summary>
public class SlashLogoAnimation : ItemLogoAnimation
{
    protected override void Initialize()
    {
        RegisterBack("item/production/slash/bg_slash", 640, 200);
        RegisterLogo("item/production/slash/logo_slash", 400, 120);

        AddLogoLabel(new Vector3(-400, itemLogoDefaultY + 60, 0));
        AddLogoLabel(new Vector3(400, itemLogoDefaultY - 60, 0));
    }

    protected override IEnumerator MainRoutine()
    {
        Effects.SoundEffects.Slash.Play();

        //左右から中央へ切り込む
        bgAlpha.SetEndValue(1);
        for (int i = 0; i < logoLabels.Count; ++i)
        {
            logoMoves[i].SetEndValue(new Vector3(0, itemLogoDefaultY, 0));
            logoAlphas[i].SetEndValue(1);
        }
        yield return StartCoroutine(LogoAnimation(0.2f));

        yield return new WaitForSeconds(0.5f);

        //拡大しながら消える
        bgAlpha.SetStartValue(1);
        bgAlpha.SetEndValue(0);
        for (int i = 0; i < logoLabels.Count; ++i)
        {
            logoMoves[i].SetStartValue(new Vector3(0, itemLogoDefaultY, 0));
            logoScales[i].SetEndValue(logoLabels[i].scale * 2);
            logoAlphas[i].SetStartValue(1);
            logoAlphas[i].SetEndValue(0);
        }
        yield return StartCoroutine(LogoAnimation(0.3f));
    }
}
