/*
 * Credits offline income: each start or resume reads the stored logout time, turns the gap up to
 * now into kcal and keeps a summary in result, while each pause or quit stores a new logout time.
 * The _isLoggedIn flag pairs these calls, so a repeated login or logout is ignored.
 */
using UnityEngine;
using System;

// Simulate while in bg
public class BGSimulator : MonoBehaviour {
	public Services services;
	BGSimulatorResult _result;
	bool _isLoggedIn;

	public BGSimulatorResult result {
		get { return _result; }
	}

	void Start(){
		OnLogIn();
	}

	void OnApplicationPause(bool pause){
		if( !pause ){
			OnLogIn();
		} else {
			OnLogOut();
		}
	}

	void OnApplicationQuit(){
		OnLogOut();
	}

	void OnLogIn(){
		// Start and an unpause can both arrive, so a second login with no logout between them must
		// not credit the same gap twice.
		if( _isLoggedIn ){
			return;
		}
		_isLoggedIn = true;

		Debug.Log( "OnLogIn", this );

		var stats = services.GetService<StatsData>();
		var logout = stats.logout;
		// On the first run no logout is stored, so nothing is simulated and result stays null.
		if( logout != null ){
			_result = Simulate( logout.Value, DateTime.UtcNow );
		}
	}

	void OnLogOut(){
		if( !_isLoggedIn ){
			return;
		}
		Debug.Log( "OnLogOut", this );
		var stats = services.GetService<StatsData>();
		stats.logout = DateTime.UtcNow;
		_isLoggedIn = false;
	}

	BGSimulatorResult Simulate(DateTime startTime, DateTime endTime){
		var income = services.GetService<Income>();
		var kcal = services.GetService<KcalData>();
		var elapsed = endTime - startTime;
		var earned = income.CalculateBGIncome(elapsed);
		kcal.Gain( earned );

		return new BGSimulatorResult( elapsed, earned, 0 );
	}
}

public class BGSimulatorResult {
	TimeSpan _elapsed;
	ScottGarland.BigInteger _income;
	ScottGarland.BigInteger _damage;

	public BGSimulatorResult(TimeSpan elapsed, ScottGarland.BigInteger income, ScottGarland.BigInteger damage ){
		_elapsed = elapsed;
		_income = income;
		_damage = damage;
	}

	public TimeSpan elapsed {
		get { return _elapsed; }
	}

	public ScottGarland.BigInteger income {
		get { return _income; }
	}

	public ScottGarland.BigInteger damage {
		get { return _damage; }
	}
}
