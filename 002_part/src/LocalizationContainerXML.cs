/*
 * Deserializes the localization document into a language list and a list of keyed items with
 * XmlSerializer, from either a file path or a string. Both loaders build a new container and leave
 * the instance they are called on untouched.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

[Serializable]
[XmlRoot("LocalizationCollectionXML")]
public class LocalizationContainerXML
{
    [XmlArray("LanguagesXML"), XmlArrayItem("LanguageXML")]
    public List<string> Languages;
	
    [XmlArray("LocalizationItemXML"), XmlArrayItem("LocalizationItemXML")]
    public List<LocalizationItemXML> Items;

    private static XmlReaderSettings CreateReaderSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        // A document containing a DTD makes reading throw, and with no resolver no external
        // resources are fetched.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return settings;
    }

    public virtual LocalizationContainerXML Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LocalizationContainerXML));

        using (Stream stream = new FileStream(path, FileMode.Open))
        {
            var container = serializer.Deserialize(XmlReader.Create(stream, CreateReaderSettings())) as LocalizationContainerXML;
            return container;
        }
    }

    public virtual LocalizationContainerXML LoadFromText(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LocalizationContainerXML));
        return serializer.Deserialize(XmlReader.Create(new StringReader(text), CreateReaderSettings())) as LocalizationContainerXML;
    }
}
