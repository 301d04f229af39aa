/*
 * Shows one upgrade as a grid cell whose StateManager state is Owned, Unlocked, Locked or Hidden,
 * refreshed every frame. Each button opens a dialog through ShowDialogOnClick, and the dialogShown
 * handler passes this upgrade to that dialog.
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour
{
	public UIAtlas atlas;
	public GameObject[] buttons;
	public UISprite[] icons;

	Upgrade _upgrade;
	StateManager _states;

	public Upgrade upgrade {
		get {
			return this._upgrade;
		}
		set {
			this._upgrade = value;
		}
	}

	void Awake ()
	{
		_states = GetComponent<StateManager> ();
		foreach (var button in buttons) {
			button.GetComponent<ShowDialogOnClick> ().dialogShown += OnDialogShown;
		}
	}

	void Start ()
	{
		UpdateState ();
	}

	void Update ()
	{
		UpdateState ();
	}

	void OnDialogShown (object sender, DialogShownEventArgs e)
	{
		e.dialog.GetComponent<UpgradeDialog> ().upgrade = _upgrade;
	}

	void UpdateState ()
	{
		if (_upgrade == null) {
			return;
		}

		if (_upgrade.owned) {
			_states.ChangeState ("Owned");
		} else if (_upgrade.IsRevealed ()) {
			if (_upgrade.IsBuyable ()) {
				_states.ChangeState ("Unlocked");
			} else {
				_states.ChangeState ("Locked");
			}
		} else {
			_states.ChangeState ("Hidden");
		}

		// Update icons and frames
		foreach (var icon in icons) {
			icon.spriteName = _upgrade.icon;
			icon.MakePixelPerfect ();
		}
		// icons[0] uses lockedIcon when one is set; otherwise it shows the normal icon from the
		// grayed silhouette atlas, darkened. icons must have at least one entry.
		if (!string.IsNullOrEmpty (_upgrade.lockedIcon)) {
			icons [0].spriteName = _upgrade.lockedIcon;
			icons [0].MakePixelPerfect ();
		} else {
			icons [0].atlas = GameObject.FindWithTag ("UpgradeSilhouetteAtlas").GetComponent<ReskinnedAtlas> ().atlas;
			icons [0].color = new Color (0.4f, 0.4f, 0.4f);
		}
		foreach (var button in buttons) {
			if (_upgrade.drawIconFrame) {
				// drawIconFrame decides whether every button shows the frame sprite or no sprite.
				button.GetComponent<UISprite> ().spriteName = "frame";
			} else {
				button.GetComponent<UISprite> ().spriteName = string.Empty;
			}
		}
	}
}
