/*
 * Bobs the lunchbox in a loop. A one-second CountUpTimer restarts on enable and whenever it passes
 * 1 s, and its clamped elapsed time drives a BounceCurve offset added to the starting position.
 */
using UnityEngine;

public class LunchboxAnimator : MonoBehaviour 
{
	private Vector3 _initialPosition;
	private BounceCurve _bounce;

	private CountUpTimer _timer = new CountUpTimer(null);

	private void Awake()
	{
		_initialPosition = transform.localPosition;
		_bounce = new BounceCurve(Vector3.zero, Vector3.zero, 40f, 3, 0.2f);
	}

	private void OnEnable()
	{
		_timer.Restart();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_timer.elapsed >= 1f)
			_timer.Restart();

		// Clamp01 keeps the curve input within 0 to 1 even in the frame where elapsed has passed 1
		// before the restart.
		transform.localPosition = _initialPosition + _bounce.Evaluate(Mathf.Clamp01(_timer.elapsed));
	}
}
