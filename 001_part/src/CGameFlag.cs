/*
 * Drives a clickable flag that switches the game between language 1 (Japanese) and language 0,
 * keeping GlobalButtons.isJapaneseLanguage, the Localization settings and the flag sprite in step.
 * Start reads the stored default language. Each click flips the language and re-runs Start on this
 * object's LocalizeButton and on the title or score display, so their text is rebuilt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CGameFlag : MonoBehaviour
{
    protected SpriteRenderer spriteRenderer;

    public Sprite flagUSA;
    public Sprite flagJapan;

void Awake()
    {
        // Store a reference to the SpriteRenderer component.
        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    // Use this for initialization
    void Start()
    {
        int lang = Localization.GetDefaultLanguage();

        if (lang == 1)
        {
            GlobalButtons.isJapaneseLanguage = true;
        }
        else
        {
            GlobalButtons.isJapaneseLanguage = false;
        }

        if (GlobalButtons.isJapaneseLanguage)
        {
            // The sprite shows the language a click would switch to, so flagUSA appears while
            // Japanese is active.
            spriteRenderer.sprite = flagUSA;
        }
        else
        {
            spriteRenderer.sprite = flagJapan;
        }
        
        if(SceneManager.GetActiveScene().name == "01_Title")
        {
            GameObject.Find("Show Title").GetComponent<UIShowTitle>().SendMessage("Start");
        }
    }

    void OnMouseUpAsButton()
    {
        if (GlobalButtons.isJapaneseLanguage)
        {
            GlobalButtons.isJapaneseLanguage = false;
            spriteRenderer.sprite = flagJapan;

            // Setting the default as well as the current language means the next Start reads this
            // choice.
            Localization.SetCurrentLanguage(0);
            Localization.SetDefaultLanguage(0);

        }
        else
        {
            GlobalButtons.isJapaneseLanguage = true;
            spriteRenderer.sprite = flagUSA;
            Localization.SetCurrentLanguage(1);
            Localization.SetDefaultLanguage(1);

        }
        GetComponent<LocalizeButton>().SendMessage("Start");
        
        if (SceneManager.GetActiveScene().name == "01_Title")
        {
            GameObject.Find("Show Title").GetComponent<UIShowTitle>().SendMessage("Start");
        }
        else
        {
            GameObject.Find("Show Score").GetComponent<UIShowScore>().SendMessage("Start");
        }

    }
}
