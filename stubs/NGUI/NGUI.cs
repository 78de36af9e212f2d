// Stand-in for NGUI (the UI toolkit the game's screens are built with): widgets keep their state,
// tweens run over game time and call back when they end, UIGrid lays out its children and
// UISpriteAnimation plays for a while and stops. Nothing is drawn.
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
}

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
	public float alpha { get; set; } = 1f;
	public int depth { get; set; }

	/// <summary>
	/// Does nothing here; in NGUI it resizes the widget to the pixel size of its texture or sprite.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
	public UIAtlas atlas { get; set; }
	public float fillAmount { get; set; } = 1f;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D { get; set; }
}

public class UIAtlas : MonoBehaviour
{
}

/// <summary>Setting a sprite shows it at once on the button's own UISprite; a disabled button takes no clicks.</summary>
public class UIButton : MonoBehaviour
{
	string mNormalSprite;

	public bool isEnabled { get; set; } = true;
	public string pressedSprite { get; set; }

	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) {
				sprite.spriteName = value;
			}
		}
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
}

public class UIProgressBar : MonoBehaviour
{
	public float value { get; set; }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

/// <summary>Lays its active children out in one column, 200 apart, in their order.</summary>
public class UIGrid : MonoBehaviour
{
	public void Reposition()
	{
		int i = 0;
		// The spacing and the single column are fixed here, while NGUI's UIGrid takes them from
		// its cellWidth, cellHeight and arrangement fields.
		foreach (Transform child in transform.mChildren) {
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3(0f, -i * 200f, 0f);
				i++;
			}
		}
	}
}

public class UISpriteAnimation : MonoBehaviour, IBusy
{
	/// <summary>
	/// Playing always ends after this half second here, while NGUI's UISpriteAnimation steps
	/// through the atlas frames at its frame rate and loops by default.
	/// </summary>
	const float DURATION = 0.5f;

	float mLeft;

	public bool isPlaying { get { return mLeft > 0f; } }
	bool IBusy.busy { get { return isPlaying; } }

	public void Play() { mLeft = DURATION; }

	void Update() { mLeft -= Time.deltaTime; }
}

public static class NGUITools
{
	/// <summary>Clones the prefab under the parent at local position 0 and scale 1.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0f, 0f, 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		return go;
	}
}

/// <summary>Moves a value from `from` to `to` over `duration` seconds of game time.</summary>
public abstract class UITweener : MonoBehaviour, IBusy
{
	public enum Style { Once, PingPong }

	public Style style;
	public float duration = 1f;
	float mFactor;
	EventDelegate.Callback mOnFinished;

	bool IBusy.busy { get { return enabled && style == Style.Once; } }

	protected abstract void Sample(float factor);

	public void SetOnFinished(EventDelegate.Callback callback) { mOnFinished = callback; }

	public void ResetToBeginning()
	{
		mFactor = 0f;
		Sample(0f);
	}

	public void PlayForward() { enabled = true; }

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) {
			tween = go.AddComponent<T>();
		}
		tween.style = Style.Once;
		tween.duration = duration;
		tween.mFactor = 0f;
		tween.mOnFinished = null;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		// Progress here is linear in game time, with no start delay and no animation curve, and
		// PingPong is the only repeating style; NGUI's UITweener also applies its curve, its delay
		// and a Loop style.
		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (style == Style.Once) {
			if (mFactor < 1f) {
				Sample(mFactor);
				return;
			}
			Sample(1f);
			enabled = false;
			if (mOnFinished != null) {
				mOnFinished();
			}
		} else {
			float f = mFactor % 2f;
			Sample(f > 1f ? 2f - f : f);
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from;
	public float to;
	float mAlpha = 1f;

	public float value {
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : mAlpha; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; else mAlpha = value; }
	}

	protected override void Sample(float factor) { value = from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenColor : UITweener
{
	public Color from;
	public Color to;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.color = Color.Lerp(from, to, factor);
		}
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.color : color;
		tween.to = color;
		return tween;
	}
}
