/*
 * Each frame, shows the booster's multiplier and its remaining seconds, rounded up, while a boost
 * is active, and hides the bar otherwise.
 */
using UnityEngine;

public class SubHeader : MonoBehaviour
{
	public GameObject root;
	public UILabel label;
	
	void Update ()
	{
		IncomeBooster booster = Services.main.GetService<IncomeBooster> ();
		if (booster.remainingTime > 0.0f) {
			label.text = string.Format ("自動生産カロリー{0}倍 (あと{1}秒)", booster.multiplier, Mathf.CeilToInt (booster.remainingTime));
			root.SetActive (true);
		} else {
			root.SetActive (false);
		}
	}
}
