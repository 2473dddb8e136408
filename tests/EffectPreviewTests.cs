using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>The effect preview scenes (EffectTest_*) run by the player, tapped as a user taps the cards on the table.</summary>
    public class EffectPreviewTests
    {
        [Fact]
        public void ShuffleDefence_CardsTappedInANewOrder_AreTheNewNumber()
        {
            using (Player.Player player = new Player.Player())
            {
                player.Load("EffectTest_Shuffle");
                player.Frames(3);
                Assert.True(player.Tap("守備 通常"));
                player.Frames(300);

                // the cards "1", "2", "3" are picked up in the order 3, 1, 2 (the middle one too: nothing hidden may take its tap)
                List<Card_Object> cards = new List<Card_Object>(Effects.CardEffects.myCards);
                // Indexes into the copy taken above: 2, 0, 1 take the third, first and second
                // cards, so with the cards 1, 2, 3 the number read back is "312".
                foreach (int digit in new[] { 2, 0, 1 })
                {
                    Vector3 p = Effects.CameraEffects.mainCamera.WorldToScreenPoint(cards[digit].transform.position);
                    // WorldToScreenPoint counts y from the bottom of the screen and taps count it
                    // from the top, hence the flip.
                    player.Tap(p.x, Screen.height - p.y);
                    player.Frames(60);
                }

                Assert.True(player.WaitText("守備 通常 終了", 2000));
                Assert.Equal("312", Shuffle_InternalResult.GetNewNumbers());
            }
        }
    }
}
