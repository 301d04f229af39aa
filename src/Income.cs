/*
 * Computes the kcal rate and credits it once a second with a save, and also gives the offline
 * income and a display value that moves between ticks.
 */
using UnityEngine;
using System;
using ScottGarland;

public class Income : MonoBehaviour {
	public Services services;
	CountDownTimer _timer;

	[Range( 0, 100 )]
	public int bgIncomeRate = 3;
	
	public BigInteger income {
		get {
			var ret = services.GetService<Peoples>().allKPSOfPeoples
				* services.GetService<IncomeBooster>().multiplier;

			var hero = HeroLevel.GetCurrentHeroLevel( services.GetService<Upgrades>() );
			// Multiplying before dividing keeps precision: 200 kcal/s with a 25 percent bonus
			// gives 200 × 125 / 100 = 250.
			ret *= 100 + hero.kpsPercentMultiplier;
			ret /= 100;

			return ret;
		}
	}

	public BigInteger bgIncome {
		get {
			return services.GetService<Peoples>().allKPSOfPeoples;
		}
	}

	public BigInteger displayKcal {
		get {
			var kcal = services.GetService<KcalData>().kcal;
			// Adds the share of income earned since the last tick, in sixtieths: 0.5 s elapsed
			// gives income × 30 / 60.
			kcal += income * Mathf.RoundToInt( (_timer.startTime - _timer.current) * 60f ) / 60;

			return kcal;
		}
	}

	public BigInteger CalculateBGIncome(TimeSpan elapsed){
		// Offline income skips boosts and the hero bonus and takes bgIncomeRate percent of whole
		// seconds: 10 × 3600 × 3 / 100 = 1080.
		return bgIncome * (ulong)elapsed.TotalSeconds * bgIncomeRate / 100;
	}

	void Start(){
		_timer = CountDownTimer.StartNew( 1f );
	}

	void Update(){
		if( _timer.isZero ){
			var kcal = services.GetService<KcalData>();
			kcal.Gain( income );
			kcal.Save();
			_timer.Restart( 1f );
		}
	}
}

public class IncomeBooster : MonoBehaviour {
	int _multiplier = 1;
	CountDownTimer _timer = new CountDownTimer();

	public int multiplier {
		get {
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
