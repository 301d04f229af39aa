// Stand-in for the NGUI UI kit's tweens: components that move a value from `from` to `to` over `duration` seconds of game time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;

	bool _started;
	float _startTime;
	float _factor;

	/// <summary>Plays on from the current point towards `to`.</summary>
	public void PlayForward()
	{
		enabled = true;
	}

	/// <summary>Applies the value at this point, 0 at `from` and 1 at `to`.</summary>
	protected abstract void OnUpdate(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		var tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween._started = false;
		tween._factor = 0f;
		tween.delay = 0f;
		tween.duration = duration;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		// The delay counts from the first update, so callers may set it right after Begin.
		if (!_started) {
			_started = true;
			_startTime = Time.time + delay;
		}
		if (Time.time < _startTime) return;

		_factor = duration > 0f ? Mathf.Clamp01(_factor + Time.deltaTime / duration) : 1f;
		OnUpdate(_factor);
		if (_factor >= 1f) enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget widget { get { return GetComponent<UIWidget>(); } }

	public float value {
		get { return widget != null ? widget.alpha : 1f; }
		set { if (widget != null) widget.alpha = value; }
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		var tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		var tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}
