/*
 * Combines one entry's static metadata with its saved owned count from PeoplesData to derive
 * production, price and purchase for that entry. Production is the base rate times the best owned
 * multiplier from Upgrades, times the count. Prices grow exponentially with the count. Buying
 * first checks every requirement, then spends kcal through KcalData.
 */
using System;
using System.Linq;

using ScottGarland;

public class People
{
	PeopleMetadata _metadata;
	Services _services;
	PeoplesData.People _data;
	
	public People(PeopleMetadata metadata, Services services)
	{
		_metadata = metadata;
		_services = services;
		
		// Needs _metadata assigned first, because the saved record is looked up by the metadata
		// id.
		_data = _services.GetService<PeoplesData>().GetPeople(_metadata.id);
	}
	
	public PeopleMetadata metadata
	{
		get
		{
			return _metadata;
		}
	}
	
	public PeoplesData.People data
	{
		get
		{
			return _data;
		}
	}
	
	public string id
	{
		get
		{
			return _metadata.id;
		}
	}
	
	public string displayName
	{
		get
		{
			return _metadata.displayName;
		}	
	}
	
	public BigInteger baseKPS
	{
		get
		{
			return _metadata.baseKPS;
		}
	}
	
	public BigInteger kpsPerPerson
	{
		get
		{
			// The multiplier is the largest matching ability, not a product, so two owned ×2
			// abilities still give ×2.
			return baseKPS * GetKPSMultiplier();
		}
	}
	
	public BigInteger allKPSOfPersons
	{
		get
		{
			return kpsPerPerson * count;
		}
	}
	
	public BigInteger displayAllKPSOfPersons
	{
		get
		{
			BigInteger kps = allKPSOfPersons;
			// Adds the hero level's percent bonus, truncated by integer division: 250 kps with a
			// 20 percent bonus gives 250 × 120 / 100 = 300.
			kps *= (100+ HeroLevel.GetCurrentHeroLevel(Services.main.GetService<Upgrades>()).kpsPercentMultiplier);
			kps /= 100;
			
			return kps;
		}
	}
	
	public int count
	{
		get
		{
			return _data.count;
		}
	} 
	
	public BigInteger baseCost
	{
		get
		{
			return _metadata.baseCost;
		}
	}
	
	public string room
	{
		get
		{
			return _metadata.room;
		}
	}
	
	public string food
	{
		get
		{
			return _metadata.food;
		}
	}
	
	public string description
	{
		get
		{
			return _metadata.description;
		}
	}
	
	public bool IsUnlocked()
	{
		// Unlocked exactly when no requirement is still unmet; an empty requirement list counts as
		// unlocked.
		return GetLockedRequirement() == null;
	}
	
	public Requirement GetLockedRequirement()
	{
		return _metadata.requirements.FirstOrDefault(r => r.IsUnlocked(_services) == false);
	}
	
	public BigInteger GetCurrentCost()
	{
		// Cost of the next purchase is baseCost × e^(0.14 × (count + 1)); with count 0 and base
		// 100 that is about 100 × 1.150, roughly 115.
		return _metadata.baseCost.MultiplyWithDouble(Math.Pow(Math.E, 0.14 * (count + 1)));
	}
	
	public bool Buy()
	{
		if (!IsUnlocked())
		{
			return false;
		}
		
		var kcalData = _services.GetService<KcalData>();
		// The count rises only when the spend succeeds; a missing KcalData service or too little
		// kcal leaves it unchanged.
		if (kcalData != null && kcalData.Spend(GetCurrentCost()) == true)
		{
			_data.count++;
			return true;
		}
		return false;
	}
	
	int GetKPSMultiplier()
	{
		var abilities = _services.GetService<Upgrades>().all
			.Where (u => u.owned)
				.SelectMany (u => u.metadata.abilities);
		// Starts at 1, so with no matching ability production is unchanged, and multipliers below
		// 1 are ignored.
		var multiplier = 1;
		foreach (var a in abilities.OfType<AbilityPeopleKPSMultiplier>().Where(a => a.people == id))
		{
			multiplier = Math.Max(multiplier, a.multiplier);
		}
		return multiplier;
	}
	
	
}
