/*
 * Decides what to show on launch and on each resume after a pause: nothing during the tutorial, a
 * review request every fifth eligible time, otherwise an interstitial ad. isPopupShown reports
 * whether something may still be on screen, and is cleared by the review callback, the ad's
 * finished event or a skip.
 */
using System;
using UnityEngine;

public class ShowPopupOnReboot : MonoBehaviour
{
	static int reviewRequestCounter 
	{
		get
		{
			// Persisted so the every-fifth-time cycle survives restarts.
			return PlayerPrefs.GetInt("reviewRequestCounter", 0);
		}
		
		set
		{
			PlayerPrefs.SetInt("reviewRequestCounter", value);
		}
	}
	
	public ReviewRequestWithReward reviewRequest;	
	public Miveno.GoogleAds.GoogleAdsInterstitialAd insterstitialAd;
	public bool ignoreNextReboot;
	Scheduler _sched;
	bool _paused;
    /// <summary>
    /// Starts true, so the popup counts as pending until the first decision clears it.
    /// </summary>
    bool _popupShown = true;
	
	public bool isPopupShown {
		get {
			return _popupShown;
		}
	}
	
	void Awake()
	{
		_sched = gameObject.AddComponent<Scheduler>();
		// Clears the flag when the ad reports it has finished.
		insterstitialAd.OnInterstitialFinished += OnInterstitialFinished;
	}
	
	
	void OnInterstitialFinished (object sender, EventArgs e)
	{
		Debug.Log("****OnInterstitialFinished");
		_popupShown = false;
	}
	
	void Start() {
		ShowPopup();
	}
	
	
	void OnApplicationPause(bool pause)
	{
		// Pausing marks a popup as pending so the resume path handles it.
		if (pause == true) {
			_paused = true;
			_popupShown = true;
		}
		else if (_paused == true) {
             // One-shot skip: the resume that follows a flagged pause shows nothing and resets the
             // flag.
             if(ignoreNextReboot)
             {
                 ignoreNextReboot = false;
                 _popupShown = false;
                 return;
             }
			
			ShowPopup ();
			
			
			_paused = false;
		}
	}

	private void ShowPopup()
	{ 
		// No popup while the tutorial runs, and the flag clears at once.
		if(Services.main.GetService<TutorialData>().isInTutorial)
		{
			_popupShown = false;
			return;
		}
		
		if (Services.main.GetService<DebuClickerRemoteController>().showOptions)
			if (ShowReviewRequest() == true) {
				return;
			}
		
		ShowInterstitialAd();
	}
	
	bool ShowReviewRequest ()
	{
		// Not eligible until at least one of the entry with id obasan has been bought, and
		// ineligible turns do not advance the counter.
		if (Services.main.GetService <PeoplesData> ().GetPeople ("obasan").count < 1) {
			return false;
		}
		
		
		// Post-increment: the check uses the value before the increment, so eligible turns 0, 5,
		// 10 and so on ask, and the others fall back to the ad.
		int count = reviewRequestCounter++;
		
		if (count % 5 != 0) {
			return false;
		}
		
		// Where no window opens, nothing is on screen and the flag clears at once.
		if (!reviewRequest.ShowIfFirstTime (() => {
            _popupShown = false;
        }))
			_popupShown = false;
		// Returns true on asking turns even when no window opened, so no ad is shown on those
		// turns.
		return true;
	}
	
	void ShowInterstitialAd ()
	{
		// Disables then re-enables the ad component, so it is enabled afresh even when it was
		// already enabled.
		insterstitialAd.enabled = false;
		insterstitialAd.enabled = true;
	}
}
