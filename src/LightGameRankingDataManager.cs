/*
 * Keeps the local player's best score in PlayerPrefs, plus an in-memory list of score entries that
 * is returned as a snapshot. Awake loads the local user, or creates one with defaults, and writes
 * it back. The other methods therefore need Awake to have run before they touch localUser.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LightGameRankingDataManager : MonoBehaviour 
{
	const string LOCAL_USER_NAME_KEY = "LocalUsersName";
	const string LOCAL_USER_SCORE_KEY = "LocalUsersScore";

	public class RequestResponse
	{
		public HiScoreInfo[] rankedUsers;
		public HiScoreInfo localUser;
	}

	public class HiScoreInfo
	{
		public string name;
		public float score;

		public HiScoreInfo(string name, float score)
		{
			this.name = name;
			this.score = score;
		}
	}

	HiScoreInfo localUser;
	List<HiScoreInfo> hiScoreData = new List<HiScoreInfo>();

	public void RequestRankedInfo(Action<RequestResponse> onRetrievedSuccess, System.Action onFail)
	{
		var res = new RequestResponse();
		res.localUser = localUser;
		res.rankedUsers = hiScoreData.ToArray();

		// The success callback runs synchronously with a copied array, so later submissions do not
		// change a response already handed out.
		onRetrievedSuccess.Invoke(res);
	}

	public bool IsNewRecord(float newScore)
	{
		// A score equal to the stored best counts as a new record.
		return newScore >= localUser.score;
	}

	public void SubmitScore(float score)
	{
		if (score > localUser.score)
		{
			localUser.score = score;
			SaveLocalUserData();
		}

		// The entry uses the stored best, not the submitted value: with a best of 120, submitting
		// 90 appends an entry of 120.
		hiScoreData.Add(new HiScoreInfo(localUser.name, localUser.score));
	}

	void SortHiScores()
	{
		// Orders entries by ascending score, with equal scores comparing as 0.
		hiScoreData.Sort((HiScoreInfo user1, HiScoreInfo user2) =>
		{
			if (user1.score == user2.score)
			{
				return 0;
			}
			else if (user1.score > user2.score)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		});
	}

	void Awake()
	{
		LoadLocalUserData();
	}

	void LoadLocalUserData()
	{
		var name = "Unregistered User";
		float score = 0f;

		if (PlayerPrefs.HasKey(LOCAL_USER_NAME_KEY))
		{
			name = PlayerPrefs.GetString(LOCAL_USER_NAME_KEY);
		}

		if (PlayerPrefs.HasKey(LOCAL_USER_SCORE_KEY))
		{
			score = PlayerPrefs.GetFloat(LOCAL_USER_SCORE_KEY);
		}

		localUser = new HiScoreInfo(name, score);
		SaveLocalUserData();
	}

	void SaveLocalUserData()
	{
		PlayerPrefs.SetString(LOCAL_USER_NAME_KEY, localUser.name);
		PlayerPrefs.SetFloat(LOCAL_USER_SCORE_KEY, localUser.score);
	}

}
