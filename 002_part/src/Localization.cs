/*
 * Keeps one process-wide localization table and answers key lookups against it. One of the
 * Initialize overloads has to run first. Each one replaces the shared container, makes a fresh
 * cache and selects the saved default language. The TextAsset overload also records the asset name
 * in PlayerPrefs, so the parameterless overload can reload it later through Resources. GetValue
 * scans the container's items for a key and caches results for the current language only, and
 * SetCurrentLanguage empties that cache. GlobalButtons holds a button and sprites that
 * LocalizeButton assigns.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

public static class GlobalButtons
{
    public static Sprite normalButtonSpritex;
    public static Sprite disabledButtonSpritex;
    public static Button bombButton;
    public static bool isJapaneseLanguage;

}

public static class Localization
{
    public static TextAsset localizationXML;
    public static bool overrided;
    public static int currentLanguage = -1;
    public static LocalizationContainerXML localizationData = new LocalizationContainerXML();
    /// <summary>
    /// Maps each key to its resolved value in currentLanguage only. Create and every Initialize
    /// recreate it before calling SetCurrentLanguage, which clears it, so it has to exist before
    /// that call.
    /// </summary>
    private static Hashtable hashtable;
	
    /// <summary>
    /// Resets to an empty container on language 0, so every lookup returns null until items are
    /// added.
    /// </summary>
    public static LocalizationContainerXML Create()
    {
        localizationData = new LocalizationContainerXML();
        localizationData.Items = new List<LocalizationItemXML>();
        localizationData.Languages = new List<string>();
        hashtable = new Hashtable();

        SetCurrentLanguage(0);

        return localizationData;
    }

    public static LocalizationContainerXML Initialize(LocalizationContainerXML localization)
    {
        localizationData = localization;
        hashtable = new Hashtable();

        SetCurrentLanguage(GetDefaultLanguage());

        return localizationData;
    }

	public static LocalizationContainerXML Initialize(TextAsset localizationFile)
    {
        // A null asset changes nothing, and the previous container is returned.
        if (localizationFile)
        {
            localizationData = new LocalizationContainerXML();
            // LoadFromText returns a new container rather than filling the one it is called on,
            // hence the reassignment.
            localizationData = localizationData.LoadFromText(localizationFile.text);
            hashtable = new Hashtable();

            SetLocalizationXML(localizationFile);
            SetCurrentLanguage(GetDefaultLanguage());
        }

        return localizationData;
    }

    public static LocalizationContainerXML Initialize()
    {
        LocalizationContainerXML result;
        // Reloads the asset whose name SetLocalizationXML saved, using that name as a path
        // relative to a Resources folder. Without the key, the shared state is left as it was and
        // null is returned.
        if (PlayerPrefs.HasKey("localization_XmlPath"))

            result = Initialize((TextAsset)Resources.Load(PlayerPrefs.GetString("localization_XmlPath"), typeof(TextAsset)));
        else
        {
            Debug.LogWarning("Can't find localization XML-file! Please specifiy it in LocalizationManager window!");
            result = null;
        }
        return result;
    }
	
    public static void SetLocalizationXML(TextAsset localizationFile)
    {
        Localization.localizationXML = localizationFile;
        PlayerPrefs.SetString("localization_XmlPath", localizationFile.name);
    }

    public static void SetCurrentLanguage(int languageId)
    {
        // A negative id selects by system language. The name of Application.systemLanguage, such
        // as "Japanese", is compared with each entry of Languages and the first match wins; with
        // no match, index 0 is used.
        if (languageId < 0)
        {
            string str = System.Enum.GetName(typeof(SystemLanguage), Application.systemLanguage);
            languageId = 0;

            for (int i = 0; i < localizationData.Languages.Count; i++)
                if (localizationData.Languages[i] == str)
                {
                    languageId = i;
                    break;
                }
        }
        currentLanguage = languageId;
        // Clearing the cache makes later lookups resolve values in the new language.
        Resources.UnloadUnusedAssets();
        hashtable.Clear();
    }

    public static void SetDefaultLanguage(int id)
    {
        // Ids at or above the language count are not stored.
        if (id < localizationData.Languages.Count)
            PlayerPrefs.SetInt("localization_DefaultLanguage", id);
    }

    public static int GetDefaultLanguage()
    {
        if (PlayerPrefs.HasKey("localization_DefaultLanguage") && (localizationData.Languages != null))
        {
            int i = PlayerPrefs.GetInt("localization_DefaultLanguage");
            // A saved id that is out of range, such as 3 with two languages, falls back to 0. A
            // saved negative value passes this check, and once Initialize passes it on,
            // SetCurrentLanguage chooses by system language.
            if (i < localizationData.Languages.Count)
            {
                return i;
            }
        }
        return 0;
    }

    public static List<string> GetLanguages()
    {
        // Lazily loads from the saved path when no container has been loaded.
        if (localizationData.Items == null || localizationData.Languages == null)
            Initialize();
        return localizationData.Languages;
    }

    public static string[] GetKeys()
    {
        if (localizationData.Items == null || localizationData.Languages == null)
            Initialize();

        string[] result = new string[localizationData.Items.Count];
        for (int i = 0; i < localizationData.Items.Count; i++)
            result[i] = localizationData.Items[i].key;

        return result;
    }

    /// <summary>
    /// Only lookups in the current language read and fill the cache; another language is looked up
    /// in the table each time.
    /// </summary>
    public static object GetValue(string key, int languageId)
    {
        object result;
        if (Localization.localizationData.Items == null || Localization.localizationData.Languages == null)
        {
            Initialize();
            // After a lazy load, a negative id returns null instead of being searched.
            if (languageId < 0)
            {
                result = null;
                return result;
            }
        }
        if (languageId == currentLanguage && hashtable != null && hashtable.ContainsKey(key))
            result = hashtable[key];
        else
        {
            foreach (LocalizationItemXML localizationItemXML in localizationData.Items)
            {
                // The first item with the key and enough translations wins. An item whose
                // translations array is shorter than languageId + 1 is skipped, so a later
                // duplicate key may match.
                if (localizationItemXML.key == key && languageId < localizationItemXML.translations.Length)
                {
                    result = localizationItemXML.GetLocalizationObject(languageId);
                    if (languageId == currentLanguage)
                        hashtable.Add(key, result);
                    return result;
                }
            }
            // Missing keys return null and are not cached, so each miss scans all items again.
            result = null;
        }
        return result;
    }

    public static object GetLocalizedValue(string key)
    {
        return GetValue(key, currentLanguage);
    }
    
    public static object LocalizeObject(object @object, string key)
    {
        object result;
        // Falls back to the caller's object when the key or its translation is missing.
        if ((result = GetLocalizedValue(key)) == null)
            result = @object;
        return result;
    }
	
    public static string GetLocalizedText(string key)
    {
        // The cast yields null when the stored value has another type, for example a Text entry
        // read through GetLocalizedSprite.
        return GetValue(key, currentLanguage) as string;
    }
    
    public static AudioClip GetLocalizedAudio(string key)
    {
        return GetValue(key, currentLanguage) as AudioClip;
    }
    
    public static Texture GetLocalizedTexture(string key)
    {
        return GetValue(key, currentLanguage) as Texture;
    }
    
    public static Material GetLocalizedMaterial(string key)
    {
        return GetValue(key, currentLanguage) as Material;
    }
    
    public static Sprite GetLocalizedSprite(string key)
    {
        return GetValue(key, currentLanguage) as Sprite;
    }
    
    public static GameObject GetLocalizedGameObject(string key)
    {
        return GetValue(key, currentLanguage) as GameObject;
    }
    
    public static Font GetLocalizedFont(string key)
    {
        return GetValue(key, currentLanguage) as Font;
    }
  
}
