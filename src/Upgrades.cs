using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using MiniJSON;

/// <summary>
/// Loads all upgrades from JSON and lists the abilities of those owned.
/// </summary>
public class Upgrades : MonoBehaviour
{
	public TextAsset json;
	public Services services;
	
	Upgrade[] _all;
	
	public Upgrade[] all
	{
		get
		{
			return _all;
		}
	}
	
	public IEnumerable<Ability> ownedAbilities
	{
		get
		{
			return _all.Where(u => u.owned).SelectMany(u => u.abilities);
		}
	}
	
	public Upgrade GetUpgrade(string id)
	{
		// Returns null for an unknown id.
		return _all.FirstOrDefault(upgrade => upgrade.id == id);
	}
	
	/// <summary>
	/// Services must already hold UpgradesData at this point; the order of all follows the JSON.
	/// </summary>
	void Awake()
	{
		_all = ((IList<object>)Json.Deserialize(json.text))
			.Cast<IDictionary<string, object>>()
			.Select(dict => new Upgrade(new UpgradeMetadata(dict), services))
			.ToArray();
	}
}
