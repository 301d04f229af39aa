/*
 * Downloads a text at most once per day, counting days in UTC+9: on start and on each resume it
 * requests the URL unless a fetch is running or the last success fell on the same month and day. A
 * failed request leaves the old text and date, so the next resume tries again.
 */
using UnityEngine;
using System;
using System.Collections;

public class DailySerifuDownloader : MonoBehaviour {
	const string url = "http://api.example/daily";
	public const string defaultText = "--";

	Scheduler _sched;
	string _text = defaultText;
	DateTime? _lastUpdated;
	bool _fetching;

	public string text { get { return _text; } }

	static DateTime jstNow {
		get { return DateTime.UtcNow + TimeSpan.FromHours( 9.0 ); }
	}

	void Start(){
		StartCoroutine( FetchText() );
	}

	void OnApplicationPause(bool pause){
		if( !pause ){
			StartCoroutine( FetchText() );
		}
	}

	IEnumerator FetchText(){
		if( _fetching ) yield break;

		if( _lastUpdated != null ){
			var now = jstNow;
			if( _lastUpdated.Value.Month == now.Month ){
				// Daily
				if( _lastUpdated.Value.Day == now.Day ){
					yield break;
				}
			}
		}


		_fetching = true;
		
		WWW www = null;
		try {
			www = new WWW( url );
			yield return www;

			if( www.error == null ){
				_text = www.text;
				_lastUpdated = jstNow;
			}
		} finally {
			if( www != null ){
				www.Dispose();
			}
			_fetching = false;
		}
	}
}
