/*
 * Turns an OnPress(false) message into OnButtonReleased, ignored while the component is disabled.
 */
using UnityEngine;

public abstract class NGUIButtonListener : MonoBehaviour 
{
	protected abstract void OnButtonReleased();
	
	private void OnPress(bool isPressed)
	{
		if (enabled && !isPressed)
		{
			OnButtonReleased();
		}
	}
}
