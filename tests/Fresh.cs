using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the localization table, PlayerPrefs and the active scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the shared state back as a new player has it: no saved prefs, no table, an English system.
/// </summary>
public abstract class Fresh
{
    protected Fresh()
    {
        PlayerPrefs.DeleteAll();
        Localization.localizationData = new LocalizationContainerXML();
        Localization.currentLanguage = -1;
        GUI.clickedButton = null;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    protected static TextAsset Xml => (TextAsset)Resources.Load("Localization", typeof(TextAsset));

    /// <summary>
    /// What the action writes to the console.
    /// </summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
