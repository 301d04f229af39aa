/*
 * Reads a hero level, a kcal-per-meal value and a percent bonus from one ability dictionary. It
 * exposes them read-only and formats all three into a Japanese description.
 */
using System;
using System.Collections.Generic;

using ScottGarland;

/// <summary>
/// Hero level: kcal per meal and a percent bonus on income per second.
/// </summary>
public class AbilityHeroLevel : Ability
{
	int _level;
	BigInteger _production;
	int _kpsPercentMultiplier;
	
	public AbilityHeroLevel(Dictionary<string, object> dict)
	{
		_level = Convert.ToInt32 (dict ["level"]);
		// Production goes through a string into BigInteger, so a number of any size parses. The
		// level and the percent must fit an int.
		_production = new BigInteger (Convert.ToString (dict ["production"]));
		_kpsPercentMultiplier = Convert.ToInt32 (dict ["kps_percent_multiplier"]);
	}
	
	public int level { get { return _level; } }
	public BigInteger production { get { return _production; } }
	public int kpsPercentMultiplier { get { return _kpsPercentMultiplier; } }
	
	public override string GetDescription(Services services)
	{
		return string.Format ("レベル{0}: 食事{1}kcal、毎秒+{2}%", _level, _production, _kpsPercentMultiplier);
	}
}
