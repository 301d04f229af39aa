using System;
using UnityEngine;

/// <summary>
/// Counts up on game time (Time.time, or the given clock), like a stopwatch: Start resumes, Stop
/// freezes, Restart starts again from zero.
/// </summary>
public class CountUpTimer
{
	readonly Func<float> _clock;
	float _startedAt;
	float _elapsed;
	bool _running;

	public CountUpTimer(Func<float> clock = null)
	{
		_clock = clock;
	}

	public static CountUpTimer StartNew(Func<float> clock = null)
	{
		var timer = new CountUpTimer(clock);
		timer.Start();
		return timer;
	}

	float now { get { return _clock != null ? _clock() : Time.time; } }

	public float elapsed { get { return _running ? _elapsed + now - _startedAt : _elapsed; } }

	public bool isRunning { get { return _running; } }

	public void Start()
	{
		if (_running)
			return;
		_startedAt = now;
		_running = true;
	}

	public void Restart()
	{
		_elapsed = 0f;
		_startedAt = now;
		_running = true;
	}

	public void Stop()
	{
		_elapsed = elapsed;
		_running = false;
	}
}
