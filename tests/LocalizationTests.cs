/*
 * Checks the static Localization table against the Localization XML under Resources, where
 * language 0 is English and 1 is Japanese. The tests cover lookups in the current language,
 * reloading by the saved name, the saved default and its fallback, a negative index meaning the
 * system language, localized assets, and lookups in another language. Fresh's constructor runs
 * before each test, so every test starts with no prefs, an empty table and an English UI culture.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LocalizationTests : Fresh
{
    [Fact]
    public void LoadsTheTableFromXmlAndLooksUpTextsInTheCurrentLanguage()
    {
        Localization.Initialize(Xml);
        Assert.Equal("Bomb Game", Localization.GetLocalizedText("title"));
        Localization.SetCurrentLanguage(1);
        Assert.Equal("ボムゲーム", Localization.GetLocalizedText("title"));
    }

    [Fact]
    public void InitializeReloadsTheSavedXmlAndWarnsWithoutOne()
    {
        // With no argument and no saved name, Initialize returns null, and its warning reaches the
        // console, where Printed catches it.
        Assert.Contains("Can't find localization XML-file", Printed(() => Assert.Null(Localization.Initialize())));
        Localization.Initialize(Xml);
        Localization.localizationData = new LocalizationContainerXML();
        // The lookup finds no table and reloads it through Resources by the saved name.
        Assert.Equal("Score: ", Localization.GetLocalizedText("score"));
    }

    [Fact]
    public void TheChosenLanguageIsKeptAsTheDefaultForTheNextInitialize()
    {
        Localization.Initialize(Xml);
        Localization.SetCurrentLanguage(1);
        // The second Initialize starts in the saved default, so it lands on 1 rather than 0.
        Localization.SetDefaultLanguage(1);
        Localization.Initialize(Xml);
        Assert.Equal(1, Localization.currentLanguage);
    }

    [Fact]
    public void AnOutOfRangeDefaultFallsBackToTheFirstAndANegativeLanguageIsTheSystemOne()
    {
        Localization.Initialize(Xml);
        Localization.SetDefaultLanguage(1);
        // Create leaves a table with no languages, so the saved 1 is out of range and the default
        // falls back to 0.
        Localization.Create();
        Assert.Equal(0, Localization.GetDefaultLanguage());

        Localization.Initialize(Xml);
        // The parent culture of ja-JP is Japanese, so -1 picks index 1; French, from fr-FR, has no
        // column in the table and gives 0.
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        Localization.SetCurrentLanguage(-1);
        Assert.Equal(1, Localization.currentLanguage);
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Localization.SetCurrentLanguage(-1);
        Assert.Equal(0, Localization.currentLanguage);
    }

    [Fact]
    public void LocalizedAssetsComeLoadedFromResources()
    {
        Localization.Initialize(Xml);
        Localization.SetCurrentLanguage(1);
        // Same rather than Equal, because Resources hands out one instance per path and type while
        // it is in use; the asset sits under the current language's folder.
        Assert.Same(Resources.Load("Japanese/bomb_001", typeof(Sprite)), Localization.GetLocalizedSprite("bomb_001"));
        Assert.Equal("Japanese/flag", Localization.GetLocalizedTexture("flag").name);
        Assert.Equal("Japanese/mat", Localization.GetLocalizedMaterial("mat").name);
        Assert.Equal("Japanese/snd", Localization.GetLocalizedAudio("snd").name);
        Assert.Equal("Japanese/go", Localization.GetLocalizedGameObject("go").name);
    }

    [Fact]
    public void LocalizeObjectKeepsTheOriginalForAMissingKey()
    {
        Localization.Initialize(Xml);
        Assert.Equal("Bomb Game", Localization.LocalizeObject("original", "title"));
        // A missing key gives back the original object unchanged.
        Assert.Equal("original", Localization.LocalizeObject("original", "no_such_key"));
    }

    [Fact]
    public void ListsTheLanguagesAndKeysOfTheSavedTable()
    {
        // The name is saved by hand, with no Initialize, because these listings read the table
        // through it; the XML has 15 keys.
        PlayerPrefs.SetString("localization_XmlPath", "Localization");
        Assert.Equal(new[] { "English", "Japanese" }, Localization.GetLanguages());
        Assert.Equal(15, Localization.GetKeys().Length);
        Assert.Contains("msg_Welcome", Localization.GetKeys());
    }

    [Fact]
    public void CreateStartsAnEmptyTableAndInitializeAdoptsAContainer()
    {
        LocalizationContainerXML created = Localization.Create();
        Assert.Empty(Localization.GetKeys());
        // The empty table has no title, and the lookup gives null.
        Assert.Null(Localization.GetLocalizedText("title"));

        created.Languages.Add("English");
        // Translations follow the order of Languages, one per language.
        created.Items.Add(new LocalizationItemXML { key = "title", type = ValueType.Text, translations = new[] { "Made here" } });
        Assert.Same(created, Localization.Initialize(created));
        Assert.Equal("Made here", Localization.GetLocalizedText("title"));
    }

    [Fact]
    public void ALookupInAnotherLanguageGivesThatLanguageAndLeavesTheCurrentOnesRight()
    {
        Localization.Initialize(Xml);
        Assert.Equal("Bomb Game", Localization.GetLocalizedText("title"));
        // GetValue takes the language index itself, and the lookups after it show the current
        // language is still English.
        Assert.Equal("ボムゲーム", Localization.GetValue("title", 1));
        Assert.Equal("スコア: ", Localization.GetValue("score", 1));
        Assert.Equal("Bomb Game", Localization.GetLocalizedText("title"));
        Assert.Equal("Score: ", Localization.GetLocalizedText("score"));
    }
}
