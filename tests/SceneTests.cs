/*
 * Drives the example program and checks what the scene objects show afterwards: the flag's sprite
 * and clicks, the saved default language, each scene's button sprites, the title and score texts,
 * and the demo's asset swaps, auto-localizator and custom holder. Example.Step loads a scene or
 * marks a click without running a frame, while Example.Frame sends FixedUpdate and OnGUI. So the
 * tests call Frame wherever a GUI click or a per-frame update has to take effect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game's scenes and the demo, built and run by the example program.
/// </summary>
public class SceneTests : Fresh
{
    /// <summary>
    /// Throws when no object of that name is in the active scene, which fails the test at that
    /// point.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The normal sprite is the one on the button's Image; the other three come from its
    /// SpriteState.
    /// </summary>
    static void AssertSprites(Button button, string normal, string hover, string pressed, string disabled) =>
        Assert.Equal(new[] { normal, hover, pressed, disabled }, new[] { button.image.sprite.name,
            button.spriteState.highlightedSprite.name, button.spriteState.pressedSprite.name, button.spriteState.disabledSprite.name });

    [Fact]
    public void TheFlagShowsTheOtherLanguageAndAClickSwitchesSavesAndRefreshesTheTitle()
    {
        Example.Step("01_Title");
        // With an English culture and no saved default, the flag shows Japan, the language a click
        // switches to.
        Assert.Equal("Flags/Japan", Find<SpriteRenderer>("Flag").sprite.name);

        // Sends OnMouseUpAsButton to the Flag with no frame after it, so each check below is the
        // click's own effect.
        Example.Step("flag");
        Assert.Equal(1, Localization.currentLanguage);
        Assert.Equal(1, PlayerPrefs.GetInt("localization_DefaultLanguage"));
        Assert.Equal("Flags/USA", Find<SpriteRenderer>("Flag").sprite.name);
        Assert.Equal("Japanese/Start_Button_Basic", Find<Image>("Start Button").sprite.name);
        Assert.Equal("Japanese/Start_Button_Ramp", Find<Button>("Start Button").spriteState.highlightedSprite.name);
        Assert.Equal("ボムゲーム", Find<Text>("Show Title").text);
    }

    [Fact]
    public void TheFlagStartsOnTheSavedDefaultAndAClickRefreshesTheScore()
    {
        // This is saved before the scene loads, so the flag starts on Japanese; the score is 0
        // because no step sets it.
        PlayerPrefs.SetInt("localization_DefaultLanguage", 1);
        Example.Step("02_GamePlay");
        Assert.Equal("Flags/USA", Find<SpriteRenderer>("Flag").sprite.name);
        Assert.Equal("スコア: 0", Find<Text>("Show Score").text);

        Example.Step("flag");
        Assert.Equal("Score: 0", Find<Text>("Show Score").text);
    }

    [Fact]
    public void TheTitleButtonGetsItsSpritesForAllFourStates()
    {
        Example.Step("01_Title");
        AssertSprites(Find<Button>("Start Button"),
            "English/Start_Button_Basic", "English/Start_Button_Ramp", "English/Start_Button_Choice", "English/Start_Button_Basic");
    }

    [Fact]
    public void GamePlayGetsTheBombSpritesAndTheExitIconAndGameOverItsIcon()
    {
        Example.Step("02_GamePlay");
        Button bomb = Find<Button>("Bomb Button");
        // Normal and pressed share bomb_002 while disabled is bomb_001, and GlobalButtons keeps
        // these same instances.
        AssertSprites(bomb, "English/bomb_002", "English/bomb_003", "English/bomb_002", "English/bomb_001");
        Assert.Same(bomb, GlobalButtons.bombButton);
        Assert.Same(bomb.image.sprite, GlobalButtons.normalButtonSpritex);
        Assert.Same(bomb.spriteState.disabledSprite, GlobalButtons.disabledButtonSpritex);
        Assert.Equal("English/exit_icon", Find<Image>("Exit Button").sprite.name);

        // Loading destroys the previous scene's objects, so Find searches only the Game Over
        // scene.
        Example.Step("03_GameOver");
        Assert.Equal("English/game_over_icon", Find<Image>("Game Over Button").sprite.name);
    }

    [Fact]
    public void ALanguageButtonOfTheTitleSwitchesSavesAndRefreshesTheSprites()
    {
        Example.Step("01_Title");
        Example.Step("Japanese");
        // Step only marks the label, and this frame's OnGUI is what clicks it.
        Example.Frame();
        Assert.Equal(1, Localization.currentLanguage);
        Assert.Equal(1, PlayerPrefs.GetInt("localization_DefaultLanguage"));
        Assert.Equal("Japanese/Start_Button_Choice", Find<Button>("Start Button").spriteState.pressedSprite.name);
    }

    [Fact]
    public void TheDemoWelcomesInTheCurrentLanguageAndALanguageButtonSwapsItsAssets()
    {
        Example.Step("Demo");
        Assert.Contains("Welcome to the localization demo!", Printed(Example.Frame));
        Renderer model = Find<Renderer>("Model");
        // Reading material gives the renderer its own copy, and that copy keeps the asset's name,
        // so the name still shows the language folder.
        Assert.Equal("English/mat", model.material.name);
        Assert.Equal("English/flag", model.material.mainTexture.name);
        // The demo puts an instance of the localized go prefab into the scene, named with (Clone).
        GameObject englishModel = GameObject.Find("English/go(Clone)");
        Assert.True(englishModel);

        Example.Step("Japanese");
        string printed = Printed(Example.Frame);
        Assert.Contains("Sound played: Japanese/snd", printed);
        Assert.Contains("GUI texture: Japanese/flag", printed);
        Assert.Equal("Japanese/mat", model.material.name);
        Assert.Equal("Japanese/flag", model.material.mainTexture.name);
        // The English instance has been destroyed, so its bool conversion is false.
        Assert.False(englishModel);
        Assert.Contains("ローカライズのデモへようこそ！", Printed(Example.Frame));
        Assert.NotNull(GameObject.Find("Japanese/go(Clone)"));
    }

    [Fact]
    public void TheAutoLocalizatorReplacesItsTextOnALanguageChangeAndResetRestoresIt()
    {
        Example.Step("Demo");
        // After one frame, the welcome text holds the English translation of msg_Welcome instead
        // of the Welcome that the example set.
        Example.Frame();
        Text welcome = Find<Text>("Welcome Text");
        Assert.Equal("Welcome to the localization demo!", welcome.text);

        Localization.SetCurrentLanguage(1);
        Example.Frame();
        Assert.Equal("ローカライズのデモへようこそ！", welcome.text);
        // ResetLocalization puts back the text the component held before it was localized.
        welcome.GetComponent<Localization_AutoLocalizator>().ResetLocalization();
        Assert.Equal("Welcome", welcome.text);
    }

    public class Picture : MonoBehaviour
    {
        /// <summary>
        /// A texture property on a plain component, which the auto-localizator lists after
        /// OnEnable.
        /// </summary>
        public Texture texture { get; set; }
    }

    [Fact]
    public void TheAutoLocalizatorReplacesATextureAndReadsNoRendererMaterial()
    {
        Example.Step("Demo");
        Material material = Localization.GetLocalizedMaterial("mat");
        GameObject model = new GameObject("Picture");
        model.AddComponent<Renderer>().sharedMaterial = material;
        Picture picture = model.AddComponent<Picture>();
        picture.texture = Localization.GetLocalizedTexture("flag");
        Localization_AutoLocalizator autoLocalizator = model.AddComponent<Localization_AutoLocalizator>();
        autoLocalizator.OnEnable();
        // Still the same instance, because reading Renderer.material would have replaced
        // sharedMaterial with a copy.
        Assert.Same(material, model.GetComponent<Renderer>().sharedMaterial);

        autoLocalizator.translatableProperties.First(p => p.name == "texture").localizationKey = "flag";
        Localization.SetCurrentLanguage(1);
        // Called directly, one FixedUpdate applies the key in the new language.
        autoLocalizator.FixedUpdate();
        Assert.Equal("Japanese/flag", picture.texture.name);
    }

    [Fact]
    public void TheCustomHolderPutsItsDataInTheGlobalTableAndKeepsItWithoutXml()
    {
        Example.Step("Demo");
        Localization_CustomHolder holder = Find<Localization_CustomHolder>("Localization");
        LocalizationContainerXML data = holder.localizationData;
        // Create replaces the global table, and the holder's OnEnable puts its own data back.
        Localization.Create();
        holder.OnEnable();
        Assert.Same(data, Localization.localizationData);

        holder.localizationXML = null;
        // Without an XML, the reload warns and the holder keeps its earlier data.
        Assert.Contains("No localization data-file to load!", Printed(holder.ReloadDataFromXML));
        Assert.Same(data, holder.localizationData);
    }
}
