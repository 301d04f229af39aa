/*
 * Finds a game object by name and returns its Nend ad component of the requested type. The result
 * is null when no object with that name is found or when the object lacks the component.
 */
using UnityEngine;

public class NendUtils {

    static public NendAdBanner GetBannerComponent(string gameObjectName) {
        return GetNendComponent<NendAdBanner>(gameObjectName);
    }

    static public NendAdIcon GetIconComponent(string gameObjectName) {
        return GetNendComponent<NendAdIcon>(gameObjectName);
    }

    static private T GetNendComponent<T>(string gameObjectName) where T : NendAd {
        GameObject gameObject = GameObject.Find(gameObjectName);
        if (null != gameObject) {
            return gameObject.GetComponent<T>();
        } else {
            return null;
        }
    }
}
