/*
 * Keeps one JSON object file under the persistent data path: loaded in Awake, empty when the file
 * is absent or holds null, and rewritten whole on each Save.
 */
using UnityEngine;

using System.IO;
using System.Collections.Generic;
using MiniJSON;

public class JSONFile : MonoBehaviour {
	public string fileName;
	IDictionary<string, object> _root;

	public IDictionary<string, object> root {
		get { return _root; }
	}

	string fullPath {
		get { return Path.Combine( Application.persistentDataPath, fileName ); }
	}

	public void Save(){
		File.WriteAllText(fullPath, Json.Serialize( _root ) );
	}

	void Awake(){
		Load();
	}

	void Load(){
		if( File.Exists( fullPath ) ){
			_root = (IDictionary<string, object>)Json.Deserialize(
				File.ReadAllText( fullPath ) );
		}
		if( _root == null ){
			_root = new Dictionary<string, object>();
		}
	}
}
