/*
 * Closes itself through CloseView after delay seconds of scaled game time.
 */
using System.Collections;
using UnityEngine;

public class SplashScreenViewController : LightGameViewControllerBase
{
	[SerializeField]
	float delay = 5f;
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(delay);

		CloseView();
	}
}
