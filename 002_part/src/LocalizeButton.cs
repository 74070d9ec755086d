/*
 * Assigns localized sprites to a UI Button based on the active scene name. It first loads the
 * localization table from the saved Resources path or, when none is saved, from the assigned
 * asset. On the title scene it also draws one IMGUI button per language that switches and saves
 * the language and refreshes the sprites. On the gameplay scene, the bomb button and its normal
 * and disabled sprites are published through GlobalButtons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LocalizeButton : MonoBehaviour
{
    public TextAsset localizationFile;
    public Button button;

    public string normalKey = "Start_Button_Basic";

    public string hoverKey = "Start_Button_Ramp";
    
    public string pressedKey = "Start_Button_Choice";
    
    public string disabledKey = "Start_Button_Basic";
    


    IEnumerator Start()
    {
        // A saved path takes priority over localizationFile.
        if (PlayerPrefs.HasKey("localization_XmlPath"))
            Localization.Initialize();
        else
            Localization.Initialize(localizationFile);
        
        yield return new WaitForEndOfFrame();

        // Falls back to a Button on the same GameObject.
        if (!button)
            button = (Button)gameObject.GetComponent(typeof(Button));
        
        
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "01_Title" )
        {
            LocalizeButtonSprites(button, normalKey, hoverKey, pressedKey, disabledKey);
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "02_GamePlay")
        {
            if (button.name == "Exit Button")
            {
                button.image.sprite = Localization.GetLocalizedSprite("exit_icon");
            }
            else
            {
                LocalizeButtonSprites(button, "bomb_002", "bomb_003", "bomb_002", "bomb_001");
                GlobalButtons.normalButtonSpritex = Localization.GetLocalizedSprite("bomb_002");
                GlobalButtons.disabledButtonSpritex = Localization.GetLocalizedSprite("bomb_001");
                GlobalButtons.bombButton = button;
            }
        }else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "03_GameOver")
        {
            button.image.sprite = Localization.GetLocalizedSprite("game_over_icon");
        }
        
    }
    
    void OnGUI()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "01_Title")
        {
            for (int i = 0; i < Localization.GetLanguages().Count; i++)
                if (GUI.Button(new Rect(1000 + i * 75, 55, 70, 50), Localization.GetLanguages()[i]))
                {
                    Localization.SetCurrentLanguage(i);
                    Localization.SetDefaultLanguage(i);
                    LocalizeButtonSprites(button, normalKey, hoverKey, pressedKey, disabledKey);
                }
        }
    }



    public virtual void LocalizeButtonSprites(Button button, string normalKey,string hoverKey,string pressedKey,string disabledKey)
    {
        button.image.sprite = Localization.GetLocalizedSprite(normalKey);
        // spriteState is a struct returned by value, so each change is made on a copy and assigned
        // back. A missing key leaves that sprite null.
        var spriteState = button.spriteState;
        spriteState.highlightedSprite = Localization.GetLocalizedSprite(hoverKey);
        button.spriteState = spriteState;
        spriteState = button.spriteState;
        spriteState.pressedSprite = Localization.GetLocalizedSprite(pressedKey);
        button.spriteState = spriteState;
        spriteState = button.spriteState;
        spriteState.disabledSprite = Localization.GetLocalizedSprite(disabledKey);
        button.spriteState = spriteState;
    }
}
