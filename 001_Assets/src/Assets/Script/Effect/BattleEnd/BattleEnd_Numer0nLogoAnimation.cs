/*
 * Builds the Numer0n logo timeline on four sprites. A background shrinks from scale 2 while fading
 * in, an overlay copy of it sits on top, the title logo pulses outward, and a flash copy of the
 * title grows in while its second texture's offset sweeps across. Everything holds until 5.3 and
 * fades out by 5.8, while the overlay's UV area widens.
 */
using UnityEngine;

/// <summary>
/// ロゴを表示するアニメーションです。
/// </summary>
public class BattleEnd_Numer0nLogoAnimation : SpriteAnimeBehaviour
{
	protected override void Initialize()
	{
		var back = AddSprite("battle/bg_battle");
		var overlayBack = AddSprite("battle/bg_battle");
		var logo = AddSprite("top/title");
		var flash = AddSprite("top/title", "textures/Numer0n Flash Texture");
		const float centerPositionY = 70.33f;
		
		
		
		commonFrame.SetTime(0);
		back.positionAnimation.Add(new Vector2(50, centerPositionY));
		back.scaleAnimation.Add(2);
		back.alphaAnimation.Add(0);
		
		flash.positionAnimation.Add(new Vector2(50, centerPositionY));
		flash.scaleAnimation.Add(0);
		flash.alphaAnimation.Add(0);
		flash.overOffsetAnimation.Add(new Vector2(-0.5f, 0f));
		
		overlayBack.positionAnimation.Add(new Vector2(50, centerPositionY));
		overlayBack.alphaAnimation.Add(0);
		
		logo.positionAnimation.Add(new Vector2(50, centerPositionY));
		logo.alphaAnimation.Add(0);
		
		
		
		// Repeating the earlier flash values keeps its scale at 0 until 0.5 and its offset at -0.5
		// until 0.8, before either changes.
		commonFrame.SetTime(0.5f);
		flash.scaleAnimation.Add(0);
		flash.overOffsetAnimation.Add(new Vector2(-0.5f, 0f));
		
		
		
		commonFrame.SetTime(0.8f);
		flash.overOffsetAnimation.Add(new Vector2(-0.5f, 0f));
		
		
		
		commonFrame.SetTime(1.2f);
		back.scaleAnimation.Add(1);
		back.alphaAnimation.Add(1);
		
		flash.scaleAnimation.Add(0.9f);
		flash.alphaAnimation.Add(1);
		
		overlayBack.alphaAnimation.Add(0);
		overlayBack.alphaAnimation.Add(0.5f);
		overlayBack.uvOffsetAnimation.Add(new Vector2(0f, 0f));
		overlayBack.uvSizeAnimation.Add(new Vector2(1f, 1f));
		
		logo.alphaAnimation.Add(0);
		logo.alphaAnimation.Add(0.5f);
		logo.scaleAnimation.Add(1);
		
		
		// The logo grows from 1 to 1.4 between 1.2 and 1.9 while its alpha drops from 0.5 to 0.
		commonFrame.SetTime(1.5f);
		logo.alphaAnimation.Add(0.5f);
		logo.scaleAnimation.Add(1.2f);
		
		
		
		commonFrame.SetTime(1.9f);
		logo.alphaAnimation.Add(0f);
		logo.scaleAnimation.Add(1.4f);
		
		
		
		// The flash offset moves from -0.5 to 1 between 0.8 and 2.5.
		commonFrame.SetTime(2.5f);
		flash.overOffsetAnimation.Add(new Vector2(1f, 0f));
		
		
		
		
		commonFrame.SetTime(5.3f);
		back.scaleAnimation.Add(1);
		back.alphaAnimation.Add(1);
		
		flash.scaleAnimation.Add(1.1f);
		flash.alphaAnimation.Add(1);
		
		overlayBack.alphaAnimation.Add(0.5f);
		
		
		
		commonFrame.SetTime(5.8f);
		back.alphaAnimation.Add(0);
		
		flash.alphaAnimation.Add(0);
		
		overlayBack.alphaAnimation.Add(0f);
		overlayBack.uvOffsetAnimation.Add(new Vector2(-0.1f, -0.1f));
		overlayBack.uvSizeAnimation.Add(new Vector2(1.4f, 1.4f));
	}
}
