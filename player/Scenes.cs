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
            { "Room", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(RewardConfirmPopup), typeof(RoomScript2) } },
            { "BattleRequest", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(BattleRequestScript) } },
            { "Login", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(UserStatusChange), typeof(LoginScript) } },
            { "LevelChoice", new[] { typeof(Numer0nSetting), typeof(CameraFade), typeof(LevelChoiceGUI) } },
            { "Quest", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(QuestInfoPopup), typeof(QuestMenuScript) } },
            { "QuestLevel", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(BattleSetNumberScript), typeof(BattleTimeBar), typeof(BattlePopup), typeof(BattleLogScript), typeof(BattleSelectItemPopup), typeof(QuestInfoPopup), typeof(QuestLevelScript) } },
            { "Tutorial", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(Camera), typeof(BattleLogScript), typeof(UserJoinTutorialScript) } },
            { "SingleMode", new[] { typeof(Numer0nSetting), typeof(CameraFade), typeof(SingleModeInput), typeof(SingleModeInfo), typeof(SingleModeInfoScroll), typeof(SingleModeGUI) } },
            { "CPULevel", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(QuestInfoPopup), typeof(CPULevelScript) } },
            { "Battle", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox),
                typeof(BattleSetNumberScript), typeof(BattleTimeBar), typeof(BattlePopup), typeof(BattleLogScript), typeof(BattleSelectItemPopup),
                typeof(StampCacheManager), typeof(BattleSelectStampPopup), typeof(BattleShowStampPopup), typeof(BattleShowSelfStampPopup), typeof(AcquistionPopup),
                typeof(BattleSelectUseItemPopup), typeof(OpponentProfilePopup), typeof(BattleScript) } },
            { "MainMenu", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(UserStatusChange), typeof(StampCacheManager), typeof(RankingScript), typeof(FriendBattleReceiver), typeof(ProfileScript), typeof(AcquistionPopup), typeof(MainMenuScript) } },
            { "Exit", new[] { typeof(ExitScript) } },
            { "OtherMenu", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(LogoutPopup), typeof(OtherMenuScript) } },
            { "OptionMenu", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(OptionMenu) } },
            { "Rules", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(RulesScript) } },
            { "WebSlideShow", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(WebSlideShowScript) } },
            { "Information", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(InformationScript) } },
            { "Inquiry", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(InquiryScript) } },
            { "BBS", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(BBS) } },
            // No scene name for the shop in the code: "Shop". The stamp pack picker and the present window sit on the shop's object.
            { "Shop", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(SwipeControl), typeof(StampCacheManager), typeof(BuyGoldScript), typeof(RewardConfirmPopup), typeof(ShopBuyStamp), typeof(ShopPresentStamp), typeof(ShopScript2) } },
            { "LanguageViewer", new[] { typeof(LanguageViewerScript) } },
            // No scene name for the how-to-play pages in the code (the script's back button goes to OptionMenu): "Explanation".
            { "Explanation", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(ExplanationScript) } },
            { "PageScrollManagerTest", new[] { typeof(PageScrollManagerTest) } },
            { "OpponentProfileTest", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(OpponentProfileTest) } },
            { "EffectTest_BattleStart", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_BattleStart) } },
            { "EffectTest_Change", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_Change) } },
            { "EffectTest_Double", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_Double) } },
            { "EffectTest_HighAndLow", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_HighAndLow) } },
            { "EffectTest_Shuffle", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_Shuffle) } },
            { "EffectTest_Target", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_Target) } },
            { "EffectTest_Time", new[] { typeof(StaticEffectsSetting), typeof(InternalEffectsSetting), typeof(EffectTest), typeof(EffectTest_Time) } },
        };

        /// <summary>The engine components that a part's object carries beside it (what its code takes from its own object).</summary>
        public static readonly Dictionary<Type, Type[]> PartComponents = new Dictionary<Type, Type[]>
        {
            { typeof(BaseGUITexture), new[] { typeof(GUITexture) } },
            // the card prefab: its move, angle, flip and alpha parts and its touch collider sit on the card
            { typeof(Card_Object), new[] { typeof(Card_Object_Move), typeof(Card_Object_Angle), typeof(Card_Object_Reverse), typeof(Card_Object_Alpha), typeof(BoxCollider), typeof(Card_Object_Collider) } },
        };

        /// <summary>Inspector values of parts that their code can't run without (a timer of 0 s would never yield).</summary>
        public static readonly Dictionary<Type, Action<Component>> PartInspector = new Dictionary<Type, Action<Component>>
        {
            { typeof(Camera_Root_Rotate), c =>
                {
                    ((Camera_Root_Rotate)c).rotateSpeed = 60f;
                    // the camera looks at the middle of the battle table
                    GameObject point = Empty(c.transform.parent.gameObject, "Camera Look At Point");
                    point.transform.localPosition = new Vector3(0.5f, 0, 0);
                    ((Camera_Root_Rotate)c).cameraLookAtPoint = point;
                }
            },
            { typeof(Card_Object), CardPrefab },
            { typeof(Card_Effects), CardTable },
            { typeof(Camera_Effects), MainCamera },
            { typeof(Target_Common_TargetNumbers), TargetNumberCards },
        };

        /// <summary>Prefab contents (Resources.Load path -> components and children), as the prefab files held them.</summary>
        public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>
        {
            { "SlashLogoAnimationPrefab", go => go.AddComponent<SlashLogoAnimation>() },
            { "Prefabs/Sprite Prefab", go => { go.AddComponent<Renderer>(); go.AddComponent<SpriteBehaviour>(); } },
            { "DispSlashNumberPrefab", DispSlashNumberPrefab },
        };

        // The battle table as the camera sees it: the main camera at the origin looks along +x; the cards of each row
        // lie along z (Card_Effects spaces them by cardSize), the player's row below the opponent's, the 0-9 target
        // dial beyond them. Sizes are in metres, as the effects' moves (0.01 - 0.1) imply.
        const float CardSize = 0.06f;

        // The main camera sits under a point that faces the table (the effects set the camera's own pose to zero).
        static void MainCamera(Component c)
        {
            GameObject point = Empty(c.transform.parent.gameObject, "Camera Point");
            point.transform.localEulerAngles = new Vector3(0, 90, 0);
            Camera camera = ((Camera_Effects)c).mainCamera;
            camera.transform.parent = point.transform;
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localEulerAngles = Vector3.zero;
        }

        // One number card: the card (its parts, see PartComponents) with its face, back and frame planes.
        static void CardPrefab(Component c)
        {
            Card_Object card = (Card_Object)c;
            GameObject go = card.gameObject;
            card.move = go.GetComponent<Card_Object_Move>();
            card.move.target = card;
            card.angle = go.GetComponent<Card_Object_Angle>();
            card.angle.target = go;
            card.reverse = go.GetComponent<Card_Object_Reverse>();
            card.reverse.target = go;
            card.faceRenderer = Empty(go, "Face").AddComponent<Renderer>();
            card.backRenderer = Empty(go, "Back").AddComponent<Renderer>();
            card.frameRenderer = Empty(go, "Frame").AddComponent<Renderer>();
            card.alpha = go.GetComponent<Card_Object_Alpha>();
            card.alpha.target1 = card.faceRenderer;
            card.alpha.target2 = card.backRenderer;
            go.GetComponent<BoxCollider>().size = new Vector3(CardSize, CardSize, CardSize) * 0.5f;
            go.GetComponent<Card_Object_Collider>().card = card;
            // the template itself stays out of sight (its clones are placed by who instantiates them)
            go.transform.localPosition = new Vector3(0, -100, 0);
        }

        // The card rows: the player's and the opponent's, and where cards are shown to choose from.
        static void CardTable(Component c)
        {
            Card_Effects table = (Card_Effects)c;
            table.cardSize = CardSize;
            table.showPositionSize = CardSize;
            table.myCardPosition = CardRow(c.transform.parent.gameObject, "My Card Position", new Vector3(0.5f, -0.1f, 0));
            table.enemyCardPosition = CardRow(c.transform.parent.gameObject, "Enemy Card Position", new Vector3(0.5f, 0.1f, 0));
            table.frameMyCardPosition = table.myCardPosition;
            table.frameEnemyCardPosition = table.enemyCardPosition;
            table.viewCardPosition = Empty(c.transform.parent.gameObject, "View Card Position").transform;
            table.viewCardPosition.localPosition = new Vector3(0.4f, 0, 0);
            table.showCardPosition = Empty(c.transform.parent.gameObject, "Show Card Position").transform;
            table.showCardPosition.localPosition = new Vector3(0.4f, 0.05f, 0);
        }

        static Card_Position CardRow(GameObject root, string name, Vector3 position)
        {
            GameObject go = Empty(root, name);
            go.transform.localPosition = position;
            Card_Position row = go.AddComponent<Card_Position>();
            row.angle = go.AddComponent<Card_Object_Angle>();
            row.angle.target = go;
            return row;
        }

        // The 0-9 dial of Target turns in its own plane, so it hangs under a root that faces the camera. It stands
        // beyond the card rows: its cards keep their colliders while hidden and must not take the taps on the rows' cards.
        static void TargetNumberCards(Component c)
        {
            Target_Common_TargetNumbers dial = (Target_Common_TargetNumbers)c;
            dial.dist = 0.08f;
            GameObject root = Empty(c.transform.parent.gameObject, "Target Number Card Root");
            root.transform.localPosition = new Vector3(0.6f, 0, 0);
            root.transform.localEulerAngles = new Vector3(0, 90, 0);
            c.transform.parent = root.transform;
            c.transform.localPosition = Vector3.zero;
            dial.targetCardPoint = Empty(c.transform.parent.gameObject, "Target Card Point").transform;
        }

        // The Slash number: the caption, two backs that spin in, the card cut in two halves, and the number card.
        static void DispSlashNumberPrefab(GameObject go)
        {
            DispSlashNumberScript slash = go.AddComponent<DispSlashNumberScript>();
            slash.text = Empty(go, "Slash Number Text");
            slash.text.AddComponent<GUILabelScript>();
            slash.backCards = Empty(go, "Back Cards");
            slash.backCards.AddComponent<GUIObjectBase>();
            slash.backCard1 = Mesh<GUILabelScript>(slash.backCards, "Back Card 1");
            slash.backCard2 = Mesh<GUILabelScript>(slash.backCards, "Back Card 2");
            GameObject halves = Empty(go, "Slash Cards");
            slash.slashCardTop = Mesh<GUILabelScript>(halves, "Slash Card Top");
            slash.slashCardBottom = Mesh<GUILabelScript>(halves, "Slash Card Bottom");
            slash.numberCard = Mesh<GUILabelScript>(go, "Slash Number Card");
            foreach (GameObject shown in new[] { slash.slashCardTop, slash.slashCardBottom, slash.numberCard }) shown.renderer.enabled = false;
        }

        static GameObject Mesh<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Empty(parent, name);
            go.AddComponent<T>();
            return go;
        }

        /// <summary>Inspector values that a scene's layout needs (positions, skins, array sizes), set before Awake as the scene file would.</summary>
        public static readonly Dictionary<string, Action<GameObject>> Inspector = new Dictionary<string, Action<GameObject>>
        {
            { "Battle", SpriteScreenCamera },
            { "QuestLevel", SpriteScreenCamera },
            { "EffectTest_BattleStart", SpriteScreenCamera },
            // the scenes' strings, in the words of the scripts' own fallbacks
            { "MainMenu", root => root.GetComponent<FriendBattleReceiver>().InvitationString = "Invitation" },
            { "BattleRequest", root => root.GetComponent<BattleRequestScript>().InBattleString = "Battle" },
            { "Shop", root => root.GetComponent<ShopPresentStamp>().InBattleString = "Battle" },
            { "LanguageViewer", root =>
                {
                    LanguageViewerScript viewer = root.GetComponent<LanguageViewerScript>();
                    viewer.Japanese = "日本語";
                    viewer.English = "English";
                    viewer.Korian = "한국어";
                    viewer.ReadError = "Read Error";
                }
            },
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
            { "Tutorial", TutorialLayout },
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
        };
    
        // The screen the battle end logos (SpriteAnimeBehaviour sprites) are drawn on: an orthographic camera of its own, away from the rest.
        static void SpriteScreenCamera(GameObject root)
        {
            GameObject go = Empty(root, "Sprite Screen");
            go.transform.localPosition = new Vector3(0, -10000, 0);
            go.AddComponent<SpriteScreen>().camera.orthographic = true;
        }

        // The Tutorial scene's objects, as its scene file holds them: the level select screen on the root (its camera),
        // the battle screen, the text window and the fade screen, each a GUI screen with its own camera, side by side
        // in the world. Positions are screen pixels (top-left origin) on each screen; mesh buttons are tapped by raycast.
        static void TutorialLayout(GameObject root)
        {
            UserJoinTutorialScript tutorial = root.GetComponent<UserJoinTutorialScript>();
            // The blank parts made for the script's references before this layout (one of each kind, at the root, a box
            // collider round the cameras for the button) are no objects of the scene file: the layout below makes them.
            string[] blank = { typeof(TextWindowScript).Name, typeof(GUITextScript).Name, typeof(GUILabelScript).Name, typeof(GUIButtonScript).Name, typeof(GUIScreenScript).Name };
            for (int i = root.transform.childCount - 1; i >= 0; i--)
                if (Array.IndexOf(blank, root.transform.GetChild(i).name) >= 0) root.transform.GetChild(i).parent = null;
            root.transform.localPosition = new Vector3(0, 0, -100);
            Camera rootCamera = root.GetComponent<Camera>();
            rootCamera.orthographic = true;
            rootCamera.orthographicSize = UnityEngine.Screen.height / 2f;

            GameObject battle = GuiScreen(root, "Battle Screen", 5000, false);
            GameObject window = GuiScreen(root, "Text Window", 10000, false);
            GameObject fade = GuiScreen(root, "Fade Screen", 15000, true);
            tutorial.battleGUIScreen = battle.GetComponent<GUIScreenScript>();
            tutorial.fadeScreen = fade.GetComponent<GUIScreenScript>();
            SpriteScreenCamera(root);
            Mesh<GUILabelScript>(fade, "Fade Plane", 320, 480, 640, 960);

            // level select
            Mesh<GUILabelScript>(root, "Title Label", 320, 60, 400, 80);
            Button(root, "Back Button", 320, 880, 195, 65, root, "BackButton_Clicked");
            Type[] levels = { typeof(Level_01_SetNumber), typeof(Level_02_Eat), typeof(Level_03_Bite), typeof(Level_04_Practice),
                typeof(Level_05_AttackItem), typeof(Level_06_DefenceItem), typeof(Level_08_Stamp), typeof(Level_07_Battle) };
            for (int i = 0; i < levels.Length; i++)
            {
                int n = i + 1;
                float y = 160 + i * 85;
                Text(root, "Level " + n + " Level Text", 100, y);
                GameObject titleText = Text(root, "Level " + n + " Title Text", 360, y);
                GameObject button = Button(root, "Level " + n, 320, y, 560, 75, root, null);
                // the stamp popup (added with the level) takes its swipe control and stamp cache from its object
                button.AddComponent<SwipeControl>();
                button.AddComponent<StampCacheManager>();
                UserJoinTutorialLevelButtonEventBase level = (UserJoinTutorialLevelButtonEventBase)button.AddComponent(levels[i]);
                level.level = n;
                level.titleText = titleText.AddComponent<GUITextScript>();
                level.clearLabel = Mesh<GUILabelScript>(root, "Level " + n + " Clear Label", 600, y, 60, 60);
            }
            Empty(root, "Target Card Point");
            Empty(root, "Target Number Card Root");

            // battle screen
            tutorial.tutorialTitleText = Text(battle, "Title Text", 320, 40).AddComponent<GUITextScript>();
            Mesh<GUILabelScript>(battle, "Level Label", 60, 40, 100, 50);
            tutorial.tutorialLevelText = Text(battle, "Level Text", 120, 40).AddComponent<GUITextScript>();
            tutorial.tutorialOpponentIcon = Mesh<GUILabelScript>(battle, "Opponent Icon", 580, 40, 80, 80);
            tutorial.tutorialCharIcom = Mesh<GUILabelScript>(battle, "Char Icon", 60, 900, 80, 80);
            tutorial.tutorialMenuButton = Button(battle, "Menu Button", 560, 120, 150, 60, root, "MenuButton_Clicked").GetComponent<GUIButtonScript>();
            Mesh<GUILabelScript>(battle, "Menu Label", 560, 180, 150, 40);
            Text(battle, "Tutorial Text", 320, 220);
            Text(battle, "Use Text", 320, 260);
            Text(battle, "Use Item Text", 320, 300);
            tutorial.itemButton = Button(battle, "Item Button", 480, 900, 303, 79, root, "ItemButton_Clicked").GetComponent<GUIButtonScript>();
            tutorial.stampButton = Button(battle, "Stamp Button", 160, 900, 303, 79, root, "StampButton_Clicked").GetComponent<GUIButtonScript>();
            tutorial.inactiveItemButton = Mesh<GUILabelScript>(battle, "Inactive Item Button", 480, 900, 303, 79);
            tutorial.inactiveStampButton = Mesh<GUILabelScript>(battle, "Inactive Stamp Button", 160, 900, 303, 79);
            tutorial.arrowGroup = Empty(battle, "Arrow Group").AddComponent<GUIGroupScript>();
            GameObject arrow = Mesh<GUILabelScript>(tutorial.arrowGroup.gameObject, "Item Arrow", 480, 800, 64, 64).gameObject;
            arrow.AddComponent<ItemArrowScript>().vctArrowDrawPosition = new Vector2(160, 780);
            tutorial.itemLabel = Mesh<GUILabelScript>(battle, "Item Label", 320, 400, 120, 120);
            tutorial.itemText = Text(battle, "Item Text", 320, 480).AddComponent<GUITextScript>();
            tutorial.itemSelectGroup = Empty(battle, "Item Select Group").AddComponent<GUIGroupScript>();
            tutorial.itemDectionGroup = Empty(battle, "Item Decision Group").AddComponent<GUIGroupScript>();
            string[] items = { "Double", "HighAndLow", "Target", "Slash", "Shuffle", "Change" };
            GUIButtonScript[] itemButtons = new GUIButtonScript[6], itemIcons = new GUIButtonScript[6];
            for (int i = 0; i < items.Length; i++)
            {
                itemButtons[i] = Button(tutorial.itemSelectGroup.gameObject, items[i] + " Button", 110 + (i % 3) * 210, 560 + (i / 3) * 100, 200, 90, root, "ItemSelected_Clicked").GetComponent<GUIButtonScript>();
                // each item's decision icon opens over its button in the item list, which stays shown
                itemIcons[i] = Button(tutorial.itemDectionGroup.gameObject, items[i] + " Icon", 110 + (i % 3) * 210, 560 + (i / 3) * 100, 160, 80, root, "ItemDecision_Clicked").GetComponent<GUIButtonScript>();
                itemIcons[i].transform.localPosition -= new Vector3(0, 0, 10);
            }
            tutorial.doubleButton = itemButtons[0]; tutorial.highAndLowButton = itemButtons[1]; tutorial.targetButton = itemButtons[2];
            tutorial.slashButton = itemButtons[3]; tutorial.shuffleButton = itemButtons[4]; tutorial.changeButton = itemButtons[5];
            tutorial.doubleIcon = itemIcons[0]; tutorial.highAndLowIcon = itemIcons[1]; tutorial.targetIcon = itemIcons[2];
            tutorial.slashIcon = itemIcons[3]; tutorial.shuffleIcon = itemIcons[4]; tutorial.changeIcon = itemIcons[5];
            tutorial.arrowGroup.visible = false;
            tutorial.itemSelectGroup.visible = false;
            tutorial.itemDectionGroup.visible = false;

            // text window
            TextWindowScript text = window.AddComponent<TextWindowScript>();
            tutorial.textWindow = text;
            text.windowText = Text(window, "Text", 320, 500).AddComponent<GUITextScript>();
            text.lessonLabel = Mesh<GUILabelScript>(window, "Lesson Label", 320, 380, 300, 60);
            text.clearLabel = Mesh<GUILabelScript>(window, "Clear Label", 320, 380, 300, 60);
            text.nextButton = Button(window, "Next Button", 320, 700, 195, 65, window, "NextButton_Clicked").GetComponent<GUIButtonScript>();
            text.startButton = Button(window, "Start Button", 320, 700, 195, 65, window, "NextButton_Clicked").GetComponent<GUIButtonScript>();
            text.okButton = Button(window, "OK Button", 320, 700, 195, 65, window, "NextButton_Clicked").GetComponent<GUIButtonScript>();
        }

        // A GUI screen: a group with an orthographic camera showing 640x960 pixels, at x in the world.
        static GameObject GuiScreen(GameObject root, string name, float x, bool cameraOn)
        {
            GameObject go = Empty(root, name);
            go.transform.localPosition = new Vector3(x, 0, 0);
            go.AddComponent<GUIScreenScript>();
            Camera camera = go.GetComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = UnityEngine.Screen.height / 2f;
            camera.enabled = cameraOn;
            return go;
        }

        static GameObject Empty(GameObject parent, string name)
        {
            GameObject go = (GameObject)Resources.Load(name, typeof(GameObject));
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            return go;
        }

        // An object of a screen (or of a group at the screen's origin) at pixel (x, y) of it, w x h pixels, 100 in front of its camera.
        static GameObject Place(GameObject screen, string name, float x, float y, float w, float h)
        {
            GameObject go = Empty(screen, name);
            go.transform.localPosition = new Vector3(x - 320, 480 - y, 100);
            go.transform.localScale = new Vector3(w, h, 1);
            return go;
        }

        static T Mesh<T>(GameObject screen, string name, float x, float y, float w, float h) where T : Component
        {
            return Place(screen, name, x, y, w, h).AddComponent<T>();
        }

        // A text mesh object (the TextMesh and its renderer).
        static GameObject Text(GameObject screen, string name, float x, float y)
        {
            GameObject go = Place(screen, name, x, y, 1, 1);
            go.AddComponent<Renderer>();
            go.AddComponent<TextMesh>();
            return go;
        }

        static GameObject Button(GameObject screen, string name, float x, float y, float w, float h, GameObject parentScreen, string eventName)
        {
            GUIButtonScript button = Mesh<GUIButtonScript>(screen, name, x, y, w, h);
            button.parentScreen = parentScreen;
            button.eventName = eventName;
            return button.gameObject;
        }
    }
}
