/*
 * Swaps an NGUI atlas for a per-language variant, once at Start and again on each language change.
 * It looks up a localized sub-path under a key, loads a prefab from Resources at the base path
 * joined with that sub-path, and points the base atlas's replacement at the UIAtlas on that
 * prefab. The last looked-up path is cached, so repeated notifications for the same language do
 * nothing.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class AtlasLocalizer : MonoBehaviour
{
    [SerializeField]
    string atlasLocalizationKey;

    [SerializeField]
    string atlasBasePath;


    [SerializeField]
    UIAtlas baseAtlas;

    string currentAtlasLocalPath = null;

    void Start()
    {
        if (null == baseAtlas)
        {
            Debug.LogError("No altas to localize...", this);
        }

        OnLanguageChanged();

    }

    void OnEnable()
    {
        LightGameLocalizationController.SharedInstance.OnLanguageChanged += OnLanguageChanged;
    }

    void OnDisable()
    {
        LightGameLocalizationController.SharedInstance.OnLanguageChanged -= OnLanguageChanged;
    }

    private void OnLanguageChanged()
    {
        ChangeAtlas();
    }

    private void ChangeAtlas()
    {
        string localPath = Localization.Get(atlasLocalizationKey);

        // The cache is updated before loading, so a path that failed to load is not tried again
        // until the lookup returns a different string.
        if (string.Equals(currentAtlasLocalPath, localPath))
        {
            return;
        }

        currentAtlasLocalPath = localPath;

        string fullAtlasPath = string.Empty;

        // A lookup that comes back equal to the key itself is treated as having no localized
        // entry. It falls through to the error log with an empty full path.
        if (!string.Equals(currentAtlasLocalPath, atlasLocalizationKey))
        {
            // Example: base path "Atlases" and lookup "Main_ja" load the prefab at
            // "Atlases/Main_ja".
            fullAtlasPath = atlasBasePath + "/" + Localization.Get(atlasLocalizationKey);

            GameObject asset = Resources.Load(fullAtlasPath, typeof(GameObject)) as GameObject;
            var atlas = asset != null ? asset.GetComponent<UIAtlas>() : null;
            if (null != atlas)
            {
                baseAtlas.replacement = atlas;
                return;
            }
        }

        Debug.LogError("No atlas found..." + currentAtlasLocalPath + "\n" + fullAtlasPath);
    }
}
