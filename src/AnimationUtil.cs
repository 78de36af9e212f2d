/*
 * Starts NGUI tweens on a GameObject. PopupIn and PopupOut scale between (0,0,1) and (1,1,1) over
 * 0.2 s, and FadeIn and FadeOut move alpha between 0 and 1 over 0.5 s by default. FadeInOutLoop
 * ping-pongs alpha between 1 and 0.3 and sets no end callback.
 */
using UnityEngine;

/// <summary>
/// Popup and fade animations on NGUI tweens; each calls back when it ends.
/// </summary>
public static class AnimationUtil
{
	private const float POPUP_DURATION = 0.2f;
	private const float FADE_DURATION = 0.5f;

	public static void PopupIn(GameObject target, EventDelegate.Callback callback)
	{
		TweenScale tween = TweenScale.Begin(target, POPUP_DURATION, new Vector3(1f, 1f, 1f));
		// from is set after Begin so the popup always grows from zero, whatever its current scale;
		// z stays 1.
		tween.from = new Vector3(0f, 0f, 1f);
		tween.SetOnFinished(callback);
	}

	public static void PopupOut(GameObject target, EventDelegate.Callback callback)
	{
		// Shrinks from whatever scale the object has now.
		TweenScale.Begin(target, POPUP_DURATION, new Vector3(0f, 0f, 1f)).SetOnFinished(callback);
	}

	public static void FadeIn(GameObject target, EventDelegate.Callback callback = null, float duration = FADE_DURATION)
	{
		TweenAlpha tween = TweenAlpha.Begin(target, duration, 1f);
		// Starts from fully transparent, whatever the current alpha.
		tween.from = 0f;
		tween.SetOnFinished(callback);
	}

	public static void FadeOut(GameObject target, EventDelegate.Callback callback)
	{
		TweenAlpha.Begin(target, FADE_DURATION, 0f).SetOnFinished(callback);
	}

	public static void FadeInOutLoop(GameObject target)
	{
		TweenAlpha tween = TweenAlpha.Begin(target, FADE_DURATION, 0.3f);
		tween.from = 1f;
		// PingPong makes the tween run back and forth between 1 and 0.3 until it is stopped.
		tween.style = UITweener.Style.PingPong;
	}
}
