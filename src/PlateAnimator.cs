/*
 * Drops a new plate 100 units from above to its spawn position over 0.1 s. For half a second it
 * then wobbles with a decaying roll that settles at zero rotation.
 */
using System.Collections;
using UnityEngine;

public class PlateAnimator : MonoBehaviour
{
	private Transform _cachedTransform;
	private CountUpTimer _timer;

	private void Awake()
	{
		_cachedTransform = transform;
	}

	private void Start()
	{
		_timer = CountUpTimer.StartNew();

		// The target is read before the offset, so the tween ends where the plate spawned.
		Vector3 position = _cachedTransform.position;
		_cachedTransform.localPosition += Vector3.up * 100f;
		iTween.MoveTo(gameObject, new Hashtable {
			{"position", position},
			{"time", 0.1f},
			{"easetype", iTween.EaseType.easeInQuad}
		});
	}
	
	// Update is called once per frame
	private void Update()
	{
		const float rollAngle = 15f;

		// Normalises to 0 to 1 over 0.5 s.
		float t = _timer.elapsed / 0.5f;
		if (t >= 1f) {
			_timer.Stop();
			_cachedTransform.localRotation = Quaternion.identity;
			return;
		}

		if (_timer.isRunning) {
			// The sine argument runs from 720 to 2400 degrees, about 4.7 oscillations. The
			// amplitude shrinks linearly from 15 degrees, e.g. 7.5 at t = 0.5.
			float rollSin = Mathf.Sin((360f * 2f + 1680f * t) * Mathf.Deg2Rad);
			float angle = rollAngle * (1f - t) * rollSin;
			_cachedTransform.localRotation = Quaternion.Euler(0f, 0f, angle);
		}
	}
}
