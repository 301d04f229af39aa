/*
 * Serializable settings records for banner, interstitial and wall ads. AdfurikunUtility holds them
 * as inspector fields and passes each one to the platform API for registration.
 */
using System;

[Serializable]
public class AdfurikunBannerAd
{
	public Position position;
	public AndroidTransition transition;
	public bool visible;
	public string iPhoneAppID;
	public string androidAppID;

	public enum Position
	{
		TOP,
		BOTTOM
	}

	public enum AndroidTransition
	{
		/// <summary>
		/// This is the transition that AdfurikunIconBase passes for every icon frame.
		/// </summary>
		NOTHING,
		RANDOM,
		SLIDE_FROM_RIGHT,
		SLIDE_FROM_LEFT,
		SLIDE_FROM_TOP,
		SLIDE_FROM_BOTTOM,
		FADEIN_FADEOUT
	}
}

[Serializable]
public class AdfurikunIntersAd
{
	public int frequency;
	public int max;
	public string iPhoneAppID;
	public string androidAppID;
	public string intersadButtonName;
	public string cancelButtonName;
	public string customButtonName;
}

[Serializable]
public class AdfurikunWallAd
{
	/// <summary>
	/// AdfurikunUtility registers the wall ad only when iPhoneAppID or androidAppID is non-empty.
	/// </summary>
	public WallAdTheme theme;
	public string iPhoneAppID;
	public string androidAppID;

	public enum WallAdTheme
	{
		RANDOM,
		DARK,
		LIGHT
	}
}
