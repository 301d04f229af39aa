/*
 * Unity component that shows a 320x50 Microsoft ad at the serialized position while it is enabled.
 * It hides the ad when disabled and destroys it together with the object.
 */
using UnityEngine;
using UnityWindowsPlugin;
using UnityUtility;

public class MicrosoftAdBanner : MonoBehaviour
{
    [SerializeField]
    private MicrosoftAd.AdPosition position;

#pragma warning disable 414
    private MicrosoftAd ad;

    [SerializeField]
    private string applicationId = "test_client";

    [SerializeField]
    private string unitId = "Image320_50";

    private void Awake()
    {
        // UnityThread is initialized here so that HandleErrorOccoured can queue work through it.
        UnityThread.Initialize();

        ad = new MicrosoftAd(applicationId, unitId,
                               width: 320, height: 50, position: position);

        ad.ErrorOccoured += HandleErrorOccoured;
    }

    private void HandleErrorOccoured(string errorAsText)
    {
        // The error is logged on the next Update through UnityThread, not inside the callback
        // itself.
        UnityThread.ExecuteNextUpdate(() => Debug.Log(errorAsText));
    }

    private void OnEnable()
    {
        ad.Show();
    }

    private void OnDisable()
    {
        ad.Hide();
    }

    private void OnDestroy()
    {
        ad.Destroy();
        ad = null;
    }
}
