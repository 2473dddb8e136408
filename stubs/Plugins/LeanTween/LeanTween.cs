// Stand-in for the LeanTween Unity plug-in (LTRect tweens used by the battle stamp popups).
// No animation: a tween puts the rect at its end value at once and sends its onComplete message.
using System.Collections;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeInOutQuad, easeOutElastic }

public class LTRect
{
    public Rect rect;

    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public static class LeanTween
{
    public static bool isTweening(LTRect ltRect) { return false; }

    public static void move(LTRect ltRect, Vector2 to, float time, Hashtable options)
    {
        ltRect.rect = new Rect(to.x, to.y, ltRect.rect.width, ltRect.rect.height);
        Complete(options);
    }

    public static void scale(LTRect ltRect, Vector2 to, float time, Hashtable options)
    {
        ltRect.rect = new Rect(ltRect.rect.x, ltRect.rect.y, to.x, to.y);
        Complete(options);
    }

    static void Complete(Hashtable options)
    {
        if (options == null || !(options["onComplete"] is string message)) return;
        if (options["onCompleteTarget"] is GameObject target) target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }
}
