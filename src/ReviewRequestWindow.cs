/*
 * Shows a single Android rate-us dialog and reports the player's choice. ReviewRequestContext
 * supplies the localized texts, and Show records the callback and marks the window open. The
 * dialog's complete event is mapped to a UserResponse, passed to the callback, and the window is
 * marked closed. The rate button targets the store page built from the running app's package name.
 */
using UnityEngine;
using System;
using UnityUtility;

public class ReviewRequestContext
{
    private const string DEFAULT_TITLE_LOCALIZATION_KEY = "ReviewReminder.Title";
    private const string DEFAULT_MESSAGE_LOCALIZATION_KEY = "ReviewReminder.Message";
    private const string DEFAULT_RATE_LOCALIZATION_KEY = "ReviewReminder.Rate";
    private const string DEFAULT_REMIND_LOCALIZATION_KEY = "ReviewReminder.Remind";
    private const string DEFAULT_DECLINE_LOCALIZATION_KEY = "ReviewReminder.Decline";

    /// <summary>
    /// Field initializers run at construction, so the texts follow the language that is active when
    /// the context is created.
    /// </summary>
    public string title = Localization.Get(DEFAULT_TITLE_LOCALIZATION_KEY);
    public string message = Localization.Get(DEFAULT_MESSAGE_LOCALIZATION_KEY);
    public string rate = Localization.Get(DEFAULT_RATE_LOCALIZATION_KEY);
    public string remind = Localization.Get(DEFAULT_REMIND_LOCALIZATION_KEY);
    public string decline = Localization.Get(DEFAULT_DECLINE_LOCALIZATION_KEY);
}

public static class ReviewRequestWindow
{
	public enum UserResponse
	{
		Rated,
		Remind,
		Never
	}

	const string ANDROID_STORE_URL_BASE = "market://details?id=";
	
	static bool open;
	static Action<UserResponse> returnResponse;

	public static bool isOpen
	{
		get
		{
			return open;
		}
	}

    public static void Show(Action<UserResponse> onActionTaken = null)
	{
        Show(new ReviewRequestContext(), onActionTaken);
	}

    public static void Show(ReviewRequestContext context, Action<UserResponse> onActionTaken = null)
    {
		// Only one window may be open; calling Show again before a response throws.
		CheckNotAlreadyOpen();
			
		open = true;
		returnResponse = onActionTaken;

        ShowPlatformDependantRatePopup(context);
	}
	
	static void OnActionTaken(UserResponse response)
	{
		// open is still true while the callback runs, so calling Show from inside the callback
		// throws.
		returnResponse.SafeInvoke(response);
		returnResponse = null;
			
		open = false;
	}
	
	static void CheckNotAlreadyOpen()
	{
		if (open)
		{
			throw new InvalidOperationException("Review Request Window is already open.");
		}
	}

	
	public static string AndroidStoreURL
	{
		get { return ANDROID_STORE_URL_BASE + GetBundleIdentifier(); }
	}
	
	static void ShowPlatformDependantRatePopup(ReviewRequestContext context)
	{
        string url = AndroidStoreURL;

        var popup = AndroidRateUsPopUp.Create(context.title, context.message, url, context.rate, context.remind, context.decline);
		popup.addEventListener( "complete", OnAndroidRateUsPopupClose );
	}

	/// <summary>
	/// Detaches itself first, so each popup reports only once. A result other than the three
	/// handled ones throws before OnActionTaken, leaving the window marked open.
	/// </summary>
	static void OnAndroidRateUsPopupClose(CEvent e)
	{
		( e.dispatcher as AndroidRateUsPopUp ).removeEventListener( "complete", OnAndroidRateUsPopupClose );
		var response = (AndroidDialogResult)(int)e.data;
			
		switch (response)
		{
		case AndroidDialogResult.RATED:
			OnActionTaken(UserResponse.Rated);
			break;
		case AndroidDialogResult.REMIND:
			OnActionTaken(UserResponse.Remind);
			break;
		case AndroidDialogResult.DECLINED:
			OnActionTaken(UserResponse.Never);
			break;
			
		default:
			throw new InvalidOperationException("Something went terribly wrong. This response should not occur with a Review Request window.");
		}
	}
	
	static string GetBundleIdentifier()
	{
		// Reads the package name from Unity's current Android activity through JNI;
		// AndroidStoreURL appends it to the market prefix.
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		return activity.Call<string>("getPackageName");
	}
}
