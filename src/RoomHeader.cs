/*
 * Each late frame, writes the assigned group's name, member count and total kcal per second into
 * two labels, or question marks while it has no members or is locked.
 */
using UnityEngine;

public class RoomHeader : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel kpsLabel;
	People _people;

	/// <summary>
	/// RoomListUI sets this when it builds headers; while it is null the labels are left unchanged.
	/// </summary>
	public People people {
		get {
			return this._people;
		}
		set {
			this._people = value;
		}
	}

	void LateUpdate ()
	{
		if (people != null) {
			if (_people.count >= 1 && people.IsUnlocked ()) {
				nameLabel.text = string.Format ("{0} x{1}", people.displayName, people.count);
				kpsLabel.text = string.Format ("+{0}kcal/秒", JapaneseNumberFormatter.FormatToJapaneseString (people.displayAllKPSOfPersons, 2));
			} else {
				nameLabel.text = string.Format ("???", people.displayName, people.count);
				kpsLabel.text = string.Format ("+???kcal/秒", JapaneseNumberFormatter.FormatToJapaneseString (people.displayAllKPSOfPersons, 2));
			}
		}
	}
}
