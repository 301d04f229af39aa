/*
 * Demo that initializes iOS native support and Game Center, then draws buttons to show a rate
 * prompt and leaderboards.
 */
using UnityEngine;


public class UseExample : MonoBehaviour
{
		
		void Awake () {
				IOSNative.instance.Init();
				GameCenterManager.init();
				
		}

		void OnGUI () {

				if(GUI.Button(new Rect(330, 10, 150, 50), "Show Rate pop up")) {
						IOSNative.showRateUsPopUP("Your title", "Your Message", "Okay", "Later", "No");
				}

				if(GUI.Button(new Rect(330, 70, 150, 50), "Show leadeboard")) {
						// The leaderboards open only after a player exists.
						if(GameCenterManager.player != null) {
								GameCenterManager.showLeaderBoards();
						} 
				}
		}
}
