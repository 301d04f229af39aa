/*
 * Eating credits kcal and stats with a production built from the highest hero level, plus each
 * additional ability of owned upgrades, doubled once per twice ability, times the active booster.
 * Base 5 with +3 and two doublings gives 32, and 64 under a ×2 booster.
 */
using UnityEngine;
using ScottGarland;
using System.Linq;

public class Eater : MonoBehaviour {
	public Services services;

	public BigInteger Eat(){
		var production = GetProduction();

		services.GetService<KcalData>().Gain( production );
		services.GetService<StatsData>().eatingCount++;
		services.GetService<StatsData>().totalEatingProduction += production;
		return production; // 戻り値はテストのためにあるので、使ってないかも
	}

	public BigInteger GetProduction(){
		// The hero level and the booster come from Services.main, while the upgrade list comes
		// from the services field.
		var production = Services.main.GetService<Upgrades>().GetCurrentHeroLevel().production;

		var upgrades = services.GetService<Upgrades>();
		var abilities = upgrades.all
			.Where( u => u.owned )
			.SelectMany( u => u.metadata.abilities )
			.ToArray();

		foreach( var add in abilities.OfType<AbilityEatingProductionAdditional>() ){
			production += add.kcal;
		}

		var twiceCount = abilities.OfType<AbilityEatingProductionTwice>().Count();
		for( int i = 0; i < twiceCount; i++ ){
			production *= 2;
		}

		var booster = Services.main.GetService<EatingProductionBooster>();
		production *= booster.multiplier;

		return production;
	}
}

public class EatingProductionBooster : MonoBehaviour {
	int _multiplier = 1;
	CountDownTimer _timer = new CountDownTimer();

	public int multiplier {
		get {
			// Falls back to 1 once the timer has run out, so an expired boost needs no reset.
			return _timer.isZero ? 1 : _multiplier;
		}
	}
	public float remainingTime {
		get { return _timer.current; }
	}

	public void Activate(int multiplier, float duration){
		_multiplier = multiplier;
		_timer.Restart( duration );
	}
}
