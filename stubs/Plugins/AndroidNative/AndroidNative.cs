// Stand-in for the Android native plug-in: its event dispatcher and singletons, Twitter and Facebook sign-in and posts that succeed, the rate-us popup, message popups and the app's version (its name from the setting APP_VERSION).
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public CEvent(object data, EventDispatcher dispatcher)
	{
		this.data = data;
		this.dispatcher = dispatcher;
	}

	public object data { get; private set; }
	public EventDispatcher dispatcher { get; private set; }
}

// Listeners by event name, with or without the CEvent.
public class EventDispatcher : MonoBehaviour
{
	readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string eventName, Action listener) { Add(eventName, listener); }
	public void addEventListener(string eventName, Action<CEvent> listener) { Add(eventName, listener); }
	public void removeEventListener(string eventName, Action listener) { Remove(eventName, listener); }
	public void removeEventListener(string eventName, Action<CEvent> listener) { Remove(eventName, listener); }

	void Add(string eventName, Delegate listener)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<Delegate>();
		listeners[eventName].Add(listener);
	}

	void Remove(string eventName, Delegate listener)
	{
		if (listeners.ContainsKey(eventName))
			listeners[eventName].Remove(listener);
	}

	public void dispatch(string eventName, object data = null)
	{
		if (!listeners.ContainsKey(eventName))
			return;
		var e = new CEvent(data, this);
		foreach (var listener in listeners[eventName].ToArray())
		{
			if (listener is Action<CEvent>)
				((Action<CEvent>)listener)(e);
			else
				((Action)listener)();
		}
	}
}

public class Singletone<T> : EventDispatcher where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = (T)FindObjectOfType(typeof(T)) ?? new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}
}

public class AndroidTwitterManager : Singletone<AndroidTwitterManager>
{
	public bool IsAuthed { get; private set; }

	public void Init(string consumerKey, string consumerSecret)
	{
		Debug.Log("AndroidTwitterManager: init with key " + consumerKey);
	}

	/// <summary>
	/// Sign-in succeeds at once here, with no Twitter screen, and authentication_succeeded is
	/// dispatched immediately. The real plug-in reports the outcome only after the user signs in.
	/// </summary>
	public void AuthificateUser()
	{
		Debug.Log("AndroidTwitterManager: user signed in");
		IsAuthed = true;
		dispatch("authentication_succeeded");
	}

	/// <summary>
	/// Nothing is sent here and post_succeeded is always dispatched. The real plug-in posts to
	/// Twitter, where the post can fail.
	/// </summary>
	public void Post(string text, Texture2D image = null)
	{
		Debug.Log("AndroidTwitterManager: posted" + (image != null ? " with image: " : ": ") + text);
		dispatch("post_succeeded");
	}
}

public class SPFacebook : Singletone<SPFacebook>
{
	public bool IsLoggedIn { get; private set; }

	public void Init()
	{
		Debug.Log("SPFacebook: init");
	}

	/// <summary>
	/// Login succeeds at once with no Facebook dialog, unlike the real plug-in, which reports only
	/// after the user answers.
	/// </summary>
	public void Login(string scopes)
	{
		Debug.Log("SPFacebook: logged in (" + scopes + ")");
		IsLoggedIn = true;
		dispatch("authentication_succeeded");
	}

	public void PostImage(string caption, Texture2D image)
	{
		Debug.Log("SPFacebook: posted image: " + caption);
		dispatch("post_succeeded");
	}
}

public enum AndroidDialogResult
{
	RATED,
	REMIND,
	DECLINED
}

// The native popup answers by sending its GameObject OnRatePopUpCallBack with RATED, REMIND or DECLINED.
public class AndroidRateUsPopUp : EventDispatcher
{
	string url;

	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
	{
		var popup = new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
		popup.url = url;
		Debug.Log(string.Format("AndroidRateUsPopUp: {0} / {1} [{2}] [{3}] [{4}]", title, message, yes, later, no));
		return popup;
	}

	void OnRatePopUpCallBack(string result)
	{
		var answer = (AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), result, true);
		Debug.Log("AndroidRateUsPopUp: " + answer);
		if (answer == AndroidDialogResult.RATED)
			Application.OpenURL(url);
		dispatch("complete", (int)answer);
		Destroy(gameObject);
	}
}

public static class AndroidNative
{
	public static void showMessage(string title, string message, string ok)
	{
		Debug.Log(string.Format("AndroidNative message: {0} / {1} [{2}]", title, message, ok));
	}
}

public static class AndroidVersion
{
	public static string versionName { get { return Environment.GetEnvironmentVariable("APP_VERSION") ?? "1.0"; } }
	public static int versionCode { get { return 1; } }
}
