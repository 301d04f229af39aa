// Stand-in for the Tapjoy plug-in: an event's video content is always ready, and once shown it plays through.
using System;
using UnityEngine;

public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
	void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);
	void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}

public class TapjoyEventRequest
{
}

public static class TapjoyPlugin
{
	public static event Action videoAdCompleted;

	internal static void OnVideoAdCompleted()
	{
		Debug.Log("Tapjoy: video ad completed");
		if (videoAdCompleted != null)
			videoAdCompleted();
	}
}

public class TapjoyEvent
{
	readonly string name;
	readonly string parameter;
	readonly ITapjoyEvent callback;
	bool preload;
	bool ready;

	public TapjoyEvent(string eventName, string eventParameter, ITapjoyEvent callback)
	{
		name = eventName;
		parameter = eventParameter;
		this.callback = callback;
	}

	public void EnablePreload(bool enable) { preload = enable; }

	public void Send()
	{
		Debug.Log("Tapjoy: send event " + name + " (" + parameter + ", preload " + preload + ")");
		ready = true;
		// Both callbacks run synchronously inside Send, before it returns, whereas the real
		// plug-in answers only after the Tapjoy servers respond.
		callback.SendEventSucceeded(this, true);
		callback.ContentIsReady(this, 1);
	}

	public void Show()
	{
		if (!ready)
		{
			Debug.LogWarning("Tapjoy: content of " + name + " is not ready");
			return;
		}
		ready = false;
		Debug.Log("Tapjoy: show content of " + name);
		callback.ContentDidAppear(this);
		TapjoyPlugin.OnVideoAdCompleted();
		callback.ContentDidDisappear(this);
	}
}
