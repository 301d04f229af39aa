/*
 * Every 30 s, gives a 20% chance to show the lunchbox for 25 s. A roll of 0 to 99 below 20
 * succeeds for 20 of 100 values.
 */
using UnityEngine;

public class LunchboxScheduler : MonoBehaviour 
{
	private const float lunchboxInterval = 30f;
	private const float lunchboxPercentProbability = 20f;
	private const float lunchboxLifetime = 25f;

	public GameObject lunchbox;
	
	private Scheduler _sched;
	private CountDownTimer _timer;
	private IScheduledTask _killLunchbox;

	private void Awake()
	{
		_sched = gameObject.AddComponent<Scheduler>();
		lunchbox.SetActive(false);
	}

	private void Start()
	{
		_timer = CountDownTimer.StartNew(lunchboxInterval);
	}

	private void Update()
	{
		if (_timer.isZero) {
			int roll = Random.Range(0, 100);
			if (roll < lunchboxPercentProbability) {
				// Cancels the earlier hide so that a new appearance gets its full 25 s.
				if (_killLunchbox != null)
					_killLunchbox.Cancel();

				lunchbox.SetActive(true);

				_killLunchbox = _sched.EnterWithDelay(lunchboxLifetime, () => {
					lunchbox.SetActive(false);
				});
			}

			// Restarted whether or not the roll succeeded, so checks stay 30 s apart.
			_timer.Restart(lunchboxInterval);
		}
	}
}
