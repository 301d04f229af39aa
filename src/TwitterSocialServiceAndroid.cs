/*
 * Posts to Twitter through the AndroidTwitterManager singleton, one post at a time, with or
 * without an image. The result callback and the posting action are stored first. The action runs
 * at once if the user is already authenticated, or else after the manager's authentication success
 * event. The manager's post events report the outcome, clearing the callback before invoking it.
 */
using UnityEngine;
using System;
using UnityUtility;

public class TwitterSocialServiceAndroid : ISocialService, ISocialServiceWithImageSupport
{
	Action<bool> onFinish;
	Action onAuthFinish;

	public TwitterSocialServiceAndroid()
	{
		var tw = Singletone<AndroidTwitterManager>.instance;
		tw.addEventListener("authentication_succeeded", OnAuthSuccess);
		tw.addEventListener("authentication_failed", OnAuthFail);
		tw.addEventListener("post_succeeded", OnPostSuccess);
		tw.addEventListener("post_failed", OnPostFailed);

		var settings = LightGameFrameworkSettings.Instance;
		// The API key and secret come from the framework settings asset.
		tw.Init(settings.twitterAPIKey, settings.twitterAPISecret);
	}

	~TwitterSocialServiceAndroid()
	{
		var tw = Singletone<AndroidTwitterManager>.instance;

		tw.removeEventListener("authentication_succeeded", OnAuthSuccess);
		tw.removeEventListener("authentication_failed", OnAuthFail);
		tw.removeEventListener("post_succeeded", OnPostSuccess);
		tw.removeEventListener("post_failed", OnPostFailed);
	}

	public void PostText(string text, Action<bool> callback)
	{
		PostTextWithImage(text, null, callback);
	}

	public void PostTextWithImage(string text, Texture2D image, Action<bool> callback)
	{
		// Unlike the Facebook service, a call made while a post is pending is dropped, and its
		// callback is never invoked.
		if (onFinish != null)
		{
			Debug.Log("Post in progress!");
			return;
		}

		onFinish = callback;

		// The lambda captures text and image for the deferred post; a null image selects the
		// text-only call.
		if (image == null)
			onAuthFinish = () => { Singletone<AndroidTwitterManager>.instance.Post(text); };
		else
			onAuthFinish = () => { Singletone<AndroidTwitterManager>.instance.Post(text, image); };

		if (!Singletone<AndroidTwitterManager>.instance.IsAuthed)
		{
			Singletone<AndroidTwitterManager>.instance.AuthificateUser();
		}
		else
		{
			OnAuthSuccess();
		}
	}

	void OnAuthSuccess()
	{
		var pendingPost = onAuthFinish;
		onAuthFinish = null;

		pendingPost.SafeInvoke();
	}

	void OnAuthFail()
	{
		// A failed login clears the pending post and reports false.
		onAuthFinish = null;
		OnPostFailed();
	}

	void OnPostSuccess()
	{
		var onFinish = this.onFinish;
		this.onFinish = null;

		onFinish.SafeInvoke(true);
	}

	void OnPostFailed()
	{
		var onFinish = this.onFinish;
		this.onFinish = null;

		onFinish.SafeInvoke(false);
	}
}
