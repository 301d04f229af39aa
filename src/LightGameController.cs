/*
 * Boots the game: Awake finds the UI controller and keeps it and this object across scene loads,
 * Start shows the splash, and when the splash finishes the gameplay scene loads additively. Its
 * gameplay controller is then found, UI button events are wired to gameplay methods and game over
 * to the result screen.
 */
using UnityEngine;
using System.Collections;
using UnityUtility;

public class LightGameController : SingletonMonoBehaviour<LightGameController> 
{
	[SerializeField]
	private string gameSceneName;

	private LightGameGameplayController gameplayController;
	private LightGameUIController uiController;

	void Awake()
	{
		// Find this stuff inside the project.
		uiController = FindObjectOfType<LightGameUIController>();
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(uiController.gameObject);
	}

	void Start()
	{
		uiController.OnSplashDidFinish += LoadGameScene;
		uiController.ShowSplash();
	}

	void LoadGameScene()
	{
		StartCoroutine(CR_LoadGameScene());
	}

	IEnumerator CR_LoadGameScene()
	{
		Application.LoadLevelAdditive(gameSceneName);

		// The additively loaded scene's objects only appear after this frame, so the gameplay
		// controller is searched for one frame later.
		yield return null;

		gameplayController = FindObjectOfType<LightGameGameplayController>();
		DontDestroyOnLoad(gameplayController.gameObject);

		SetEvents();
	}

	void SetEvents()
	{
		uiController.OnPauseButtonPressed += gameplayController.PauseGame;
		uiController.OnUnpauseButtonPressed += gameplayController.UnpauseGame;
		uiController.OnStartNewGameButtonPressed += gameplayController.StartNewGame;
		uiController.OnQuitButtonPressed += gameplayController.QuitGame;
		gameplayController.OnGameFinish += uiController.ShowResults;
	}
}
