/*
 * Pops an object in by scaling it from zero to full size over 0.2 s with easeOutBack overshoot,
 * automatically on Start unless playOnStart is cleared.
 */
using System.Collections;
using UnityEngine;

public class PopupTween : MonoBehaviour
{
	public bool playOnStart = true;

	public void Play()
	{
		transform.localScale = Vector3.zero;

		iTween.ScaleTo(gameObject, new Hashtable {
			{"scale", Vector3.one},
			{"time", 0.2f},
			{"easetype", iTween.EaseType.easeOutBack}
		});
	}

	private void Start()
	{
		if (playOnStart)
			Play();
	}
}
