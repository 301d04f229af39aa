/*
 * Fills an upgrade's detail dialog and handles its buy and close buttons. Each frame it picks one
 * of three states: Owned, Unlocked when buyable, or Locked. The Locked state hides the name and
 * cost behind question marks and lists the unlock requirements instead. Upgrades that are neither
 * owned nor buyable take their icon from the grayed atlas of the ReskinnedAtlas tagged
 * UpgradeSilhouetteAtlas, further darkened.
 */
using UnityEngine;
using System.Linq;

public class UpgradeDialog : MonoBehaviour
{
	public AudioClip buySound;
	public AudioClip errorSound;

	public UISprite icon;
	public UILabel title;
	public UILabel description;
	public UILabel cost;
	public StateManager buy;

	Upgrade _upgrade;

	public Upgrade upgrade {
		get {
			return this._upgrade;
		}
		set {
			this._upgrade = value;
		}
	}

	public void OnBuyClick ()
	{
		if (_upgrade == null) {
			SE.Play (errorSound);
			return;
		}

		// Buy's result only picks the sound; the dialog closes either way.
		if (_upgrade.Buy ()) {
			SE.Play (buySound);
		} else {
			SE.Play (errorSound);
		}
		DialogUtils.CloseDialog ();
	}

	public void OnCloseClick ()
	{
		DialogUtils.CloseDialog ();
	}

	void Update ()
	{
		if (_upgrade == null) {
			return;
		}

		ReskinnedAtlas silhouetteAtlas = GameObject.FindWithTag ("UpgradeSilhouetteAtlas").GetComponent<ReskinnedAtlas> ();
		bool silhouette = !_upgrade.owned && !_upgrade.IsBuyable ();
		icon.atlas = silhouette ? silhouetteAtlas.atlas : silhouetteAtlas.sourceAtlas;
		icon.color = silhouette ? new Color (0.4f, 0.4f, 0.4f) : Color.white;
		// A thumbnail, when set, is shown in place of the icon.
		icon.spriteName = !string.IsNullOrEmpty (_upgrade.thumbnail) ? _upgrade.thumbnail : _upgrade.icon;

		if (_upgrade.owned) {
			buy.ChangeState ("Owned");
			title.text = _upgrade.displayName;
			description.text = _upgrade.description;
			cost.text = JapaneseNumberFormatter.FormatToJapaneseString (_upgrade.cost, 2);
			// The cost shows yellow when current kcal covers it and red otherwise.
			cost.color = Services.main.GetService<KcalData> ().kcal >= _upgrade.cost ? new Color (246 / 255.0f, 224 / 255.0f, 5 / 255.0f) : new Color (1f, 66 / 255.0f, 66 / 255.0f);
		} else if (_upgrade.IsBuyable ()) {
			buy.ChangeState ("Unlocked");
			title.text = _upgrade.displayName;
			description.text = _upgrade.description;
			cost.text = JapaneseNumberFormatter.FormatToJapaneseString (_upgrade.cost, 2);
			cost.color = Services.main.GetService<KcalData> ().kcal >= _upgrade.cost ? new Color (246 / 255.0f, 224 / 255.0f, 5 / 255.0f) : new Color (1f, 66 / 255.0f, 66 / 255.0f);
		} else {
			buy.ChangeState ("Locked");
			title.text = "???";
			// Requirement descriptions are joined with the Japanese comma and followed by the
			// unlock suffix.
			description.text = string.Join ("、", _upgrade.requirementsToBuy.
			                                Select (r => r.GetDescription (Services.main)).
			                                ToArray ()) + "でアンロック。";
			cost.text = "???";
			cost.color = new Color (246 / 255.0f, 224 / 255.0f, 5 / 255.0f);
		}
	}
}
