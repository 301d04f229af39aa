using System;
using UnityEngine;

/// <summary>
/// Counts down on game time (Time.time, or the given clock). A new or reset timer is zero and
/// stopped; a running timer stays running at zero until Stop or Reset.
/// </summary>
public class CountDownTimer
{
	readonly Func<float> _clock;
	float _startTime;
	float _endTime;
	float _left;
	bool _running;

	public CountDownTimer(Func<float> clock = null)
	{
		_clock = clock;
	}

	public static CountDownTimer StartNew(float seconds, Func<float> clock = null)
	{
		var timer = new CountDownTimer(clock);
		timer.Start(seconds);
		return timer;
	}

	float now { get { return _clock != null ? _clock() : Time.time; } }

	/// <summary>
	/// The seconds it was last started with.
	/// </summary>
	public float startTime { get { return _startTime; } }

	/// <summary>
	/// Seconds left, never below 0; frozen while stopped.
	/// </summary>
	public float current { get { return _running ? Mathf.Max(0f, _endTime - now) : _left; } }

	public bool isZero { get { return current <= 0f; } }

	public bool isRunning { get { return _running; } }

	public void Start(float seconds)
	{
		_startTime = seconds;
		_endTime = now + seconds;
		_running = true;
	}

	public void Restart(float seconds)
	{
		Start(seconds);
	}

	public void Stop()
	{
		_left = current;
		_running = false;
	}

	public void Reset()
	{
		_startTime = 0f;
		_left = 0f;
		_running = false;
	}
}
