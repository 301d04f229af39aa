// Stand-in for the iOS native plug-in (IOSNative, GameCenterManager): the rate popup and the leaderboard log, the player signs in at init.
using UnityEngine;

public class IOSNative : Singletone<IOSNative>
{
	public void Init()
	{
		Debug.Log("IOSNative: init");
	}

	public static void showRateUsPopUP(string title, string message, string rate, string remind, string decline)
	{
		Debug.Log(string.Format("IOSNative rate popup: {0} / {1} [{2}] [{3}] [{4}]", title, message, rate, remind, decline));
	}
}

public class GameCenterPlayerTemplate
{
	public string alias;
}

public static class GameCenterManager
{
	public static GameCenterPlayerTemplate player { get; private set; }

	public static void init()
	{
		player = new GameCenterPlayerTemplate { alias = "Player" };
		Debug.Log("GameCenterManager: signed in as " + player.alias);
	}

	public static void showLeaderBoards()
	{
		Debug.Log("GameCenterManager: leaderboards shown");
	}
}
