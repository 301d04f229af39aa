/*
 * Counts Update calls over each one-second timer and shows the last count; fps stays null until
 * the first second ends.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	int? _fps;
	int _count;
	CountDownTimer _timer;

	public int? fps {
		get { return _fps; }
	}

	void Start(){
		_timer = CountDownTimer.StartNew( 1f );
	}

	void Update(){
		if( _timer.isZero ){
			_fps = _count;
			_count = 0;
			_timer.Restart( 1f );
		} else {
			_count++;
		}
	}

	void OnGUI(){
		if( _fps != null ){
			GUILayout.Label( "FPS: " + _fps );
		}
	}
}
