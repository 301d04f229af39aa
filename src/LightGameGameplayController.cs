/*
 * Base for a game's gameplay logic: subclasses supply StartNewGame and QuitGame, pausing freezes
 * Time.timeScale at 0 and unpausing restores 1. In debug builds a scene with no
 * LightGameController starts its game on its own.
 */
using UnityEngine;
using System;
using UnityUtility;

public abstract class LightGameGameplayController : SingletonMonoBehaviour<LightGameGameplayController>
{
	public event Action<double,string> OnGameFinish;

	public virtual void PauseGame()
	{
		Time.timeScale = 0.0f;
	}

	public virtual void UnpauseGame()
	{
		Time.timeScale = 1.0f;
	}

	public abstract void StartNewGame();
	public abstract void QuitGame();

	protected virtual void Start()
	{
		if(Debug.isDebugBuild)
		{
			if(FindObjectOfType<LightGameController>() == null)
			{
				// If this is the first controller that was spawned, just start the game already
				StartNewGame();
			}
		}
	}

	/// <summary>
	/// The float score widens to double for OnGameFinish.
	/// </summary>
	protected void OnGameOver(float score, string format = "{0}")
	{
		if (OnGameFinish != null)
		{
			OnGameFinish(score, format);
		}
	}
}
