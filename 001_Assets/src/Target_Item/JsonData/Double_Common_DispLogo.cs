/// <summary>
/// Plays a two-pass logo animation on five GUI textures made in Start: one back layer and four
/// title-style layers. Each pass moves two title copies, one starting at the top edge and one at
/// the bottom, toward (50, logoDefaultY) while fading from clear to white at half alpha. It then
/// fades the back and afterimage layers, clears the titles and starts the flash layer's shock. The
/// first pass fades back and afterimage to grey at alpha 0.5, and the second fades them to alpha 0.
/// The phases add up to at least 0.5+0.5+0.5+0.5+0.5+0.4 = 2.9 s.
/// </summary>
public class Double_Common_DispLogo : ItemLogo_Behavior {
    BaseGUITexture backGUITexture;
    BaseGUITexture afterimageGUITexture;
    BaseGUITexture titleGUITexture1;
    BaseGUITexture titleGUITexture2;
    BaseGUITexture flashGUITexture;

    /// <summary>
    /// The texture fields stay null until Start has run.
    /// </summary>
    private void Start() {
        backGUITexture = CreateNewBackTexture();
        afterimageGUITexture = CreateNewTitleTexture();
        titleGUITexture1 = CreateNewTitleTexture();
        titleGUITexture2 = CreateNewTitleTexture();
        flashGUITexture = CreateNewTitleTexture();
    }

    //公開情報
    //処理開始
    public override void StartEffect() {
        BaseStartEffect();
    }

    //メイン処理
    protected override System.Collections.Generic.IEnumerator <UnityEngine.WaitForSeconds> InternalMainCoroutine() {
        TextureEnable(true);

        Effects.SoundEffects.Double.Play();
        float nowTime = 0.5f;
        // Rect is a struct, so changing nowRect leaves baseRect untouched.
        UnityEngine.Rect nowRect = titleGUITexture1.baseRect;
        // Screen.height puts the first title copy at the top edge of the screen, and y 0 puts the
        // second at the bottom.
        nowRect.y = UnityEngine.Screen.height;
        titleGUITexture1.guiTexture.pixelInset = nowRect;
        titleGUITexture1.StartMoveTo(50, logoDefaultY, nowTime);
        // Fades from fully clear black to white at alpha 0.5 over the same 0.5 s as the move.
        titleGUITexture1.colorInTime.StartProgress(new UnityEngine.Color(0, 0, 0, 0), new UnityEngine.Color(1, 1, 1, 0.5f), nowTime);
        nowRect = titleGUITexture2.baseRect;
        nowRect.y = 0;
        titleGUITexture2.guiTexture.pixelInset = nowRect;
        titleGUITexture2.StartMoveTo(50, logoDefaultY, nowTime);
        titleGUITexture2.colorInTime.StartProgress(new UnityEngine.Color(0, 0, 0, 0), new UnityEngine.Color(1, 1, 1, 0.5f), nowTime);
        while (titleGUITexture1.rectInTime.isRunning ||
            titleGUITexture1.colorInTime.isRunning ||
            titleGUITexture2.rectInTime.isRunning ||
            titleGUITexture2.colorInTime.isRunning) {
            yield return new UnityEngine.WaitForSeconds(0);
        }

        nowTime = 0.5f;
        backGUITexture.StartColorTo(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f), nowTime);
        afterimageGUITexture.StartColorTo(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f), nowTime);
        titleGUITexture1.StartColorTo(new UnityEngine.Color(0, 0, 0, 0), nowTime);
        titleGUITexture2.StartColorTo(new UnityEngine.Color(0, 0, 0, 0), nowTime);
        flashGUITexture.StartShock(3, 1, nowTime);
        // Waits until every colour fade and the flash shock have stopped.
        while (backGUITexture.colorInTime.isRunning ||
            afterimageGUITexture.colorInTime.isRunning ||
            titleGUITexture1.colorInTime.isRunning ||
            titleGUITexture2.colorInTime.isRunning ||
            flashGUITexture.shockInTime.isRunning) {
            yield return new UnityEngine.WaitForSeconds(0);
        }

        // Holds the first pass for 0.5 s before the second begins.
        nowTime = 0.5f;
        yield return new UnityEngine.WaitForSeconds(nowTime);

        nowTime = 0.5f;
        nowRect = titleGUITexture1.baseRect;
        nowRect.y = UnityEngine.Screen.height;
        titleGUITexture1.guiTexture.pixelInset = nowRect;
        titleGUITexture1.StartMoveTo(50, logoDefaultY, nowTime);
        titleGUITexture1.colorInTime.StartProgress(new UnityEngine.Color(0, 0, 0, 0), new UnityEngine.Color(1, 1, 1, 0.5f), nowTime);
        nowRect = titleGUITexture2.baseRect;
        nowRect.y = 0;
        titleGUITexture2.guiTexture.pixelInset = nowRect;
        titleGUITexture2.StartMoveTo(50, logoDefaultY, nowTime);
        titleGUITexture2.colorInTime.StartProgress(new UnityEngine.Color(0, 0, 0, 0), new UnityEngine.Color(1, 1, 1, 0.5f), nowTime);
        while (titleGUITexture1.rectInTime.isRunning ||
            titleGUITexture1.colorInTime.isRunning ||
            titleGUITexture2.rectInTime.isRunning ||
            titleGUITexture2.colorInTime.isRunning ||
            afterimageGUITexture.colorInTime.isRunning) {
            yield return new UnityEngine.WaitForSeconds(0);
        }

        nowTime = 0.5f;
        // Alpha 0 hides the back and afterimage layers at the end of the second pass.
        backGUITexture.StartColorTo(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.0f), nowTime);
        afterimageGUITexture.StartColorTo(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.0f), nowTime);
        titleGUITexture1.StartColorTo(new UnityEngine.Color(0, 0, 0, 0), nowTime);
        titleGUITexture2.StartColorTo(new UnityEngine.Color(0, 0, 0, 0), nowTime);
        flashGUITexture.StartShock(3, 1, nowTime);
        while (backGUITexture.colorInTime.isRunning ||
            afterimageGUITexture.colorInTime.isRunning ||
            titleGUITexture1.colorInTime.isRunning ||
            titleGUITexture2.colorInTime.isRunning ||
            flashGUITexture.shockInTime.isRunning) {
            yield return new UnityEngine.WaitForSeconds(0);
        }

        // Final 0.4 s pause before the coroutine ends.
        nowTime = 0.4f;
        yield return new UnityEngine.WaitForSeconds(nowTime);
    }
}
