/*
 * A screen state that, on entry, creates its prefab under the first UIRoot and turns the tagged
 * Overlay panel on or off as showOverlay says. On exit it hides the overlay and destroys that
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenState : MonoBehaviour, IState
{
	public GameObject prefab;
	public bool showOverlay;

	GameObject _go;

	public void OnEnter (Dictionary <string, object> parameters)
	{
		_go = (GameObject)MonoBehaviour.Instantiate (prefab);
        _go.transform.SetParent (UIRoot.list[0].transform, false);

		// Overlay
		GameObject overlay = GameObject.FindWithTag ("Overlay");
		overlay.GetComponent<UIPanel> ().enabled = showOverlay;
	}
	
	public void OnExit ()
	{
		GameObject overlay = GameObject.FindWithTag ("Overlay");
		if (overlay)
			overlay.GetComponent<UIPanel> ().enabled = false;

		GameObject.Destroy (_go);
	}
}
