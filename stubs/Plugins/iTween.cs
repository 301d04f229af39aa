// Stand-in for the iTween plug-in: a component added to the target that moves a position, scale or value over "time" seconds.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeInOutQuad, easeOutBack }

	string _kind;
	Hashtable _args;
	float _elapsed;
	bool _started;
	object _from;
	object _to;

	/// <summary>"position" to reach, in world space.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }

	/// <summary>"scale" for the local scale to reach.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }

	/// <summary>Sends the target "onupdate" with the value between "from" and "to" (float or Vector3) each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		// A new tween of a kind replaces the one of that kind still running on the target.
		foreach (var old in target.GetComponents<iTween>()) {
			if (old._kind == kind) {
				old._kind = null;
				Destroy(old);
			}
		}
		var tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._args = args;
	}

	float Number(string key, float defaultValue)
	{
		return _args.Contains(key) ? Convert.ToSingle(_args[key]) : defaultValue;
	}

	void Update()
	{
		if (_kind == null) return;
		_elapsed += Time.deltaTime;
		float time = Number("time", 1f);

		// Start values are taken on the first update.
		if (!_started) {
			_started = true;
			if (_kind == "move") {
				_from = transform.position;
				_to = _args["position"];
			} else if (_kind == "scale") {
				_from = transform.localScale;
				_to = _args["scale"];
			} else {
				_from = _args["from"];
				_to = _args["to"];
			}
		}

		float t = time > 0f ? Mathf.Clamp01(_elapsed / time) : 1f;
		var value = Interpolate(Ease(_args.Contains("easetype") ? (EaseType)_args["easetype"] : EaseType.linear, t));
		if (_kind == "move") {
			transform.position = (Vector3)value;
		} else if (_kind == "scale") {
			transform.localScale = (Vector3)value;
		} else if (_args.Contains("onupdate")) {
			gameObject.SendMessage((string)_args["onupdate"], value);
		}
		if (t >= 1f) {
			_kind = null;
			Destroy(this);
		}
	}

	object Interpolate(float e)
	{
		if (_from is Vector3) {
			var from = (Vector3)_from;
			return from + ((Vector3)_to - from) * e;
		}
		float a = Convert.ToSingle(_from);
		return a + (Convert.ToSingle(_to) - a) * e;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
		default: return t;
		}
	}
}
