/*
 * Describes one localization key: its value type and one string per language, indexed in the same
 * order as the container's Languages list. GetLocalizationObject returns Text strings as they are
 * and treats the other strings as Resources paths, loading an asset of the matching type.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class LocalizationItemXML
{
    [XmlAttribute("key")]
    public string key;
    public ValueType type;
    public string comment;
    public string[] translations;

    public virtual object GetLocalizationObject(int translationID)
    {
        // An id beyond the translations array, or a type not listed below, yields this plain
        // object rather than null.
        var result = new object();

        if (translations.Length > translationID)

        switch (type)
	        {
            case ValueType.Text:
                result = translations[translationID];
                break;
            case ValueType.Audio:
                result = Resources.Load(translations[translationID], typeof(AudioClip)) as AudioClip;
                break;
            case ValueType.Texture:
                // Loaded without a type filter, so an asset at this path that is not a Texture
                // becomes null after the cast.
                result = Resources.Load(translations[translationID]) as Texture;
                break;
            case ValueType.Material:
                result = Resources.Load(translations[translationID], typeof(Material)) as Material;
                break;
            case ValueType.GameObject:
                result = Resources.Load(translations[translationID], typeof(GameObject)) as GameObject;
                break;
            case ValueType.Sprite:
                result = Resources.Load(translations[translationID], typeof(Sprite)) as Sprite;
                break;
            case ValueType.Font:
                result = Resources.Load(translations[translationID], typeof(Font)) as Font;
                break;
	        }

        return result;
    }
}

[Serializable]
public enum ValueType : int
{
    Text = 0,
    Audio = 1,
    Texture = 2,
    Material = 3,
    Sprite = 4,
    GameObject = 5,
    Font = 6
}
