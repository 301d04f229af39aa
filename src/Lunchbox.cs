/*
 * Handles a tapped lunchbox. It picks a weighted random reward. Depending on showVideoAlways or a
 * percentage roll, it grants the reward at once or first opens a LunchboxDialog and grants it when
 * the dialog's received event fires. Only kcal rewards do anything in ReceiveContent, granting
 * income per second times the entry's incomeSeconds.
 */
using ScottGarland;
using UnityEngine;

public class Lunchbox : MonoBehaviour
{
	public AudioClip bombSound;
	public GameObject lunchboxDialog;
	public Hero hero;

	/// <summary>
	/// When true, every lunchbox goes through the dialog regardless of videoBaseProbability.
	/// </summary>
	public static bool showVideoAlways = false;

	private int _totalWeight;

	/// <summary>
	/// Arguments are weight, percent chance of the dialog and incomeSeconds. The weights sum to
	/// 100, so each weight is that entry's chance in percent.
	/// </summary>
	private LunchboxContent[] contents = new LunchboxContent[]
	{
		new LunchboxContentKcal(30, 0, 60),
		new LunchboxContentKcal(15, 5, 120),
		new LunchboxContentKcal(15, 10, 180),
		new LunchboxContentKcal(25, 100, 300),
		new LunchboxContentKcal(10, 100, 600),
		new LunchboxContentKcal(5, 100, 1200),
	};

	private void Awake()
	{
		// Sum of all weights, the exclusive upper bound for GetRandomContent's roll.
		_totalWeight = 0;
		foreach (var item in contents)
			_totalWeight += item.weight;
	}

	private void OnClick()
	{
		// Hides the lunchbox right away so it cannot be tapped twice.
		gameObject.SetActive(false);

		var content = GetRandomContent();
		// Random.Range(0, 100) returns 0 to 99, so a videoBaseProbability of 5 opens the dialog 5%
		// of the time and 0 never does.
		if (showVideoAlways || Random.Range(0, 100) < content.videoBaseProbability) {
			var dialog = DialogUtils.OpenDialog(lunchboxDialog).GetComponent<LunchboxDialog>();

			if (content is LunchboxContentKcal) {
				var kcalContent = (LunchboxContentKcal)content;
				var income = Services.main.GetService<Income>();
				// Bonus is income per second times incomeSeconds, e.g. 50 kcal/s for 120 s gives 6000 kcal.
				BigInteger kcal = income.income * kcalContent.incomeSeconds;
				dialog.SetKcalBonus(kcal);
			}
			else if (content is LunchboxContentEatingProduction) {
				var boostContent = (LunchboxContentEatingProduction)content;
				dialog.SetMultiplierBonus(
					string.Format(
						"{0}秒間タップの生産量{1}倍",
						Mathf.RoundToInt(boostContent.duration),
						Mathf.RoundToInt(boostContent.multiplier)
					)
				);
			}
			else if (content is LunchboxContentIncomeAndEatingProduction) {
				var boostContent = (LunchboxContentIncomeAndEatingProduction)content;
				dialog.SetMultiplierBonus(
					string.Format(
						"{0}秒間タップと自動生産量{1}倍",
						Mathf.RoundToInt(boostContent.duration),
						Mathf.RoundToInt(boostContent.multiplier)
					)
				);
			}

			// The reward is granted only when the dialog reports receipt; closing or cancelling
			// skips it.
			dialog.received += delegate(object sender, System.EventArgs e) {
				ReceiveContent(content);
				SE.Play(bombSound);
			};
		} else {
			ReceiveContent(content);
			SE.Play(bombSound);
		}
	}

	private void ReceiveContent(LunchboxContent content)
	{
		var services = Services.main;

		if (content is LunchboxContentKcal) {
			var kcalContent = (LunchboxContentKcal)content;
			var income = services.GetService<Income>();
			// Recomputed here, so the grant uses the income at the moment of receipt.
			BigInteger kcal = income.income * kcalContent.incomeSeconds;
			var generator = services.GetService<ProductionTextGenerator>();
			// Floats the gain above the lunchbox at double scale, then adds it to the kcal total.
			var go = generator.Create(kcal, transform.parent, new Vector3(0f, 0.4f, 0f), 1f, 100f);
			go.transform.localScale = new Vector3(2f, 2f, 1f);
			Services.main.GetService<KcalData>().Gain(kcal);
		}
	}

	private LunchboxContent GetRandomContent()
	{
		// Walks the cumulative weights. For example, a roll of 40 minus 30 leaves 10, then minus
		// 15 goes below zero, so the second entry is returned.
		int roll = UnityEngine.Random.Range(0, _totalWeight);

		foreach (var content in contents) {
			roll -= content.weight;
			if (roll < 0)
				return content;
		}

		return null;
	}
}

/// <summary>
/// Base for lunchbox rewards: weight is relative pick chance and videoBaseProbability is a 0 to 100
/// percent compared against a roll in OnClick.
/// </summary>
public abstract class LunchboxContent
{
	public LunchboxContent(int weight, int videoBaseProbability)
	{
		_weight = weight;
		_videoBaseProbability = videoBaseProbability;
	}

	public int weight { get { return _weight; } }
	public int videoBaseProbability { get { return _videoBaseProbability; } }

	private int _weight;
	private int _videoBaseProbability;
}

public class LunchboxContentKcal : LunchboxContent
{
	public LunchboxContentKcal(int weight, int videoBaseProbability, int incomeSeconds)
		: base(weight, videoBaseProbability)
	{
		_incomeSeconds = incomeSeconds;
	}

	public int incomeSeconds { get { return _incomeSeconds; } }

	private int _incomeSeconds;
}

/// <summary>
/// Tap-production boost reward; its duration and multiplier are rounded to whole numbers for the
/// dialog text.
/// </summary>
public class LunchboxContentEatingProduction : LunchboxContent
{
	public LunchboxContentEatingProduction(int weight, int videoBaseProbability, float duration, int multiplier)
		: base(weight, videoBaseProbability)
	{
		_duration = duration;
		_multiplier = multiplier;
	}

	public float duration { get { return _duration; } }
	public int multiplier { get { return _multiplier; } }

	private float _duration;
	private int _multiplier;
}

/// <summary>
/// Boost reward covering both taps and automatic income; it is formatted the same way as the
/// tap-only boost.
/// </summary>
public class LunchboxContentIncomeAndEatingProduction : LunchboxContent
{
	public LunchboxContentIncomeAndEatingProduction(int weight, int videoBaseProbability, float duration, int multiplier)
		: base(weight, videoBaseProbability)
	{
		_duration = duration;
		_multiplier = multiplier;
	}

	public float duration { get { return _duration; } }
	public int multiplier { get { return _multiplier; } }

	private float _duration;
	private int _multiplier;
}
