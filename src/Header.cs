/*
 * Every frame, refreshes two labels from the Income service: the displayed kcal total and the
 * per-second income, both formatted by JapaneseNumberFormatter.
 */
using UnityEngine;

public class Header : MonoBehaviour 
{
	public UILabel kcalLabel;
	public UILabel kpsLabel;

	private void Update()
	{
		Income income = Services.main.GetService<Income>();
		kcalLabel.text = string.Format("{0} kcal", JapaneseNumberFormatter.FormatToJapaneseString(income.displayKcal, 3));
		kpsLabel.text = string.Format("+{0} kcal/秒", JapaneseNumberFormatter.FormatToJapaneseString(income.income, 2));
	}
}
