/*
 * Decides when to show the rate-the-app popup. Each enable counts one qualifying visit in
 * PlayerPrefs, skipping results whose score is below minScore. After waitTime, the count is
 * compared with a threshold chosen by the player's last answer, which is also stored. Closing the
 * popup stores the new answer and resets the count.
 */
using UnityEngine;
using System;
using System.Collections;

public class LightGameReviewReminder : MonoBehaviour
{
	const string TIMES_SINCE_CHECK_KEY = "ReviewReminder_TimesSinceReviewReminder";
	const string LAST_RESULT_KEY = "ReviewReminder_PreviousResult";

	enum RateRemindStates
	{
		NotShown,
		Rate,
		Later,
		Never
	}

	[SerializeField]
	float minScore;

	[SerializeField]
	float waitTime = 1f;

	[SerializeField]
	int initialDelay = 2;

	[SerializeField]
	int remindDelay = 5;

	[SerializeField]
	int neverAgainDelay = 50;

	static int TimesSinceLastCheck
	{
		get { return PlayerPrefs.GetInt(TIMES_SINCE_CHECK_KEY, 0); }
		set { PlayerPrefs.SetInt(TIMES_SINCE_CHECK_KEY, value); }
	}

	static RateRemindStates CurrentState
	{
		get
		{
			try
			{
				string stateString = PlayerPrefs.GetString(LAST_RESULT_KEY, RateRemindStates.NotShown.ToString());
				// A stored string that does not parse as a state name reads as NotShown.
				return (RateRemindStates)Enum.Parse(typeof(RateRemindStates), stateString);
			}
			catch
			{
				return RateRemindStates.NotShown;
			}
		}
		set
		{
			PlayerPrefs.SetString(LAST_RESULT_KEY, value.ToString());
		}
	}


	void OnEnable()
	{
		StopAllCoroutines();
		// Restarting here gives exactly one check per activation.
		StartCoroutine(CR_Show());
	}

	IEnumerator CR_Show()
	{
		var rvc = FindObjectOfType(typeof(ResultViewController)) as ResultViewController;
		if (rvc != null && rvc.Score < minScore)
		{
			yield break;
		}

		// The count rises before the wait, so a visit still counts if the object is disabled
		// during waitTime.
		TimesSinceLastCheck++;

		yield return new WaitForSeconds(waitTime);

		int nextDelay = GetNextDisplayDelay();
		// A threshold of zero or less turns the popup off for that state. With the defaults, the
		// popup first appears on the second qualifying visit. After "remind" it needs five more
		// visits, and after rating or declining it needs fifty.
		if (nextDelay > 0 && TimesSinceLastCheck >= nextDelay)
		{
			ShowRateUsPopup();
		}
	}

	int GetNextDisplayDelay()
	{
		switch (CurrentState)
		{
		case RateRemindStates.NotShown:
			return initialDelay;
		case RateRemindStates.Rate:
		case RateRemindStates.Never:
			return neverAgainDelay;
		case RateRemindStates.Later:
			return remindDelay;
		default:
			throw new Exception("Bad result");
		}
	}


	void ShowRateUsPopup()
	{
		ReviewRequestWindow.Show(OnPopupClose);
	}

	void OnPopupClose(ReviewRequestWindow.UserResponse response)
	{
		CurrentState = ConvertResponse(response);
		TimesSinceLastCheck = 0;
	}

	RateRemindStates ConvertResponse(ReviewRequestWindow.UserResponse response)
	{
		switch (response)
		{
		case ReviewRequestWindow.UserResponse.Rated:
			return RateRemindStates.Rate;
		case ReviewRequestWindow.UserResponse.Remind:
			return RateRemindStates.Later;
		case ReviewRequestWindow.UserResponse.Never:
			return RateRemindStates.Never;
		default:
			throw new InvalidOperationException("Invalid response received. This should never happen.");
		}
	}
}
