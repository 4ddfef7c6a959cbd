// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenRotation and the game's
// TweenPositionRelative), written from the game's callers. A tween runs only once played: each
// Update moves it linearly over `duration` seconds of unscaled time (as NGUI ignores time scale),
// applies the value, and at the end stops and disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public int tweenGroup = 0;

	float factor;
	bool forward = true;
	bool playing;

	public bool IsPlaying { get { return playing && enabled; } }

	public void Play(bool forward)
	{
		this.forward = forward;
		playing = true;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Back to the start of the current direction, with the start value applied.</summary>
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		OnUpdate(factor);
	}

	/// <summary>A tween that was not played by its first frame stays still, disabled.</summary>
	void Start()
	{
		if (!playing)
			enabled = false;
	}

	void Update()
	{
		if (!playing)
			return;
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		OnUpdate(factor);
		if (factor == (forward ? 1f : 0f))
		{
			playing = false;
			enabled = false;
		}
	}

	/// <summary>Applies the value at this point of the tween (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float t);

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = from + (to - from) * t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void OnUpdate(float t) { transform.localScale = Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float t) { transform.eulerAngles = Lerp(from, to, t); }
}

/// <summary>The game's position tween: from and to are positions relative to the screen (0.5, 0.5 is
/// its centre), applied to localPosition in pixels from the centre.</summary>
public class TweenPositionRelative : UITweener
{
	public Vector2 from;
	public Vector2 to;

	protected override void OnUpdate(float t)
	{
		Vector2 p = from + (to - from) * t;
		transform.localPosition = new Vector3((p.x - 0.5f) * Screen.width, (p.y - 0.5f) * Screen.height, transform.localPosition.z);
	}
}
