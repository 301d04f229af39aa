/*
 * Makes a food sprite fall faster each frame: it starts at speed downward and gains gravity units
 * per second.
 */
using UnityEngine;

public class RainingFood : MonoBehaviour
{
	Vector3 _velocity = Vector3.zero;

	public float speed = 100.0f;
	public float gravity = 10.0f;

	void Awake ()
	{
		transform.localRotation = Quaternion.Euler (0.0f, 0.0f, Random.Range (0, 360));
	}

	void Start ()
	{
		// This runs in Start rather than Awake, so a speed the spawner sets right after
		// Instantiate is the one used.
		_velocity = Vector3.down * speed;
	}

	void Update ()
	{
		_velocity += Vector3.down * gravity * Time.deltaTime;
		transform.localPosition += _velocity * Time.deltaTime;
	}
}
