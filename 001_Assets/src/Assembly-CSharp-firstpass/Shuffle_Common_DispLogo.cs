/*
 * Plays the shuffle logo animation. Start creates the five textures that the coroutine uses, and
 * StartEffect hands off to the inherited BaseStartEffect. The coroutine first fades in the back
 * and title textures. Two copies of the title then sweep across the screen in opposite directions.
 * At the halfway point it starts the fade-out and a flash. Start must have filled the fields
 * before the coroutine reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuffle_Common_DispLogo : ItemLogo_Behavior
{
    protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
    {
        TextureEnable(true);

        Effects.SoundEffects.Shuffle.Play();

        float nowTime = 0.25f;
        // The back fades from fully transparent to half grey at half alpha over 0.25 s, while the
        // title's scaling is started with 3 and 1 over the same 0.25 s.
        backGUITexture.colorInTime.StartProgress(new Color(0, 0, 0, 0), new Color(0.5f, 0.5f, 0.5f, 0.5f), nowTime);
        baseTitleGUITexture.StartScaling(3, 1, nowTime);
        baseTitleGUITexture.colorInTime.StartProgress(new Color(0, 0, 0, 0), new Color(0.5f, 0.5f, 0.5f, 0.5f), nowTime);

        // Only the two colour fades are waited on. The scaling is not checked, though it has the
        // same duration.
        while (backGUITexture.colorInTime.isRunning || baseTitleGUITexture.colorInTime.isRunning)
        {
            yield return new WaitForSeconds(0);
        }

        nowTime = 0.1f;
        yield return new WaitForSeconds(nowTime);

        Rect startRect = shuffleGUITexture1.baseRect;
        // The sweep runs from just off the left edge to the right edge. For example, with a width
        // of 200 on a 960-wide screen, x goes from -200 to 960.
        startRect.x = -startRect.width;
        Rect endRect = shuffleGUITexture1.baseRect;
        endRect.x = Screen.width;
        nowTime = 0.50f;
        // A duration of 0 sets the colour at once, so the copy is visible from the first frame of
        // the sweep.
        shuffleGUITexture1.StartColorTo(new Color(0.5f, 0.5f, 0.5f, 0.5f), 0);
        shuffleGUITexture1.rectInTime.StartProgress(startRect, endRect, nowTime);
        shuffleGUITexture2.StartColorTo(new Color(0.5f, 0.5f, 0.5f, 0.5f), 0);
        // The second copy runs the same path in reverse, right to left.
        shuffleGUITexture2.rectInTime.StartProgress(endRect, startRect, nowTime);

        while (shuffleGUITexture1.rectInTime.isRunning || shuffleGUITexture2.rectInTime.isRunning)
        {
            // The loop exits once the first sweep is half done, so the fade-out and flash start
            // while both copies are still moving. The sweeps finish on their own.
            if (shuffleGUITexture1.rectInTime.nowProgress >= 0.5f)
            {
                break;
            }
            yield return new WaitForSeconds(0);
        }

        nowTime = 0.50f;
        backGUITexture.StartColorTo(new Color(0, 0, 0, 0), nowTime);
        baseTitleGUITexture.StartColorTo(new Color(0, 0, 0, 0), nowTime);
        // The coroutine ends right after starting these and does not wait for the 0.5 s fades.
        flashGUITexture.StartShock(3, 0.5f, nowTime);
    }

    //Main
    void Start()
    {
        backGUITexture = CreateNewBackTexture();
        baseTitleGUITexture = CreateNewTitleTexture();
        shuffleGUITexture1 = CreateNewTitleTexture();
        shuffleGUITexture2 = CreateNewTitleTexture();
        flashGUITexture = CreateNewTitleTexture();

    }

    public override void StartEffect()
    {
        BaseStartEffect();
    }

    //Parameter
    private BaseGUITexture backGUITexture;
    private BaseGUITexture baseTitleGUITexture;
    private BaseGUITexture shuffleGUITexture1;
    private BaseGUITexture shuffleGUITexture2;
    private BaseGUITexture flashGUITexture;
}
