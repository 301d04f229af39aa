/*
 * Unlock condition that is met once the highest kcal ever recorded reaches a threshold read from
 * data.
 */
using System;
using System.Collections.Generic;

using ScottGarland;

public class RequirementHighestKcal : Requirement
{
	BigInteger _kcal;
	
	public RequirementHighestKcal(Dictionary<string, object> dict) 
	{
		// Parsed from the string form so the threshold can exceed the range of long.
		_kcal = new BigInteger(Convert.ToString (dict["kcal"]));
	}
	
	public BigInteger kcal
	{
		get
		{
			return _kcal;
		}
	}
	
	public override bool IsUnlocked(Services services)
	{
		// Inclusive compare against KcalData's recorded highest value.
		return services.GetService<KcalData>().highestKcal >= _kcal;
	}
}
