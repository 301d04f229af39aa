/*
 * Unlock condition that is met once the recorded number of meals reaches a count read from data.
 */
using System;
using System.Collections.Generic;

public class RequirementEatingCount : Requirement
{
	int _count;
	
	public RequirementEatingCount(Dictionary<string, object> dict) 
	{
		_count = Convert.ToInt32(dict["count"]);
	}
	
	public int count
	{
		get
		{
			return _count;
		}
	}
	
	
	public override bool IsUnlocked (Services services)
	{
		// Inclusive: a count of 10 is met at exactly 10 meals.
		return services.GetService<StatsData>().eatingCount >= _count;
	}
	
	public override string GetDescription(Services services)
	{
		return string.Format ("食事{0}回", _count);
	}
}
