/*
 * Rewrites every stats label each frame from the kcal and stats services: total and highest kcal,
 * days since first login, eating count and maximum plate count.
 */
using UnityEngine;
using System;

public class StatsUI : MonoBehaviour
{
	public StatsUIItem totalKcal;
	public StatsUIItem highestKcal;
	public StatsUIItem elapsedDays;
	public StatsUIItem eatingCount;
	public StatsUIItem maxPlateCount;

	void Start ()
	{
		Apply ();
	}

	void Update ()
	{
		Apply ();
	}

	void Apply ()
	{
		totalKcal.valueLabel.text = string.Format ("{0}kcal", JapaneseNumberFormatter.FormatToJapaneseString (Services.main.GetService<KcalData> ().totalKcal, 4));
		highestKcal.valueLabel.text = string.Format ("{0}kcal", JapaneseNumberFormatter.FormatToJapaneseString (Services.main.GetService<KcalData> ().highestKcal, 4));
		// firstLogin is nullable and read with .Value, so it must be set; 2.6 days since the first
		// login rounds to 3日.
		elapsedDays.valueLabel.text = string.Format ("{0}日", (int)Math.Round ((DateTime.UtcNow - Services.main.GetService<StatsData> ().firstLogin.Value).TotalDays));
		eatingCount.valueLabel.text = string.Format ("{0}回", Services.main.GetService<StatsData> ().eatingCount);
		maxPlateCount.valueLabel.text = string.Format ("{0}枚", Services.main.GetService<StatsData> ().maxPlateCount);
	}
}
