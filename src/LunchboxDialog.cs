/*
 * Lunchbox reward dialog, driven by a Tapjoy video event. Watch subscribes to video completion and
 * sends the event. Once the video completes, no content is available or the request fails, the
 * dialog moves to Watched and re-enables closing. Receive then raises the received event once and
 * closes the dialog.
 */
using ScottGarland;
using UnityEngine;

public class LunchboxDialog : MonoBehaviour, ITapjoyEvent
{
	public GameObject closeButton;
	public StateManager bonusUIs;
	public StateManager buttons;

	public event System.EventHandler received;

	private bool _videoAdCompleted;
	private bool _received = false;

	void ITapjoyEvent.SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable)
	{
		// With no video available, the reward is unlocked without watching.
		if (!contentIsAvailable)
			OnWatched();
	}
	
	void ITapjoyEvent.SendEventFailed(TapjoyEvent tapjoyEvent, string error)
	{
		// A failed request also unlocks the reward.
		OnWatched();
	}
	
	void ITapjoyEvent.ContentIsReady(TapjoyEvent tapjoyEvent, int status)
	{
		tapjoyEvent.Show();
	}
	
	void ITapjoyEvent.ContentDidAppear(TapjoyEvent tapjoyEvent)
	{
		// Mutes the background music while the video plays; ContentDidDisappear turns it back on.
		GameObject.FindWithTag("Bgm").audio.enabled = false;
	}
	
	void ITapjoyEvent.ContentDidDisappear(TapjoyEvent tapjoyEvent)
	{
		GameObject.FindWithTag("Bgm").audio.enabled = true;

		// A video closed before completion returns the dialog to Unwatched and drops the
		// completion handler.
		if (!_videoAdCompleted) {
			TapjoyPlugin.videoAdCompleted -= OnVideoAdCompleted;
			buttons.ChangeState("Unwatched");
			closeButton.SetActive(true);
			GameObject.FindWithTag("TouchBlockerBehindDialog").GetComponent<CloseDialogOnClick>().enabled = true;
		}
	}
	
	void ITapjoyEvent.DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest)
	{
	}

	public void SetKcalBonus(BigInteger kcal)
	{
		// The state must change first, because current then points at the KcalBonus UI whose Kcal
		// label is set.
		bonusUIs.ChangeState("KcalBonus");
		bonusUIs.current.transform.Find("Kcal").GetComponent<UILabel>().text = JapaneseNumberFormatter.FormatToJapaneseString(kcal, 2) + "kcal";
	}

	public void SetMultiplierBonus(string text)
	{
		bonusUIs.ChangeState("MultiplierBonus");
		bonusUIs.current.transform.Find("Text").GetComponent<UILabel>().text = text;
	}

	public void OnCloseClick()
	{
		DialogUtils.CloseDialog();
	}

	public void OnWatchClick()
	{
		// Ignores repeated presses while a video is already in progress.
		if (buttons.currentStateName == "Watching")
			return;

		buttons.ChangeState("Watching");
		closeButton.SetActive(false);
		// Closing by tapping behind the dialog is blocked until the video finishes or is
		// abandoned.
		GameObject.FindWithTag("TouchBlockerBehindDialog").GetComponent<CloseDialogOnClick>().enabled = false;

		// Unsubscribed in OnWatched, when the ad closes unfinished, or when the dialog is destroyed.
		TapjoyPlugin.videoAdCompleted += OnVideoAdCompleted;

		var tapjoyEvent = new TapjoyEvent("video_unit", "1", this);
		tapjoyEvent.EnablePreload(true);
		tapjoyEvent.Send();
	}

	public void OnCancelClick()
	{
		DialogUtils.CloseDialog();
	}

	public void OnReceiveClick()
	{
		// Makes the reward a one-time grant even with repeated clicks.
		if (_received)
			return;

		OnReceived(System.EventArgs.Empty);
		DialogUtils.CloseDialog();
		_received = true;
	}

	protected virtual void OnReceived(System.EventArgs e)
	{
		// Copying to a local avoids a race with unsubscription between the null check and the
		// call.
		System.EventHandler handler = received;
		if (handler != null) {
			handler(this, e);
		}
	}

	private void OnWatched()
	{
		TapjoyPlugin.videoAdCompleted -= OnVideoAdCompleted;
		buttons.ChangeState("Watched");
		closeButton.SetActive(true);
		GameObject.FindWithTag("TouchBlockerBehindDialog").GetComponent<CloseDialogOnClick>().enabled = true;
	}

	void OnDestroy()
	{
		TapjoyPlugin.videoAdCompleted -= OnVideoAdCompleted;
	}

	private void OnVideoAdCompleted()
	{
		OnWatched();
		// Set after OnWatched so that ContentDidDisappear, which follows completion, leaves the
		// Watched state in place.
		_videoAdCompleted = true;
	}
}
