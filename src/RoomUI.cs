/*
 * Shows one group's room. When the group has members and is unlocked, it shows the room backdrop
 * and both tables, with one seated figure and food sprite per member. Otherwise it shows a closed
 * backdrop. RefreshRoom runs on every frame and whenever people is assigned, but rebuilds only
 * when the open state changes. Every spawned object is kept in _debus so that a rebuild can
 * destroy the old ones first.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomUI : MonoBehaviour
{
	public GameObject frontDebuPrefab;
	public GameObject backDebuPrefab;
	public GameObject frontFoodPrefab;
	public GameObject backFoodPrefab;
	public UISprite backdrop;
	public UISprite frontTable;
	public UISprite backTable;
	public GameObject peopleDialogPrefab;
	public GameObject addButton;

	People _people;
	bool? _open;

	List<GameObject> _debus = new List<GameObject> ();

	public People people {
		get {
			return this._people;
		}
		set {
			this._people = value;
			RefreshRoom ();
		}
	}

	public void OnAddClick ()
	{
		if (_people != null) {
			var go = DialogUtils.OpenDialog (peopleDialogPrefab);
			go.GetComponent<PeopleDialog> ().room = this;
		}
	}

	public void PutDebu (int index)
	{
		// The first 8 members sit at the front table and the next 7 at the back; index 15 and
		// above places nothing.
		if (index < 8) {
			PutDebu (frontDebuPrefab, frontFoodPrefab, frontTable, -300.0f, 600.0f, (index + 1) - 0.5f, -10.0f, 8);
		} else if (index < 15) {
			PutDebu (backDebuPrefab, backFoodPrefab, backTable, -262.5f, 525.0f, (index - 8 + 1) - 0.5f, 35.0f, 7);
		}
	}

	void Update ()
	{
		RefreshRoom ();
	}

	void PutDebu (GameObject prefab, GameObject foodPrefab, UISprite table, float tableLeft, float tableWidth, float x, float y, int maxCount)
	{
		float ratio = backdrop.width / 750.0f;

		GameObject debu = (GameObject)MonoBehaviour.Instantiate (prefab);
		debu.transform.SetParent (table.transform.parent, false);
		// The seat centre is tableLeft plus x slot widths, scaled by backdrop width over 750: at
		// ratio 1, front index 0 gives -300 + 75*0.5 = -262.5.
		debu.transform.localPosition = new Vector3 (tableLeft + (tableWidth / maxCount) * x, y, 0) * ratio;
		debu.transform.localScale = new Vector3 (ratio, ratio, 1.0f);

		GameObject food = (GameObject)MonoBehaviour.Instantiate (foodPrefab);
		UISprite sprite = food.GetComponent<UISprite> ();
		sprite.spriteName = _people.food + "1";
		sprite.MakePixelPerfect ();
		food.transform.SetParent (table.transform.parent, false);
		// The food sits 30 units above its figure, scaled by the same ratio, and is drawn at 0.6
		// of that ratio.
		food.transform.localPosition = new Vector3 (tableLeft + (tableWidth / maxCount) * x, y + 30.0f, 0) * ratio;
		food.transform.localScale = new Vector3 (ratio * 0.6f, ratio * 0.6f, 1.0f);

		DebuAnimator animator = debu.GetComponent<DebuAnimator> ();
		animator.people = _people;

		_debus.Add (debu);
		_debus.Add (food);
	}

	void ClearAllDebus ()
	{
		foreach (var debu in _debus) {
			Destroy (debu);
		}
		_debus.Clear ();
	}

	void RefreshRoom ()
	{
		if (_people == null) {
			return;
		}

		bool open = _people.count >= 1 && _people.IsUnlocked ();

		// A null _open never equals a bool, so the first call after creation always builds the
		// room.
		if (open == _open) {
			return;
		}

		if (open) {
			backdrop.spriteName = string.Format ("{0}_room", _people.room);
			frontTable.spriteName = string.Format ("{0}_table_f", _people.room);
			frontTable.enabled = true;
			backTable.spriteName = string.Format ("{0}_table_b", _people.room);
			backTable.enabled = true;
			ClearAllDebus ();
			for (int i = 0; i < _people.count; i++) {
				PutDebu (i);
			}
		} else {
			backdrop.spriteName = "closed";
			frontTable.enabled = false;
			backTable.enabled = false;
			ClearAllDebus ();
		}

		_open = open;
	}
}
