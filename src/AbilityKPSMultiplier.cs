using System;
using System.Collections.Generic;

/// <summary>
/// Adds a percent to the income per second of all customers.
/// </summary>
public class AbilityKPSMultiplier : Ability
{
	int _percentMultiplier;
	
	public AbilityKPSMultiplier(Dictionary<string, object> dict)
	{
		_percentMultiplier = Convert.ToInt32 (dict ["percent_multiplier"]);
	}
	
	public int percentMultiplier { get { return _percentMultiplier; } }
	
	public override string GetDescription(Services services)
	{
		return string.Format ("全員の毎秒カロリー+{0}%", _percentMultiplier);
	}
}
