/*
 * Keeps per-id records in a "peoples" dictionary inside a JSONFile root. GetPeople returns a
 * People view over an entry, creating the entry with its id when it is missing, and the view's
 * count setter marks the owning data as changed for saving.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeoplesData : MonoBehaviour, IData
{
	public JSONFile _json;
	bool _changed = false;

	public JSONFile json
	{
		get
		{
			return this._json;
		}
	}

	public bool changed
	{
		get
		{
			return this._changed;
		}
	}

	public People GetPeople(string id)
	{
		// The changed flag is passed by reference so these lookups can update it.
		var peoples = this._json.root.SetDefaultDictionary("peoples", ref this._changed);
		var people = peoples.SetDefaultDictionary(id, () => new Dictionary<string, object> {{"id", id}}, ref this._changed);
		return new People(this, people);
	}

	public void MarkAsUnchanged()
	{
		this._changed = false;
	}

	public class People
	{
		PeoplesData _data;
		IDictionary<string, object> _dict;

		public People(PeoplesData data, IDictionary<string, object> dict)
		{
			this._data = data;
			this._dict = dict;
		}

		public string id
		{
			get
			{
				return this._dict.GetString("id");
			}
		}

		public int count
		{
			get
			{
				return this._dict.GetIntOrDefault("count");
			}
			set
			{
				this._dict.SetInt("count", value);
				// The nested class writes its owner's private flag, so count edits are seen by
				// whatever checks changed.
				this._data._changed = true;
			}
		}
	}
}
