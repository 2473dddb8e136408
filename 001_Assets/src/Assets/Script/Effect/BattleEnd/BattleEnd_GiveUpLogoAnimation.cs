/*
 * Builds the give-up keyframe timeline. A background, the give-up text and the player's icon rise
 * from y 120 to the center while fading in, bob two units and return, hold, nudge three units
 * right, then slide 100 units left and fade out by 2.1. Each block of Add calls follows a
 * commonFrame.SetTime call that gives its time.
 */
using UnityEngine;

/// <summary>
/// ロゴを表示するアニメーションです。
/// </summary>
public class BattleEnd_GiveUpLogoAnimation : SpriteAnimeBehaviour
{
	/// <summary>
	/// Must be assigned before Initialize runs, because it supplies the player sprite; only this
	/// class can read it.
	/// </summary>
	public static Texture iconTexture{ private get; set; }
	
	protected override void Initialize()
	{
		var back = AddSprite("battle/bg_battle");
		var textLogo = AddSprite("battle/giveup_img");
		var player = AddSprite(iconTexture);
		textLogo.sprite.SetBaseWidth(74.304f);
		player.sprite.SetBaseHeight(textLogo.sprite.GetBaseSize().y);
		
		const float centerPositionY = 70.33f;
		// The icon's left edge sits at x 2.2 and the text's right edge at 97.8. With a text width
		// of 74.304, the text is centered at 97.8 - 37.152 = 60.648.
		var playerpos = new Vector2(2.2f + (player.sprite.GetBaseSize().x/2), 120);
		var textpos = new Vector2(97.8f - (textLogo.sprite.GetBaseSize().x/2), 120);
		
		
		
		commonFrame.SetTime(0);
		back.positionAnimation.Add(new Vector2(50, 120));
		back.alphaAnimation.Add(0);
		
		player.positionAnimation.Add(playerpos);
		player.alphaAnimation.Add(0);
		
		textLogo.positionAnimation.Add(textpos);
		textLogo.alphaAnimation.Add(0);
		
		
		
		commonFrame.SetTime(0.3f);
		back.positionAnimation.Add(new Vector2(50, centerPositionY));
		back.alphaAnimation.Add(1);
		
		playerpos.y = centerPositionY;
		player.positionAnimation.Add(playerpos);
		
		textpos.y = centerPositionY;
		textLogo.positionAnimation.Add(textpos);
		
		
		
		commonFrame.SetTime(0.5f);
		
		playerpos.y = centerPositionY + 2;
		player.positionAnimation.Add(playerpos);
		textpos.y = centerPositionY + 2;
		textLogo.positionAnimation.Add(textpos);
		
		
		
		
		commonFrame.SetTime(0.6f);
		back.alphaAnimation.Add(1);
		
		playerpos.y = centerPositionY;
		player.positionAnimation.Add(playerpos);
		player.alphaAnimation.Add(1);
		
		textpos.y = centerPositionY;
		textLogo.positionAnimation.Add(textpos);
		textLogo.alphaAnimation.Add(1);
		
		
		
		
		commonFrame.SetTime(1.5f);

		player.positionAnimation.Add(playerpos);
		textLogo.positionAnimation.Add(textpos);
		
		
		
		
		commonFrame.SetTime(1.6f);
		back.alphaAnimation.Add(1);
		
		playerpos.x += 3;
		player.positionAnimation.Add(playerpos);
		player.alphaAnimation.Add(1);
		
		textpos.x += 3;
		textLogo.positionAnimation.Add(textpos);
		textLogo.alphaAnimation.Add(1);
		

		
		
		commonFrame.SetTime(2.1f);
		back.alphaAnimation.Add(0);
		
		playerpos.x -= 100;
		player.positionAnimation.Add(playerpos);
		player.alphaAnimation.Add(0);
		
		textpos.x -= 100;
		textLogo.positionAnimation.Add(textpos);
		textLogo.alphaAnimation.Add(0);
	}
}
