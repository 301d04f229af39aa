/*
 * Loads every entry definition from a JSON text asset on Awake and wraps each in a People bound to
 * the shared services. It also totals production across all entries and applies the sum of the
 * owned percent bonuses. The all array stays null until Awake has run.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using MiniJSON;
using ScottGarland;

public class Peoples : MonoBehaviour
{
	public TextAsset json;
	public Services services;
	
	People[] _all;
	
	public People[] all
	{
		get
		{
			return _all;
		}
	}
	
	public People GetPeople(string id)
	{
		// Returns null when no entry has the id.
		return _all.FirstOrDefault(people => people.id == id);
	}

	public BigInteger allKPSOfPeoples
	{
		get
		{
			var kps =new BigInteger(0);
			
			foreach (var p in _all)
			{
				kps+=p.allKPSOfPersons;
			}
			
			// Percent bonuses add together: a total of 1000 with owned bonuses of 10 and 15 gives
			// 1000 × 125 / 100 = 1250.
			kps *= (100+ GetPercentMultiplier());
			kps /=100;
			
			return kps;
		}
	}

	void Awake()
	{
		var metadatas = LoadMetadatas();
		_all = metadatas
			.Select(m => new People(m, services))
			.ToArray();
	}
	
	PeopleMetadata[] LoadMetadatas()
	{
		// The JSON root must be an array of objects.
		var dictionaries = ((IList<object>)Json.Deserialize(json.text))
			.Cast<IDictionary<string, object>>();
		return dictionaries
			.Select(dict => new PeopleMetadata(dict))
			.ToArray();
	}
	
	int GetPercentMultiplier()
	{
		var abilities = services.GetService<Upgrades>().all
			.Where (u => u.owned)
				.SelectMany (u => u.metadata.abilities);
		// Starts at 0 and sums, unlike the per-entry multiplier, which takes a maximum.
		int multiplier = 0;
		foreach (var a in abilities.OfType<AbilityKPSMultiplier>())
		{
			multiplier += a.percentMultiplier;
		}
		
		return multiplier;
	}
	
	
}
