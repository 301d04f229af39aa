/*
 * Asks a remote endpoint once, at Start, whether ads should be visible for this app name, version
 * and type, and exposes the answer as Status. A configured fallback URL can be opened instead.
 */
using System.Collections;
using UnityEngine;

public class RemoteAdVisibleChecker : MonoBehaviour
{
    /// <summary>
    /// Get Ad visible or not
    /// </summary>
    public bool Status { get; private set; }

    const string defaultFallBackUrl = "http://studio.example/works.html";
    const string urlformat = "http://adcontroller.example/wadctrl.php?name={0}&version={1}&type={2}";

    [SerializeField]
    string appName;

    [SerializeField]
    string version;

    [SerializeField]
    string type;

    [SerializeField]
    string fallBackURL;

    IEnumerator Start()
    {
        string accessurl = string.Format(urlformat, appName, version, type);
        var www = new WWW(accessurl);

        // The request is polled once per frame until it completes.
        while (!www.isDone)
        {
            yield return null;
        }

        // Status stays false until the request finishes. After that it is true for any body other
        // than exactly "0".
        Status = www.text != "0";
    }

    public void OpenFallBackURL()
    {
        if (!string.IsNullOrEmpty(fallBackURL))
        {
            Application.OpenURL(fallBackURL);
        }
    }

    /// <summary>
    /// Reset is Unity's editor hook for new or reset components, so these values act as inspector
    /// defaults.
    /// </summary>
    void Reset()
    {
        appName = string.Empty;
        version = "1.0";
        type = "wall";
        fallBackURL = defaultFallBackUrl;
    }
}
