using System;
using System.Collections.Generic;

/// <summary>
/// Multiplies the income per second of one customer.
/// </summary>
public class AbilityPeopleKPSMultiplier : Ability
{
	string _people;
	int _multiplier;
	
	public AbilityPeopleKPSMultiplier(Dictionary<string, object> dict)
	{
		// Must be an id from Peoples.
		_people = Convert.ToString (dict ["people"]);
		_multiplier = Convert.ToInt32 (dict ["multiplier"]);
	}
	
	public string people { get { return _people; } }
	public int multiplier { get { return _multiplier; } }
	
	public override string GetDescription(Services services)
	{
		return string.Format ("{0}の毎秒カロリー{1}倍", services.GetService<Peoples>().GetPeople(_people).displayName, _multiplier);
	}
}
