/*
 * Owns the on-screen views and the fade curtain, and turns button presses into events that
 * LightGameController wires to gameplay. ShowSplash clears the curtain and instantiates the
 * splash; when the splash view reports it is finished, the curtain fades in, listeners hear
 * OnSplashDidFinish, the main menu replaces the splash and a frame later the curtain fades out.
 * Each view comes from ShowView, which first destroys every child under this transform, so one
 * view exists at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityUtility;

public class LightGameUIController : UnityUtility.SingletonMonoBehaviour<LightGameUIController>
{
	[SerializeField]
	private GameObject splash;
	[SerializeField]
	private GameObject mainMenu;
	[SerializeField]
	private GameObject resultScreen;
	[SerializeField]
	private LightGameColorCurtain colorCurtain;

	public event Action OnSplashDidFinish;

	public event Action OnStartNewGameButtonPressed;
	public event Action OnQuitButtonPressed;

	public event Action OnUnpauseButtonPressed;
	public event Action OnPauseButtonPressed;

	public void ShowSplash()
	{
		colorCurtain.SetAlpha(0.0f);
		ShowView(splash, SplashDidFinish);
	}

	void SplashDidFinish(LightGameViewControllerBase vc)
	{
		colorCurtain.FadeIn(()=>
		{
			if (OnSplashDidFinish != null)
			{
				OnSplashDidFinish();
			}
			ShowMainMenu();

			// currently ShowMainMenu doesn't run StartCoroutine()
			// so we have to wait until next frame to run FadeOut
			WaitAFrame(()=>
			{
				colorCurtain.FadeOut();
			});
		});
	}

	public void ShowMainMenu()
	{
		ShowView(mainMenu, null);
	}

	public void ShowResults(double score, string format)
	{
		var resultGO = ShowView(resultScreen, null);
		var resultVC = resultGO.GetComponent<ResultViewController>();
		resultVC.SetScore(score, format);
	}

	/// <summary>
	/// Returns the new instance, or null when no prefab is set; in that case onFinish fires at once
	/// with null instead of waiting for a view to finish.
	/// </summary>
	GameObject ShowView(GameObject prefab, Action<LightGameViewControllerBase> onFinish)
	{
		ClearUI();

		Action<LightGameViewControllerBase> onFinishLocal = (finishedVC)=>
		{
			if (onFinish != null)
			{
				onFinish(finishedVC);
			}
		};

		if (prefab == null)
		{
			Debug.LogError("View wasn't defined", this);
			onFinishLocal(null);
			return null;
		}

		var go = Instantiate(prefab) as GameObject;
		go.transform.parent = transform;
		go.transform.Reset();

		var vc = go.GetComponent<LightGameViewControllerBase>();
		if (vc != null)
		{
			vc.OnViewFinish += onFinishLocal;
		}
		return go;
	}

	void ClearUI()
	{
		foreach (Transform child in transform)
		{
			// Destroy is deferred to the end of the frame, so the loop can keep enumerating
			// children while destroying them.
			if (child != transform)
			{
				Destroy(child.gameObject);
			}
		}
	}

	public void PauseGame()
	{
		OnPauseButtonPressed.SafeInvoke();
	}

	public void UnpauseGame()
	{
		OnUnpauseButtonPressed.SafeInvoke();
	}

	public void QuitGame()
	{
		OnQuitButtonPressed.SafeInvoke();
	}

	public void StartNewGame()
	{
		ClearUI();

		OnStartNewGameButtonPressed.SafeInvoke();
	}

	void WaitAFrame(Action onFinish)
	{
		StartCoroutine(CR_WaitAFrame(onFinish));
	}

	IEnumerator CR_WaitAFrame(Action onFinish)
	{
		yield return null;
		if(onFinish != null)
		{
			onFinish();
		}
	}
}
