/*
 * Shows a bouncing arrow sprite that can follow a target transform. The first frame after a snap,
 * or after Hide, jumps straight to the target; later frames glide toward it with SmoothDamp. Hide
 * only turns off the sprite, so the target is still followed.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
	public UISprite sprite;

	Transform _target;
	Vector3 _offset = Vector3.zero;
	Vector3 _velocity = Vector3.zero;

	bool _teleport = true;

	public void Show (Vector3 offset)
	{
		sprite.enabled = true;
		_offset = offset;
	}

	public void Show ()
	{
		Show (Vector3.zero);
	}

	public void ShowWithSnap (string tag, Vector3 offset)
	{
		ShowWithSnap (GameObject.FindWithTag (tag).transform, offset);
	}

	public void ShowWithSnap (string tag)
	{
		ShowWithSnap (tag, Vector3.zero);
	}

	public void ShowWithSnap (Transform t, Vector3 offset)
	{
		_target = t;
		Show (offset);
	}

	public void ShowWithSnap (Transform t)
	{
		ShowWithSnap (t, Vector3.zero);
	}

	public void Hide ()
	{
		sprite.enabled = false;
		_teleport = true;
	}

	void Update ()
	{
		if (_target) {
			if (_teleport) {
				transform.position = _target.position;
				_teleport = false;
			} else {
				transform.position = Vector3.SmoothDamp (transform.position, _target.position, ref _velocity, 0.2f);
			}

		}
		// |sin| of 180° per second repeats every second: at 0.5 s the sprite is 40 units above the
		// offset, and at 1 s it is back.
		sprite.transform.localPosition = Vector3.up * Mathf.Abs (Mathf.Sin (Time.time * 180 * Mathf.Deg2Rad)) * 40.0f + _offset;
	}
}
