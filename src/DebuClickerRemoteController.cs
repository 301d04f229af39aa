/*
 * Decides whether to show options: on iPhone it turns on the version-table fetch in Awake and
 * shows them only once that is done and its row has a true "options" value; other platforms always
 * show them and report done.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

public class DebuClickerRemoteController : MonoBehaviour {
	public FetchRowFromVersionTable fetchRow;

	public bool showOptions {
		get {
			if( Application.platform == RuntimePlatform.IPhonePlayer ){
				if( !fetchRow.done ) return false;
				return Convert.ToBoolean(
					fetchRow.row.GetValueOrDefault(
						"options",
						()=> false ) );
			}
			return true;
		}
	}

	public bool done {
		get {
			if( Application.platform == RuntimePlatform.IPhonePlayer ){
				return fetchRow.done;
			}
			return true;
		}
	}

	void Awake(){
		if( Application.platform == RuntimePlatform.IPhonePlayer ){
			fetchRow.gameObject.SetActive( true );
		}
	}
}
