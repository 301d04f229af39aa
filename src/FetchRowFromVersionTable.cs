/*
 * Requests the version-table row for this build once at start; done is set whether or not the
 * request succeeds, and row stays null on an error or when the reply is not a JSON object.
 */
using UnityEngine;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;

public class FetchRowFromVersionTable : MonoBehaviour {
	IDictionary<string, object> _row;
	bool _done;

	public IDictionary<string, object> row {
		get { return _row; }
	}
	public bool done { get { return _done; } }
	static string version { get { return AndroidVersion.versionName; } }

	IEnumerator Start(){
		string url = string.Format(
			"http://api.example/version_table/row?version={0}",
			version );
		using( var www = new WWW( url ) ){
			yield return www;
			if( string.IsNullOrEmpty( www.error ) ){
				// Success
				_row = Json.Deserialize( www.text ) as IDictionary<string, object>;
			} else {
				Debug.Log( "WWW Error: " + www.error );
			}
			_done = true;
		}
	}
}
