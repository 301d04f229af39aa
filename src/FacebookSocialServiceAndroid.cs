/*
 * Posts to Facebook through the SPFacebook singleton, one request at a time. Each post stores its
 * result callback and the posting action. The action then runs at once when already logged in;
 * otherwise a login starts, and its success or failure events continue the flow. Text posts report
 * through the Graph API callback and image posts through the singleton's post events. Either way,
 * the stored callback is cleared before it is invoked.
 */
using System;
using UnityEngine;
using UnityUtility;

public class FacebookSocialServiceAndroid : ISocialService, ISocialServiceWithImageSupport
{
	Action onAuthFinish;
	Action<bool> onFinish;

	public FacebookSocialServiceAndroid()
	{
		var fb = Singletone<SPFacebook>.instance;
		fb.addEventListener("authentication_succeeded", OnAuthSuccess);
		fb.addEventListener("authentication_failed", OnAuthFailed);
		fb.addEventListener("post_succeeded", OnPostSuccess);
		fb.addEventListener("post_failed", OnPostFailed);
		fb.Init();
	}

	~FacebookSocialServiceAndroid()
	{
		var fb = Singletone<SPFacebook>.instance;

		fb.removeEventListener("authentication_succeeded", OnAuthSuccess);
		fb.removeEventListener("authentication_failed", OnAuthFailed);
		fb.removeEventListener("post_succeeded", OnPostSuccess);
		fb.removeEventListener("post_failed", OnPostFailed);
	}

	public void PostText(string text, Action<bool> callback)
	{
		DoActionWithFB(callback, () =>
		{
			var data = new WWWForm();
			data.AddField("message", text);

			FB.API("me/feed", Facebook.HttpMethod.POST, PostCallback, data);
		});
	}

	void PostCallback(FBResult result)
	{
		if (result.Error == null)
		{
			OnPostSuccess();
		}
		else
		{
			OnPostFailed();
		}
	}

	public void PostTextWithImage(string text, Texture2D image, Action<bool> callback)
	{
		DoActionWithFB(callback, () =>
		{
			SPFacebook.instance.PostImage(text, image);
		});
	}

	private void DoActionWithFB(Action<bool> callback, Action action)
	{
		// While a post is pending, a new request is answered at once with false, and the pending
		// callback stays in place.
		if (onFinish != null)
		{
			Debug.Log("Post in progress!");

			callback.SafeInvoke(false);
			return;
		}

		onFinish = callback;
		onAuthFinish = action;

		var fb = SPFacebook.instance;

		if (fb.IsLoggedIn)
		{
			OnAuthSuccess();
		}
		else
		{
			fb.Login("email,publish_actions");
		}
	}

	void OnAuthSuccess()
	{
		// Taking and clearing the action first means a second authentication event cannot run the
		// same post twice.
		var pendingPost = onAuthFinish;
		onAuthFinish = null;

		pendingPost.SafeInvoke();
	}

	void OnAuthFailed()
	{
		onAuthFinish = null;
		OnPostFailed();
	}

	void OnPostSuccess()
	{
		// Clearing the field before invoking lets the callback start another post without being
		// rejected as in progress.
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
