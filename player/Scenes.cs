// The scenes the player can load: scene name -> the project scripts on the scene's root object,
// as the scene scripts' GetComponent calls imply. Order = AddComponent order (each Awake runs at once),
// so the components a script looks up in its Awake come before it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Numer0n.Player
{
    public static class Scenes
    {
        public static readonly Dictionary<string, Type[]> Table = new Dictionary<string, Type[]>
        {
            { "Login", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(UserStatusChange), typeof(LoginScript) } },
            { "LevelChoice", new[] { typeof(Numer0nSetting), typeof(CameraFade), typeof(LevelChoiceGUI) } },
            { "SingleMode", new[] { typeof(Numer0nSetting), typeof(CameraFade), typeof(SingleModeInput), typeof(SingleModeInfo), typeof(SingleModeInfoScroll), typeof(SingleModeGUI) } },
            { "CPULevel", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(QuestInfoPopup), typeof(CPULevelScript) } },
            { "Battle", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox),
                typeof(BattleSetNumberScript), typeof(BattleTimeBar), typeof(BattlePopup), typeof(BattleLogScript), typeof(BattleSelectItemPopup),
                typeof(BattleSelectStampPopup), typeof(BattleShowStampPopup), typeof(BattleShowSelfStampPopup), typeof(AcquistionPopup),
                typeof(BattleSelectUseItemPopup), typeof(OpponentProfilePopup), typeof(BattleScript) } },
        };

        /// <summary>The engine components that a part's object carries beside it (what its code takes from its own object).</summary>
        public static readonly Dictionary<Type, Type[]> PartComponents = new Dictionary<Type, Type[]>
        {
            { typeof(BaseGUITexture), new[] { typeof(GUITexture) } },
        };

        /// <summary>Inspector values of parts that their code can't run without (a timer of 0 s would never yield).</summary>
        public static readonly Dictionary<Type, Action<Component>> PartInspector = new Dictionary<Type, Action<Component>>
        {
            { typeof(Camera_Root_Rotate), c => ((Camera_Root_Rotate)c).rotateSpeed = 60f },
        };

        /// <summary>Inspector values that a scene's layout needs (positions, skins, array sizes), set before Awake as the scene file would.</summary>
        public static readonly Dictionary<string, Action<GameObject>> Inspector = new Dictionary<string, Action<GameObject>>
        {
            { "LevelChoice", root =>
                {
                    LevelChoiceGUI gui = root.GetComponent<LevelChoiceGUI>();
                    gui.tex_caption_pos = new Vector2(124, 60);
                    gui.tex_discription_pos = new Vector2(64, 120);
                    gui.btn_no3_btl_pos = new Vector2(13, 280);
                    gui.btn_no4_btl_pos = new Vector2(13, 460);
                    gui.btn_no5_btl_pos = new Vector2(13, 640);
                    gui.btn_back_pos = new Vector2(13, 830);
                }
            },
            { "SingleMode", root =>
                {
                    SingleModeGUI gui = root.GetComponent<SingleModeGUI>();
                    gui.tex_turn_time_pos = new Vector2(10, 10);
                    gui.tex_turn_pos = new Vector2(10, 55);
                    gui.tex_time_pos = new Vector2(120, 55);
                    gui.tex_giveup_pos = new Vector2(370, 5);
                    gui.card_origin = new Vector2(0, 110);
                    gui.tex_description_pos = new Vector2(20, 672);
                    gui.tex_result_box_pos = new Vector2(0, 330);
                    gui.tex_result_eatbite_pos = new Vector2(122, 350);
                    gui.tex_result_eat_pos = new Vector2(180, 430);
                    gui.tex_result_bit_pos = new Vector2(350, 430);
                    gui.tex_result_numer0n_pos = new Vector2(41, 430);

                    // Number pad: 1-9 in three columns, then Delete, 0, Decide
                    SingleModeInput input = root.GetComponent<SingleModeInput>();
                    input.gSkin.customStyles = new GUIStyle[12];
                    for (int i = 0; i < 12; i++) input.gSkin.customStyles[i] = new GUIStyle { name = i < 10 ? "btn_" + i : i == 10 ? "btn_del" : "btn_dec" };
                    SingleModeInputStruct pad = input.inputPosInfo;
                    pad.origin = new Vector2(13, 330);
                    pad.btn_1_pos = new Vector2(0, 0); pad.btn_2_pos = new Vector2(200, 0); pad.btn_3_pos = new Vector2(400, 0);
                    pad.btn_4_pos = new Vector2(0, 85); pad.btn_5_pos = new Vector2(200, 85); pad.btn_6_pos = new Vector2(400, 85);
                    pad.btn_7_pos = new Vector2(0, 170); pad.btn_8_pos = new Vector2(200, 170); pad.btn_9_pos = new Vector2(400, 170);
                    pad.btn_del_pos = new Vector2(0, 255); pad.btn_0_pos = new Vector2(200, 255); pad.btn_dec_pos = new Vector2(400, 255);

                    // History: the called digits 0-9 and the EAT/BITE columns
                    SingleModeInfo info = root.GetComponent<SingleModeInfo>();
                    info.tex_num_array = new Texture2D[10];
                    info.info_eat_origin.x = 420;
                    info.info_bite_origin.x = 520;
                }
            },
            { "Battle", root =>
                {
                    // The Target effect's objects that BattleScript's Awake places by language (GameObjectEditor.SetTargetNumberPositionX)
                    foreach (string name in new[] { "Target Card Point", "Target Number Card Root" })
                        ((GameObject)Resources.Load(name, typeof(GameObject))).transform.parent = root.transform;
                }
            },
        };
    }
}
