// Stand-in for the i-mobile SDK's Unity plug-in: spots are registered, started and shown; the SDK's messages (imobileSdkAdsDidReady, imobileSdkAdsSpotDidShow) go to the observers' GameObjects.
using System.Collections.Generic;
using UnityEngine;

public class IMobileSdkAdsUnityPlugin
{
	public enum AdType { BANNER, BIG_BANNER, MEDIUM_RECTANGLE, ICON }
	public enum AdAlignPosition { LEFT, CENTER, RIGHT }
	public enum AdValignPosition { TOP, MIDDLE, BOTTOM }

	static readonly List<string> observers = new List<string>();
	static readonly Dictionary<int, bool> views = new Dictionary<int, bool>();
	static int lastViewId;

	public static void addObserver(string gameObjectName)
	{
		if (!observers.Contains(gameObjectName))
			observers.Add(gameObjectName);
	}

	public static void removeObserver(string gameObjectName) { observers.Remove(gameObjectName); }

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		Debug.Log(string.Format("i-mobile: inline spot {2} registered (publisher {0}, media {1})", publisherId, mediaId, spotId));
	}

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		Debug.Log(string.Format("i-mobile: full-screen spot {2} registered (publisher {0}, media {1})", publisherId, mediaId, spotId));
	}

	public static void start(string spotId)
	{
		Debug.Log("i-mobile: start " + spotId);
		// Observers get imobileSdkAdsDidReady at once, within this call, because SendMessage runs
		// their handlers synchronously; the real SDK sends it only after the ad has been fetched.
		Notify("imobileSdkAdsDidReady", spotId);
	}

	public static void show(string spotId)
	{
		Debug.Log("i-mobile: full-screen ad " + spotId + " shown");
		Notify("imobileSdkAdsSpotDidShow", spotId);
	}

	public static int show(string spotId, AdType type, int left, int top, IMobileIconParams iconParams = null)
	{
		views[++lastViewId] = true;
		Debug.Log(string.Format("i-mobile: {0} view {1} of {2} at {3},{4}", type, lastViewId, spotId, left, top));
		Notify("imobileSdkAdsSpotDidShow", spotId);
		return lastViewId;
	}

	public static void setVisibility(int viewId, bool visible)
	{
		views[viewId] = visible;
		Debug.Log("i-mobile: view " + viewId + (visible ? " visible" : " hidden"));
	}

	public static bool isVisible(int viewId) { return views.ContainsKey(viewId) && views[viewId]; }

	static void Notify(string message, string spotId)
	{
		foreach (var observer in observers.ToArray())
		{
			var go = GameObject.Find(observer);
			if (go != null)
				go.SendMessage(message, spotId);
		}
	}
}

public class IMobileIconParams
{
	public int iconNumber;
	public int iconViewLayoutWidth;
	public bool iconTitleEnable;
	public string iconTitleFontColor;
	public bool iconTitleShadowEnable;
	public string iconTitleShadowColor;
	public int iconTitleShadowDx;
	public int iconTitleShadowDy;
}

// Left and top, in screen pixels, of an ad placed at an anchor; ad sizes are in density-independent points.
public static class IMobileSdkAdsViewUtility
{
	public static int getLeft(IMobileSdkAdsUnityPlugin.AdAlignPosition anchor, IMobileSdkAdsUnityPlugin.AdType type, IMobileIconParams iconParams)
	{
		return Place((int)anchor, Screen.width, Size(type, iconParams, true));
	}

	public static int getTop(IMobileSdkAdsUnityPlugin.AdValignPosition anchor, IMobileSdkAdsUnityPlugin.AdType type, IMobileIconParams iconParams)
	{
		return Place((int)anchor, Screen.height, Size(type, iconParams, false));
	}

	// anchor 0 start, 1 centre, 2 end; an ad wider than the screen starts at its edge
	static int Place(int anchor, int screenSize, float adSize)
	{
		return Mathf.Max(0, Mathf.RoundToInt((screenSize - adSize) * anchor / 2f));
	}

	static float Size(IMobileSdkAdsUnityPlugin.AdType type, IMobileIconParams iconParams, bool width)
	{
		int w = 320, h = 50;
		switch (type)
		{
			case IMobileSdkAdsUnityPlugin.AdType.BIG_BANNER: h = 100; break;
			case IMobileSdkAdsUnityPlugin.AdType.MEDIUM_RECTANGLE: w = 300; h = 250; break;
			case IMobileSdkAdsUnityPlugin.AdType.ICON: w = iconParams != null ? iconParams.iconViewLayoutWidth : 75; h = 75; break;
		}
		return (width ? w : h) * (Screen.dpi > 0 ? Screen.dpi / 160f : 1f);
	}
}
