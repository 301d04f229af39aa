/*
 * Sets several target objects' active states to one chosen value on Awake.
 */
using UnityEngine;

public class SetGameObjectsActive : MonoBehaviour {
	
	public GameObject[] targets;
	
	public bool value = true;
	
	
	void Awake () {
		foreach (var go in targets) {
			go.SetActive (value);
		}
	}
}
