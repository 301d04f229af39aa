using System.Collections.Generic;

/// <summary>
/// Doubles the kcal of each meal.
/// </summary>
public class AbilityEatingProductionTwice : Ability
{
	public AbilityEatingProductionTwice(Dictionary<string, object> dict)
	{
	}
	
	public override string GetDescription(Services services)
	{
		return "食事のカロリー2倍";
	}
}
