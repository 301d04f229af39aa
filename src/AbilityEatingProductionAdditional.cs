/*
 * Keeps one fixed kcal amount read from an ability dictionary, exposes it through kcal, and
 * formats it into a Japanese description.
 */
using System;
using System.Collections.Generic;

using ScottGarland;

/// <summary>
/// Adds kcal to each meal.
/// </summary>
public class AbilityEatingProductionAdditional : Ability
{
	BigInteger _kcal;
	
	public AbilityEatingProductionAdditional(Dictionary<string, object> dict)
	{
		// The value is parsed from its string form, so it may exceed long. A missing "kcal" key
		// throws KeyNotFoundException.
		_kcal = new BigInteger (Convert.ToString (dict ["kcal"]));
	}
	
	public BigInteger kcal { get { return _kcal; } }
	
	public override string GetDescription(Services services)
	{
		return string.Format ("食事+{0}kcal", _kcal);
	}
}
