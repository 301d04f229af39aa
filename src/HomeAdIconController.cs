/*
 * Shows the ad icon only on the Home screen and only when the remote controller's showOptions flag
 * is set; outside the editor, the dummy placeholder is hidden.
 */
using UnityEngine;

public class HomeAdIconController : MonoBehaviour
{
	public NendAdIcon icon;
	public GameObject dummy;
	public StateManager screens;

	private void Awake()
	{
		if (!Application.isEditor)
			dummy.SetActive(false);
	}

	private void Update()
	{
		if (screens.currentStateName == "Home" && Services.main.GetService<DebuClickerRemoteController>().showOptions)
			icon.Show();
		else
			icon.Hide();
	}
}
