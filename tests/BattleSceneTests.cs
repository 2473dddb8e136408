using System.Linq;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>The Battle scene's parts, run on the engine stand-in.</summary>
    public class BattleSceneTests
    {
        // Taps the pad key whose texture is Lang/BattleSetNumber_{digit}, then lets the tap go through a frame.
        static void TapKey(int digit)
        {
            DrawnControl key = Engine.Drawn.First(c => c.Kind == "Button" && c.Texture != null && c.Texture.EndsWith("BattleSetNumber_" + digit));
            Engine.Tap(key.Rect.x + key.Rect.width / 2, key.Rect.y + key.Rect.height / 2);
            Engine.Step();
            Engine.Step();
        }

        [Fact]
        public void NumberPadRefusesARepeatedDigit()
        {
            BattleSetNumberScript pad = new GameObject("Battle").AddComponent<BattleSetNumberScript>();
            pad.Initialize(0, 427, 3);
            pad.Visible = true;
            pad.Enable = true;
            Engine.Step();

            TapKey(1);
            TapKey(2);
            TapKey(2);
            Assert.True(pad.IsRepeatedDigit);
            Assert.Equal("12", pad.Number);

            TapKey(3);
            Assert.Equal("123", pad.Number);
            Engine.DestroyAll();
        }
    }
}
