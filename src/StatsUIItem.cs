/*
 * Holds the name label and value label of one stats row; StatsUI writes only the value.
 */
using UnityEngine;

public class StatsUIItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel valueLabel;
}
