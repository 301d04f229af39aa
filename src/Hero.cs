/*
 * Drives the tappable hero. Each accepted tap earns kcal through Eater, shows a floating number,
 * plays the Eat state and, 0.4 s later, drops a plate onto a random PlateStack. Once taps pause,
 * Update clears the stacks and may show a speech line whose tier depends on the plate count. The
 * Fukidashi bubble holds the Kime state until it closes. Separately, Start shows a downloaded
 * daily line after each launch or resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ScottGarland;
using UnityEngine;

public class Hero : MonoBehaviour
{
	public AudioClip eatSound, plateSound, serifuSound;
	public GameObject productionTextPrefab, platePrefab;
	public SpriteAnimator animator;
	public Fukidashi fukidashi;
	public StateManager states;
	public PlateStack[] plateStacks;
	public UIScrollView scrollView;
	public RainingFoods rainingFoods;
	public TextAsset serifus1, serifus2, serifus3, serifus4;

	private CountDownTimer _tapTimer = new CountDownTimer(null);
	private CountDownTimer _plateClearTimer = new CountDownTimer(null);
	private Scheduler _sched;
	private string _prevState;

	/// <summary>
	/// Static, so it is shared by every Hero; a resume sets it and Start clears it once the daily
	/// line has been shown.
	/// </summary>
	private static bool _showDailySerifu = true;

	public Coroutine ShowSerifu(string text, bool showSnsUI, bool showCloseButton = true)
	{
		return StartCoroutine(_ShowSerifu(text, showSnsUI, showCloseButton));
	}

	private void Awake()
	{
		_sched = gameObject.AddComponent<Scheduler>();
		fukidashi.Hide();
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
			_showDailySerifu = true;
	}

	private IEnumerator Start()
	{
		while (Services.main.GetService<TutorialData>().isInTutorial)
			yield return null;

		while (true) {
			while (GameObject.FindWithTag("ShowPopupOnReboot").GetComponent<ShowPopupOnReboot>().isPopupShown || fukidashi.gameObject.activeInHierarchy)
				yield return null;

			if (_showDailySerifu) {
				yield return new WaitForSeconds(1f);
				var downloader = Services.main.GetService<DailySerifuDownloader>();
				// The downloader holds defaultText until it receives content, so this waits for
				// that content.
				while (downloader.text == DailySerifuDownloader.defaultText)
					yield return null;
				yield return ShowSerifu(downloader.text, true, true);
				_showDailySerifu = false;
			} else {
				yield return null;
			}
		}
	}

	private IEnumerator _ShowSerifu(string text, bool showSnsUI, bool showCloseButton)
	{
		// Cancels any pending return from Eat to the previous state, which would otherwise
		// override the Kime pose.
		_sched.CancelAll();
		states.ChangeState("Kime");
		fukidashi.Show(text, showSnsUI, showCloseButton);

		if (showSnsUI)
			SE.Play(serifuSound, 1f);

		while (fukidashi.gameObject.activeInHierarchy)
			yield return null;

		fukidashi.Hide();
	}

	private void Update()
	{
		// Each tap restarts _plateClearTimer at 0.25 s, so this runs after taps pause. It runs
		// every frame while the timer stays zero, but after the first pass the stacks are empty
		// and the count is 0.
		if (!Services.main.GetService<TutorialData>().isInTutorial && _plateClearTimer.isZero) {
			int platesCount = 0;
			foreach (var stack in plateStacks) {
				platesCount += stack.plateCount;
				stack.Clear();
			}
			
			// The highest tier wins. For example, 120 plates fails the 300 and 200 checks and
			// picks a random line of serifus2; fewer than 30 plates shows nothing.
			if (platesCount >= 300) {
				string[] items = serifus4.text.Split('\n');
				ShowSerifu(items[UnityEngine.Random.Range(0, items.Length)], true, true);
			} else if (platesCount >= 200) {
				string[] items = serifus3.text.Split('\n');
				ShowSerifu(items[UnityEngine.Random.Range(0, items.Length)], true, true);
			} else if (platesCount >= 100) {
				string[] items = serifus2.text.Split('\n');
				ShowSerifu(items[UnityEngine.Random.Range(0, items.Length)], true, true);
			}else if (platesCount >= 30) {
				string[] items = serifus1.text.Split('\n');
				ShowSerifu(items[UnityEngine.Random.Range(0, items.Length)], true, true);
			}
			
			var data = Services.main.GetService<StatsData>();
			data.maxPlateCount = Math.Max(platesCount, data.maxPlateCount);
		}
		
		if (states.currentStateName == "Kime" && !fukidashi.gameObject.activeInHierarchy)
			states.ChangeState("Idle");
	}

	private void OnPress(bool press)
	{
		// _tapTimer accepts at most one press per 0.0625 s, so at most 16 per second.
		if (press && _tapTimer.isZero) {
			Eat();
			_tapTimer.Restart(0.0625f);
			_plateClearTimer.Restart(0.25f);
			rainingFoods.Eat();
		}
	}

	private void Eat()
	{
		var eater = Services.main.GetService<Eater>();
		var production = eater.Eat();

		// Keeps the state to return to; taps made while already in Eat keep the earlier value.
		if (states.currentStateName != "Eat")
			_prevState = states.currentStateName;

		if (_prevState != null) {
			// Cancelling and rescheduling on each tap keeps Eat playing until 0.4 s after the last
			// tap.
			_sched.CancelAll();
			_sched.EnterWithDelay(0.4f, () =>
				states.ChangeState(_prevState)
			);
			states.ChangeState("Eat");
		}

		CreateProductionText(production);
		Invoke("AddPlate", 0.4f);

		SE.Play(eatSound, 1f);
	}

	private void CreateProductionText(BigInteger production)
	{
		// Places the text 60 screen pixels above the touch point, at z 0.
		var worldPos = Camera.main.ScreenPointToRay(Input.mousePosition + Vector3.up * 60f).origin;
		worldPos.z = 0f;
		Services.main.GetService<ProductionTextGenerator>().Create(production, transform.parent, worldPos, 1f, 200f);
	}

	private void AddPlate()
	{
		plateStacks[UnityEngine.Random.Range(0, plateStacks.Length)].AddPlate();
		SE.Play(plateSound, 0.5f);
	}
}
