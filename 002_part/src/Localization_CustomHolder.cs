/*
 * Lets a scene carry its own localization container and push it into the global Localization when
 * it is enabled with overrideLocalization set.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scripts/EasyLocalization/Custom holder"), ExecuteInEditMode]
public class Localization_CustomHolder : MonoBehaviour
{
    public TextAsset localizationXML;
    public bool overrideLocalization;
    [HideInInspector]
    public LocalizationContainerXML localizationData;

    public virtual void OnEnable()
    {
        if(overrideLocalization)
            Localization.Initialize(localizationData);
    }

    public virtual void ReloadDataFromXML()
    {
        LocalizationContainerXML localizationData = null;

        if (localizationXML)
            localizationData = Localization.Initialize(localizationXML);
		
        if (localizationData != null && localizationData.Items != null && localizationData.Languages != null)
        {
            this.localizationData = localizationData;
            Localization.Initialize(this.localizationData);
        }
        else
            Debug.LogWarning("No localization data-file to load!");
    }
}
