using UnityEngine;
using System.Collections;
using UnityUtility;

public class LightGameColorCurtain : MonoBehaviour 
{
	[SerializeField]
	float fadeTime;

	UIWidget _widget;
	UIWidget Widget
	{
		get
		{
			if (_widget == null)
			{
                _widget = GetComponent<UIWidget>();
			}
            return _widget;
		}
	}

	public Coroutine FadeIn(System.Action onFinish = null)
	{
		return FadeTo(1.0f, onFinish);
	}

	public Coroutine FadeOut(System.Action onFinish = null)
	{
		return FadeTo(0.0f, onFinish);
	}

	/// <summary>
	/// A new fade cancels any running one, and the cancelled fade's onFinish never runs. The object
	/// is activated first because coroutines cannot start on an inactive object.
	/// </summary>
	public Coroutine FadeTo(float alpha, System.Action onFinish = null)
	{
		StopAllCoroutines();
		gameObject.SetActive(true);

		return StartCoroutine(CR_FadeTo(alpha, onFinish));
	}

	IEnumerator CR_FadeTo(float destAlpha, System.Action onFinish)
	{
		float startAlpha = Widget.color.a;
		// Unscaled time keeps fades moving while the game is paused with timeScale 0.
		float startTime = Time.realtimeSinceStartup;

		// wait until next frame
		yield return null;

		float lerpT = 0.0f;
		while(lerpT < 1.0f)
		{
			// A fadeTime of zero or less jumps straight to the target alpha on the first step.
			if (fadeTime <= 0.0f)
			{
				lerpT = 1.0f;
			}
			else
			{
				// Example: with fadeTime 0.5 and 0.25 seconds elapsed, lerpT is 0.5, halfway.
				// Mathf.Lerp clamps values past 1.
				lerpT = (Time.realtimeSinceStartup - startTime) / fadeTime;
			}
			SetAlpha(Mathf.Lerp(startAlpha, destAlpha, lerpT));

			// wait until next frame, unless this was the last step: a fade to zero deactivates the
			// object, which would stop this coroutine before onFinish
			if (lerpT < 1.0f)
				yield return null;
		}

		if (onFinish != null)
		{
			onFinish();
		}
	}

	public void SetAlpha(float alpha)
	{
		// An alpha of zero deactivates the whole object, not just the widget.
		gameObject.SetActive(alpha > 0.0f);

		var color = Widget.color;
		color.a = alpha;
		Widget.color = color;
	}
}
