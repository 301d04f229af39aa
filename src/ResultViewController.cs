/*
 * Result screen that keeps the final score, which the review reminder reads, and shows it with a
 * format supplied by the caller. For example, "{0:F1}" with 12.34 shows "12.3".
 */
using UnityEngine;

public class ResultViewController : LightGameViewControllerBase
{
	[SerializeField]
	UILabel scoreLabel;

	[SerializeField, HideInInspector]
	float score;
	
	public float Score
	{
		get { return score; }
		private set { score = value; }
	}

	public void SetScore(double score, string format)
	{
		this.score = (float)score;
		scoreLabel.text = string.Format(format, score);
	}
}
