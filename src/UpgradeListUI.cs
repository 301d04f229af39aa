/*
 * Lays out one UpgradeUI per upgrade in a three-column grid, showing either the upgrades with a
 * hero-level ability or all the others.
 */
using UnityEngine;
using System.Linq;

public class UpgradeListUI : MonoBehaviour
{
	public enum UpgradesType
	{
		HeroLevels,
		Others,
	}

	public UpgradeUI upgradeUIPrefab;
	public UpgradesType upgradesType = UpgradesType.Others;

	void Awake ()
	{
		Upgrade[] all = Services.main.GetService<Upgrades> ().all;
		Upgrade[] heroLevels = all.Where (u => u.abilities.Any (a => a is AbilityHeroLevel)).ToArray ();
		Upgrade[] shown = null;

		if (upgradesType == UpgradesType.HeroLevels) {
			shown = heroLevels;
		} else if (upgradesType == UpgradesType.Others) {
			shown = all.Except (heroLevels).ToArray ();
		}

		for (int i = 0; i < shown.Length; i++) {
			UpgradeUI ui = (UpgradeUI)MonoBehaviour.Instantiate (upgradeUIPrefab);
			ui.upgrade = shown [i];
			ui.transform.SetParent (this.transform, false);
			// Columns sit at x -180, 0 and 180, with rows 170 apart: i = 4 gives column 1 (x 0) on
			// row 1 (y -170).
			ui.transform.localPosition = new Vector3 ((i % 3 - 1) * 180.0f, (i / 3) * -170, 0.0f);
		}
	}
}
