/*
 * Turns the post results of an SNSButton on the same GameObject into a common dialogue, building
 * the localization keys from snsKey. With snsKey "Twitter", a success shows
 * "Twitter.PostSuccess.Title" and "Twitter.PostSuccess.Message" with an OK button.
 */
using UnityEngine;

namespace LightGameFramework
{
	public class SocialServiceReporter : MonoBehaviour
	{
		[SerializeField]
		string snsKey;

		SNSButton service;

		void Start()
		{
			service = GetComponent<SNSButton>();
			if (service != null)
			{
				service.OnPostSucceeded += OnPostSucceeded;
				service.OnPostFailed += OnPostFailed;
			}
		}

		void OnDestroy()
		{
			if (service != null)
			{
				service.OnPostSucceeded -= OnPostSucceeded;
				service.OnPostFailed -= OnPostFailed;
			}
		}

		void OnPostSucceeded()
		{
			ShowMessageWithBaseKey(snsKey + ".PostSuccess");
		}

		void OnPostFailed()
		{
			ShowMessageWithBaseKey(snsKey + ".PostFail");
		}

		void ShowMessageWithBaseKey(string baseKey)
		{
			CommonDialogue.ShowMessageWithKey(baseKey + ".Title", baseKey + ".Message", "CommonDialogue.OK");
		}
	}
}
