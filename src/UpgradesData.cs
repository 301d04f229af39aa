/*
 * Stores upgrade ownership in the JSON root under "upgrades", one nested dictionary per id;
 * GetUpgrade creates missing entries, with hero_1 owned on first use, and marks the data changed
 * so it gets saved. Each Upgrade wraps the stored dictionary, so setting owned writes straight
 * into the file data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradesData : MonoBehaviour, IData {
	public JSONFile _json;
	private bool _changed;

	public JSONFile json { get { return _json; } }

	public bool changed{ get { return _changed; } }

	public Upgrade GetUpgrade(string id) {
		var upgrades = _json.root.SetDefaultDictionary("upgrades", () => new Dictionary<string, object>(){
			{"hero_1", new Dictionary<string, object>(){
					{ "id", "hero_1" },
					{ "owned", true },
				}}
		}, ref _changed);
		var dict = upgrades.SetDefaultDictionary(id, () => new Dictionary<string, object>(){
			{ "id", id },
			}, ref _changed);
		return new Upgrade(this, dict);
	}

	public void MarkAsUnchanged(){
		_changed = false;
	}


	public class Upgrade {
		UpgradesData _data;
		IDictionary<string, object> _dict;

		public Upgrade(UpgradesData data, IDictionary<string, object> dict){
			_data = data;
			_dict = dict;
		}

		// Read-only
		public string id { get { return System.Convert.ToString(_dict["id"]); } }

		public bool owned{ 
			get { return _dict.GetBoolOrDefault("owned"); }
			set {
				_dict.SetBool("owned", value);
				_data._changed = true;
			}
		}
	}
}
