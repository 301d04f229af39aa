/*
 * Plays a clip once on a temporary object that destroys itself after the clip length.
 */
using UnityEngine;

public static class SE {
	public static void Play(AudioClip clip, float volume=1f) {
		var go = new GameObject ("Sound", typeof(AudioSource));
		go.audio.PlayOneShot (clip, volume);
		// Destruction is delayed by the clip length so playback is not cut off.
		UnityEngine.Object.Destroy (go, clip.length);	
	}
}
