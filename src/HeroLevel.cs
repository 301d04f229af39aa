/*
 * Returns the owned hero-level ability of highest level; the earlier one wins ties, and none owned
 * makes Aggregate throw.
 */
using System.Linq;

public static class HeroLevel {
	public static AbilityHeroLevel GetCurrentHeroLevel(this Upgrades upgrades){
		return upgrades
			.ownedAbilities
			.OfType<AbilityHeroLevel>()
			.Aggregate( (x, y)=> x.level >= y.level ? x : y );
	}
}
