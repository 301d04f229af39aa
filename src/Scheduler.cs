using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs each action once, in the first Update after its delay of game time has passed, unless it
/// was cancelled first.
/// </summary>
public class Scheduler : MonoBehaviour
{
	class Task : IScheduledTask
	{
		public float time;
		public Action action;
		public Scheduler owner;

		public void Cancel()
		{
			owner._tasks.Remove(this);
		}
	}

	List<Task> _tasks = new List<Task>();

	public IScheduledTask EnterWithDelay(float seconds, Action action)
	{
		var task = new Task { time = Time.time + seconds, action = action, owner = this };
		_tasks.Add(task);
		return task;
	}

	public void CancelAll()
	{
		_tasks.Clear();
	}

	void Update()
	{
		// A copy, because actions may schedule or cancel tasks; cancelled ones are skipped.
		foreach (var task in _tasks.ToArray())
		{
			if (task.time <= Time.time && _tasks.Remove(task))
				task.action();
		}
	}
}
