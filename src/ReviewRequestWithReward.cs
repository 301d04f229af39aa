/*
 * Asks the player for a review at most once per build version unless shown explicitly. Whether
 * that version is answered is kept in PlayerPrefs. A random line from a text asset becomes the
 * message. The caller's callback runs after any answer.
 */
using System;
using UnityEngine;
public class ReviewRequestWithReward : MonoBehaviour {
	public TextAsset messages;
	public static bool reviewedOnCurrentVersion {
		get {
			// No stored value reads as false, so a new version starts unanswered.
			return bool.Parse (PlayerPrefs.GetString (reviewedOnCurrentVersionKey, bool.FalseString));
		}
		set {
			PlayerPrefs.SetString (reviewedOnCurrentVersionKey, value.ToString ());
		}
	}
	static string reviewedOnCurrentVersionKey {
		get {
			// The key includes the version code, so each new build asks again.
			return "reviewedOnVersion" + AndroidVersion.versionCode;
		}
	}
	/// <summary>
	/// Returns true when the version is unanswered and no review window is open yet, which tells
	/// the caller a review flow has started.
	/// </summary>
	public bool ShowIfFirstTime (Action finished) {
		if (reviewedOnCurrentVersion == false && !ReviewRequestWindow.isOpen) {
			
			ShowAlways (finished);
			return true;
		}
		return false;
	}
	
	public void ShowAlways(Action finished) {
		// A window already open blocks a second one, and finished is not invoked in that case.
		if (ReviewRequestWindow.isOpen) {
			
			return;
		}
		// One candidate message per line; a literal backslash-n inside a line becomes a real line
		// break.
		string [] lines = messages.text.Split ('\n');
		
		ReviewRequestWindow.Show (new ReviewRequestContext {
			title = "レビューのお願い",
			message = lines [UnityEngine.Random.Range (0, lines.Length)].Replace ("\\n", "\n"),
			rate = "レビューを書く",
			remind = "断る", 
			decline = "もう表示しない",
		}, (r) => {
			// Rated and Never both mark the version as answered; the remind choice leaves it
			// unanswered so it can be asked again.
			if (r == ReviewRequestWindow.UserResponse.Rated || r == ReviewRequestWindow.UserResponse.Never) {
				reviewedOnCurrentVersion = true;
			}
			
			// Runs after every response, including remind.
			finished.Invoke();

			return;
		});
		
	}
}
