/*
 * Spawns falling food sprites at a steady rate and keeps them in a set until they pass below endY
 * or are eaten. Each Update first destroys foods at or below endY, then drops a new food when the
 * countdown reaches zero and restarts it for 1/foodsPerSecond seconds. DropFood picks the sprite
 * from the foods of groups that have members, tiered by member count. About half the drops are
 * slowed and drawn behind the rest to suggest depth.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class RainingFoods : MonoBehaviour
{
	HashSet<RainingFood> _foods = new HashSet<RainingFood>();

	public RainingFood foodPrefab;
	public float startY;
	public float endY;
	public float speed = 100.0f;
	public float gravity = 10.0f;
	public float scale = 1.0f;

	CountDownTimer _timer;

	public HashSet<RainingFood> foods {
		get {
			return this._foods;
		}
	}

	public float foodsPerSecond {
		get {
			return 10.0f;
		}
	}

	public void Eat ()
	{
		// Only foods whose local y is between 0 and 500 inclusive can be eaten; when none are,
		// nothing happens.
		RainingFood[] edibleFoods = _foods.
									Where (food => food.transform.localPosition.y >= 0 && food.transform.localPosition.y <= 500).
									ToArray ();
		if (edibleFoods.Length >= 1) {
			RainingFood food = edibleFoods [UnityEngine.Random.Range (0, edibleFoods.Length)];
			_foods.Remove (food);
			Destroy (food.gameObject);
		}
	}

	public void DropFood (float? y = null, float? customSpeed = null)
	{
		float ratio = (float)Screen.height / Screen.width;
		// Spawn span assuming a 1136-unit reference height: a 640x1136 screen gives ratio 1.775
		// and width 640, so x falls in -320..320.
		float width = 1136 / ratio;
		RainingFood food = (RainingFood)Instantiate (foodPrefab);
		food.transform.SetParent (this.transform, false);
		food.transform.localPosition = new Vector3 (
			UnityEngine.Random.Range (-width / 2.0f, width / 2.0f),
			(y.HasValue) ? y.Value : startY,
			0.0f);
		food.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, UnityEngine.Random.Range (-45.0f, 45.0f));
		food.speed = (customSpeed.HasValue) ? customSpeed.Value : speed;
		food.gravity = gravity;
		food.transform.localScale = new Vector3 (scale, scale, 1.0f);
		food.GetComponent<UISprite> ().depth = 1;
		_foods.Add (food);

		List<string> names = Services.main.GetService<Peoples> ().
											all.
											Where (p => p.count >= 1).
											Select (p => {
				// Tier suffix from member count: 100 or more gives 3, 25 to 99 gives 2, and 1 to
				// 24 gives 1.
				if (p.count >= 100) {
					return p.food + "3";
				} else if (p.count >= 25) {
					return p.food + "2";
				} else {
					return p.food + "1";
				}
			}).
											ToList ();
		// Always adding this name keeps the list non-empty, so a sprite can be picked even when no
		// group has members.
		names.Add ("onigiri");
		string spriteName = names [UnityEngine.Random.Range (0, names.Count)];
		UISprite sprite = food.GetComponent<UISprite> ();
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect ();

		// 奥行きを作る
		if (UnityEngine.Random.value <= 0.5f) {
			food.speed *= 0.8f;
			food.gravity *= 0.8f;
			food.GetComponent<UISprite> ().depth = 0;
		}
	}

	void Start ()
	{
		_timer = CountDownTimer.StartNew (1.0f / foodsPerSecond, null);
	}

	void Update ()
	{
		// destroy all foods outside of the defined area.
		RainingFood[] outOfScreenFoods = _foods
			.Where (go => go.transform.localPosition.y <= endY)
			.ToArray ();
		foreach (var outOfScreenFood in outOfScreenFoods) {
			_foods.Remove (outOfScreenFood);
			Destroy (outOfScreenFood.gameObject);
		}

		// drop another one
		if (_timer.isZero) {
			DropFood ();
			_timer.Restart (1.0f / foodsPerSecond);
		}
	}
}
