/*
 * Posts its message to a social service chosen by the subclass when the button is released. Awake
 * fetches that service and destroys the button's GameObject when the service isn't implemented. An
 * empty message only logs a warning; otherwise the outcome passed to OnFinish raises
 * OnPostSucceeded or OnPostFailed.
 */
using UnityEngine;
using System;
using UnityUtility;

public abstract class SNSButton : NGUIButtonListener
{
	protected ISocialService service;

	protected abstract ISocialService GetSocialService();

    public string message = string.Empty;
    public Texture2D texture;

    public event Action OnPostSucceeded = null;
	public event Action OnPostFailed = null;

	protected virtual void Awake()
	{
        service = GetSocialService();

        if (!service.IsImplemented())
        {
            Destroy(gameObject);
        }
	}

	protected override void OnButtonReleased()
	{
        if (string.IsNullOrEmpty(message))
        {
            Debug.LogWarning("No message to post!!");
            return;
        }

        // The as cast yields null for services without image support, which routes the post to
        // PostText even when a texture is set.
        var textWithImageService = service as ISocialServiceWithImageSupport;

        if (texture != null && textWithImageService != null)
        {
            textWithImageService.PostTextWithImage(message, texture, OnFinish);
        }
        else
        {
            service.PostText (message, OnFinish);
        }
	}

	void OnFinish(bool success)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("Post attempt completed. success=" + success);
		}

		if (success)
		{
			OnPostSucceeded.SafeInvoke();
		}
		else
		{
			OnPostFailed.SafeInvoke();
		}
	}
}
