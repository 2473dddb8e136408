using System;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using CpuBattle = Numer0n.Tests.BattleSceneTests.CpuBattle;

namespace Numer0n.Tests
{
    [Collection("GameServer")]
    public class ItemTests
    {
        private readonly ITestOutputHelper output;
        public ItemTests(ITestOutputHelper output) { this.output = output; }

        static void Start(CpuBattle battle, string level, string number, params string[] items)
        {
            battle.Tap("CPU_DESC_TEXT_" + number.Length + "_DIGIT");
            battle.Tap(level);
            Assert.True(battle.Player.WaitScene("Battle", 6000));
            foreach (string item in items) battle.Tap(item);
            battle.Tap("BUTTON_OK");
            foreach (char digit in number) battle.Tap("BattleSetNumber_" + digit);
            battle.Tap("I056");
        }

        static void UseItem(CpuBattle battle, string item)
        {
            battle.Tap("I997");
            battle.Tap(item);
            battle.Tap("OK");
            Assert.True(battle.Wait(() => battle.Find("BattleSetNumber_Disable") == null));
        }

        static void Call(CpuBattle battle, string number)
        {
            foreach (char digit in number) battle.Tap("BattleSetNumber_" + digit);
            battle.Tap("BattleSetNumber_Enter");
        }

        static string Wrong(string answer) { return answer.Substring(1) + answer[0]; }

        /// <summary>Taps a card on the battle table where the main camera shows it.</summary>
        static void TapCard(CpuBattle battle, Card_Object card)
        {
            Vector3 p = Effects.CameraEffects.mainCamera.WorldToScreenPoint(card.transform.position);
            battle.Player.Tap(p.x, UnityEngine.Screen.height - p.y);
        }

        [Fact]
        public void Explore()
        {
            using (CpuBattle battle = new CpuBattle())
            {
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_HIGHLOW_BUTTON", "USEITEM_SLASH_BUTTON", "USEITEM_TARGET_BUTTON");
                Assert.True(battle.WaitOffenceOrResult());
                string cpu = battle.App.GameInfo.OpponentNumber;
                output.WriteLine("CPU number " + cpu);
                foreach (Card_Object c in Effects.CardEffects.enemyCards)
                    output.WriteLine("enemy card " + c.number + " " + c.transform.position + " move on " + c.move.gameObject.name + " target " + (c.move.target == c) + " face " + (c.faceRenderer == null ? "null" : c.faceRenderer.gameObject.name + c.faceRenderer.GetHashCode()));
                output.WriteLine("before HL: " + string.Join(",", Effects.CardEffects.enemyCards.Select(c => c.number + ":" + c.faceRenderer.material.GetHashCode() + ":" + c.faceRenderer.material.mainTexture?.name)));
                UseItem(battle, "ItemBattleHighLow");
                Assert.True(battle.Wait(() => battle.App.GameInfo.PlayerLog.Count > 0));
                for (int i = 0; i < 30; i++) battle.Player.Step();
                output.WriteLine("during HL: " + string.Join(",", Effects.CardEffects.enemyCards.Select(c => c.number + ":" + c.faceRenderer.material.GetHashCode() + ":" + c.faceRenderer.material.mainTexture?.name)));
                Assert.True(battle.WaitOffenceOrResult());
                output.WriteLine("after HL: " + string.Join(",", Effects.CardEffects.enemyCards.Select(c => c.faceRenderer.material.mainTexture?.name)));
                Call(battle, Wrong(cpu));
                Assert.True(battle.WaitOffenceOrResult());
                UseItem(battle, "ItemSlash");
                Assert.True(battle.Wait(() => GameObject.Find("Slash Number Card") != null && GameObject.Find("Slash Number Card").renderer.enabled));
                output.WriteLine("slash card " + GameObject.Find("Slash Number Card").GetComponent<GUILabelScript>().texture?.name);
                Assert.True(battle.WaitOffenceOrResult());
                output.WriteLine(battle.Player.Screen());
                Call(battle, Wrong(cpu));
                Assert.True(battle.WaitOffenceOrResult());
                UseItem(battle, "ItemTarget");
                Target_Common_TargetNumbers dial = UnityEngine.Object.FindObjectOfType(typeof(Target_Common_TargetNumbers)) as Target_Common_TargetNumbers;
                Assert.True(battle.Wait(() => dial.isPresent));
                Card_Object pick = Engine.Objects.Select(o => o.GetComponent<Card_Object>()).First(c => c != null && c.transform.parent == dial.transform && c.number == cpu[0] - (int)'0');
                TapCard(battle, pick);
                Assert.True(battle.WaitOffenceOrResult());
                output.WriteLine(battle.Player.Screen());
            }
        }
    }
}
