/*
 * A Unity rules menu screen that offers four help slide shows and a way back to the other menu.
 * Awake looks up the scene changer, settings and message box components on the same GameObject,
 * and Start and OnGUI use them without null checks. Start mutes the background music according to
 * the setting and caches the current language name. Each OnGUI pass draws the screen in client
 * coordinates. Every help button needs the network: without it a message box appears, and with it
 * the matching slide show info is stored on the scene changer before switching to the WebSlideShow
 * scene.
 */
using Numer0n.Core;
using UnityEngine;

public class RulesScript : MonoBehaviour
{
    public AudioSource gAudio;
    private SceneChanger comSceneChanger;
    private Numer0nSetting comNmSetting;
    private MessageBox comMsgBox;
    private string strLang;

    void Awake()
    {
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
        comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
        comMsgBox = GetComponent("MessageBox") as MessageBox;
    }

    void Start()
    {
        // The audio is muted when the BGM setting is off.
        gAudio.audio.mute = !comNmSetting.EnableBGM;
        // The language name is read once here and reused for every message box shown from OnGUI.
        strLang = LangManager.GetCurrentLanguage().ToName();
    }

    void Update()
    {
    }

    void OnGUI()
    {
        // Positions and sizes below are in client units, and this matrix scales them to the real
        // screen.
        GUI.matrix = CommonFunc.GetClientMatrix();
        //背景色を描画
        var rect = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight + 5);
        LangManager.DrawLabel(LangMsg.ScreenRules, rect);

        // Turning off GUI.enabled disables every control drawn after this point in the pass, so
        // the buttons cannot be clicked while a message box is open; the labels above are
        // unaffected.
        if (comMsgBox.MessageBoxNum > 0) GUI.enabled = false;

        int intLeft = LangManager.GetLeftCenter(LangMsg.ItemExplanation);
        LangManager.DrawLabel(LangMsg.ItemExplanation, intLeft, 50);

        // Button rows are stacked by percentage of height: with a top of 25 and a step of 12, the
        // four buttons sit at 25, 37, 49 and 61 percent.
        float fltTop = 25f;
        float fltHeight = 12f;
        var centerButton = LangManager.GetCenter(LangMsg.ButtonHowToPlay);
        centerButton.y = CommonFunc.GetYFromPercent(fltTop);
        if (LangManager.Draw(LangMsg.ButtonHowToPlay, centerButton))
        {
            if (!Numer0nSystem.Instance.EnableNetwork)
            {
                comMsgBox.Show(strLang, "0012");
            }
            else
            {
                comSceneChanger.RelayObject = WebSlideShowInfo.CreateBasicRuleInfo(LangManager.GetCurrentLanguage());
                comSceneChanger.Change("WebSlideShow", false);
                Numer0nSystem.StartIndicator();
            }
        }

        var centerButton2 = LangManager.GetCenter(LangMsg.ButtonItemDescription);
        centerButton2.y = CommonFunc.GetYFromPercent(fltTop + 1f * fltHeight);
        if (LangManager.Draw(LangMsg.ButtonItemDescription, centerButton2))
        {
            if (!Numer0nSystem.Instance.EnableNetwork)
            {
                comMsgBox.Show(strLang, "0012");
            }
            else
            {
                comSceneChanger.RelayObject = WebSlideShowInfo.CreateItemTutorialInfo(LangManager.GetCurrentLanguage());
                comSceneChanger.Change("WebSlideShow", false);
                Numer0nSystem.StartIndicator();
            }
        }

        var centerButton3 = LangManager.GetCenter(LangMsg.ButtonDescriptionScreenSummary);
        centerButton3.y = CommonFunc.GetYFromPercent(fltTop + 2f * fltHeight);
        if (LangManager.Draw(LangMsg.ButtonDescriptionScreenSummary, centerButton3))
        {
            if (!Numer0nSystem.Instance.EnableNetwork)
            {
                comMsgBox.Show(strLang, "0012");
            }
            else
            {
                comSceneChanger.RelayObject = WebSlideShowInfo.CreateGameScreenInfo(LangManager.GetCurrentLanguage());
                comSceneChanger.Change("WebSlideShow", false);
                Numer0nSystem.StartIndicator();
            }
        }

        var centerButton4 = LangManager.GetCenter(LangMsg.ButtonBattleModeTutorail);
        centerButton4.y = CommonFunc.GetYFromPercent(fltTop + 3f * fltHeight);
        if (LangManager.Draw(LangMsg.ButtonBattleModeTutorail, centerButton4))
        {
            if (!Numer0nSystem.Instance.EnableNetwork)
            {
                comMsgBox.Show(strLang, "0012");
            }
            else
            {
                comSceneChanger.RelayObject = WebSlideShowInfo.CreateBattleModeTutorialInfo(LangManager.GetCurrentLanguage());
                comSceneChanger.Change("WebSlideShow", false);
                Numer0nSystem.StartIndicator();
            }
        }


        var rectBack = LangManager.GetCenter(LangMsg.ButtonBack);
        // The Back button's top is set so its bottom edge sits 50 units above the bottom of the
        // client area.
        rectBack.y = CommonFunc.ClientHeight - 50 - rectBack.height;
        if (LangManager.Draw(LangMsg.ButtonBack, rectBack))
        {
            // Unlike the help buttons, Back does not depend on the network.
            comSceneChanger.Change("OtherMenu");
        }
    }

    void OnDestroy()
    {
        // Language resources are released and unreferenced assets are unloaded when this screen is
        // destroyed.
        LangManager.Release();
        Resources.UnloadUnusedAssets();
    }
}
