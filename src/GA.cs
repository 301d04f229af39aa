/*
 * Forwards tracking calls to a Google Analytics client, logging each to the console first; the
 * client is created in Awake with the version code, so calls before Awake have no client.
 */
using UnityEngine;

public class GA : MonoBehaviour {
	GoogleAnalyticsForApps _ga;

	public void TrackEvent(string category, string action, string label = "", int value = 0){
		Debug.Log( string.Format(
			"GA.TrackEvent: {0}, {1}, {2}, {3}",
			category, action, label, value ) );
		_ga.TrackEvent( category, label: label, action: action, value: value );
	}

	public void TrackAppview(string contentDescription){
		Debug.Log( string.Format(
			"GA.TrackAppview: {0}",
			contentDescription ) );
		_ga.TrackAppview( contentDescription );
	}

	static string version {
		get { return AndroidVersion.versionCode.ToString(); }
	}

	void Awake(){
		_ga = new GoogleAnalyticsForApps( "UA-XXXXXXXX-X", "debuclicker", version, this );
	}
}
