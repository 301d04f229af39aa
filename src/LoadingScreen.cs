/*
 * Loading screen state. It spawns its prefab under the first UIRoot and moves to StartTutorial 2 s
 * after both the 2 s minimum display and the remote controller's done flag are reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreen : MonoBehaviour, IState
{
	public GameObject prefab;
	public StateManager screens;

	private Scheduler _sched;
	private GameObject _go;
	private bool _finished;

	private CountDownTimer _timer = new CountDownTimer(null);

	public void OnEnter(Dictionary<string, object> parameters)
	{
		_go = (GameObject)Instantiate(prefab);
		_go.transform.SetParent(UIRoot.list[0].transform, false);
		_timer.Start(2f);
	}

	public void OnExit()
	{
		_sched.CancelAll();
		_timer.Reset();

		Destroy(_go);
		_go = null;

		// Resetting these lets the state be entered again.
		_finished = false;
	}

	private void Awake()
	{
		_sched = gameObject.AddComponent<Scheduler>();
	}

	private void Update()
	{
		if (_finished)
			return;

		if (_timer.isZero && Services.main.GetService<DebuClickerRemoteController>().done) {
			_sched.EnterWithDelay(2f, () => screens.ChangeState("StartTutorial"));
			_finished = true;
		}
	}
}
