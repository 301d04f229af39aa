/*
 * Sets one target object's active state to a chosen value on Start.
 */
using UnityEngine;

public class SetGameObjectActive : MonoBehaviour {
	public GameObject target;
	public bool value = true;
	
	void Start () {
		target.SetActive (value);
	}
	
	
}
