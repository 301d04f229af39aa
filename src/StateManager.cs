using System;
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

/// <summary>
/// Its child GameObjects are the states, by name; only the current one is active.
/// </summary>
public class StateManager : MonoBehaviour
{
	/// <summary>
	/// Entered on Start unless a state was entered before; empty enters none.
	/// </summary>
	public string initialState = string.Empty;

	GameObject _current;

	public GameObject current { get { return _current; } }

	public string currentStateName { get { return _current != null ? _current.name : null; } }

	void Awake()
	{
		foreach (Transform child in transform)
		{
			if (child.gameObject != _current)
				child.gameObject.SetActive(false);
		}
	}

	void Start()
	{
		if (_current == null && !string.IsNullOrEmpty(initialState))
			ChangeState(initialState);
	}

	public void ChangeState(string name)
	{
		ChangeState(name, null, null);
	}

	/// <summary>
	/// Exits the current state, enters the named one, then calls onEntered. The current state is
	/// not entered again.
	/// </summary>
	public void ChangeState(string name, Dictionary<string, object> parameters, Action onEntered)
	{
		if (_current != null && _current.name == name)
			return;

		var next = transform.Find(name);
		if (next == null)
		{
			Debug.LogError("State not found: " + name, this);
			return;
		}

		if (_current != null)
		{
			foreach (var state in _current.GetInterfaces<IState>())
				state.OnExit();
			_current.SetActive(false);
		}

		_current = next.gameObject;
		_current.SetActive(true);
		foreach (var state in _current.GetInterfaces<IState>())
			state.OnEnter(parameters);

		if (onEntered != null)
			onEntered();
	}
}
