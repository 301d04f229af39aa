/*
 * Idle pose with random blinking. A countdown of 0.2 to 3 s swaps in the blink clip, and 0.05 s
 * later the Scheduler restores the idle clip and starts a new random countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class IshikiIdleState : MonoBehaviour, IState
{
	public SpriteAnimator animator;
	public Hero hero;

	private Scheduler _sched;
	private int _heroLevel;
	private CountDownTimer _timer = new CountDownTimer(null);

	public void OnEnter(Dictionary<string, object> parameters)
	{
		_heroLevel = HeroLevel.GetCurrentHeroLevel(Services.main.GetService<Upgrades>()).level;
		animator.sprite.atlas = (UIAtlas)Resources.Load(string.Format("Hero Atlases/hero{0}/hero{0}", _heroLevel), typeof(UIAtlas));
		animator.clip = CreateIdleClip();
		_timer.Start(GetBlinkTime());
	}

	public void OnExit()
	{
		// Drops a pending swap back to idle and stops the timer, so a blink cannot fire while
		// another state is active.
		_sched.CancelAll();
		_timer.Reset();
	}

	private static float GetBlinkTime()
	{
		return Random.Range(0.2f, 3f);
	}

	private void Awake()
	{
		// Created in Awake because OnExit and Update both need the Scheduler.
		_sched = gameObject.AddComponent<Scheduler>();
	}

	private void Update()
	{
		// isRunning guards against re-triggering: the timer is stopped here until the delayed
		// callback restarts it.
		if (_timer.isRunning && _timer.isZero) {
			_timer.Stop();
			animator.clip = CreateBlinkClip();

			_sched.EnterWithDelay(0.05f, () => {
				animator.clip = CreateIdleClip();
				_timer.Restart(GetBlinkTime());
			});
		}
	}

	private SpriteAnimationClip CreateIdleClip()
	{
		return new SpriteAnimationClip(
			new SpriteAnimationFrame[] {
				new SpriteAnimationFrame(
					string.Format("hero{0}_idle1", _heroLevel),
					1000
				)
			},
			true
		);
	}

	private SpriteAnimationClip CreateBlinkClip()
	{
		return new SpriteAnimationClip(
			new SpriteAnimationFrame[] {
				new SpriteAnimationFrame(
					string.Format("hero{0}_blink1", _heroLevel),
					1000
				)
			},
			true
		);
	}
}
