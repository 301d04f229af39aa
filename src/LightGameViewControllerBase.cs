/*
 * Base for screens that ask to be closed by raising OnViewFinish with themselves. A listener does
 * the actual closing; with none attached, the request is only logged.
 */
using UnityEngine;
using System;

public class LightGameViewControllerBase : MonoBehaviour
{
	public event Action<LightGameViewControllerBase> OnViewFinish;

	public void CloseView()
	{
		if (OnViewFinish != null)
		{
			OnViewFinish.Invoke(this);
		}
		else
		{
			Debug.Log("I want to close, but nobody is listening ;_;", this);
		}
	}
}
