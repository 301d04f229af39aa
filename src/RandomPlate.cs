/*
 * Shows a random plate sprite, plate_1 to plate_3, because the int upper bound is exclusive.
 */
using UnityEngine;

public class RandomPlate : MonoBehaviour
{
	public UISprite sprite;

	void Awake ()
	{
		sprite.spriteName = string.Format ("plate_{0}", Random.Range (1, 4));
	}
}
