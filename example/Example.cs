// The example program plays the engine's part for the game's scenes and the library's demo. Engine
// scenes are not written: each scene's objects are built here in code, with the fields the inspector
// would set. Each argument is a step, run in order: a scene name loads that scene, "flag" clicks the
// language flag, any other word clicks the GUI button with that label. After each step it runs one
// frame and prints what the scene shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main(string[] args)
    {
        foreach (string step in args)
        {
            Console.WriteLine("== " + step);
            Step(step);
            Frame();
            Show();
        }
    }

    public static void Step(string step)
    {
        if (step == "01_Title" || step == "02_GamePlay" || step == "03_GameOver" || step == "Demo")
            LoadScene(step);
        else if (step == "flag")
            GameObject.Find("Flag").SendMessage("OnMouseUpAsButton");
        else
            GUI.clickedButton = step;
    }

    /// <summary>
    /// Makes the scene's objects, then sends Awake, OnEnable and Start to each, in the order made.
    /// </summary>
    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
        TextAsset localizationFile = (TextAsset)Resources.Load("Localization", typeof(TextAsset));
        if (name == "Demo")
        {
            Localization_CustomHolder holder = new GameObject("Localization").AddComponent<Localization_CustomHolder>();
            holder.localizationXML = localizationFile;
            holder.overrideLocalization = true;
            holder.ReloadDataFromXML();
            Renderer model = new GameObject("Model").AddComponent<Renderer>();
            new GameObject("Demo").AddComponent<Demo>().obj = model;
            GameObject welcome = new GameObject("Welcome Text");
            welcome.AddComponent<Text>().text = "Welcome";
            Localization_AutoLocalizator autoLocalizator = welcome.AddComponent<Localization_AutoLocalizator>();
            autoLocalizator.GetFields();
            autoLocalizator.translatableProperties.First(p => p.name == "text").localizationKey = "msg_Welcome";
        }
        else
        {
            // The flag starts first, so the table is loaded before anything reads it.
            GameObject flag = new GameObject("Flag");
            Button button = AddButton(name == "01_Title" ? "Start Button" : name == "02_GamePlay" ? "Bomb Button" : "Game Over Button");
            if (name == "02_GamePlay")
                AddButton("Exit Button").gameObject.AddComponent<LocalizeButton>();
            GameObject label = new GameObject(name == "01_Title" ? "Show Title" : "Show Score");
            label.AddComponent<Text>();
            if (name == "01_Title")
                label.AddComponent<UIShowTitle>();
            else
                label.AddComponent<UIShowScore>();
            flag.AddComponent<SpriteRenderer>();
            LocalizeButton localizeButton = flag.AddComponent<LocalizeButton>();
            localizeButton.button = button;
            localizeButton.localizationFile = localizationFile;
            CGameFlag gameFlag = flag.AddComponent<CGameFlag>();
            gameFlag.flagUSA = (Sprite)Resources.Load("Flags/USA", typeof(Sprite));
            gameFlag.flagJapan = (Sprite)Resources.Load("Flags/Japan", typeof(Sprite));
        }
        Send("Awake", "OnEnable", "Start");
    }

    static Button AddButton(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// One frame: FixedUpdate, then OnGUI, to each object; a marked GUI click lasts this frame.
    /// </summary>
    public static void Frame()
    {
        Send("FixedUpdate", "OnGUI");
        GUI.clickedButton = null;
    }

    /// <summary>
    /// Sends each message in turn to every object of the active scene, in the order made.
    /// </summary>
    static void Send(params string[] messages)
    {
        foreach (string message in messages)
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
                go.SendMessage(message);
    }

    static void Show()
    {
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
            Console.WriteLine(go.name + ":" + string.Concat(go.GetComponents(typeof(Component)).Select(component => component switch
            {
                SpriteRenderer renderer => " sprite " + Name(renderer.sprite),
                Renderer renderer => " material " + Name(renderer.sharedMaterial) + ", texture " + Name(renderer.sharedMaterial ? renderer.sharedMaterial.mainTexture : null),
                Image image => " sprite " + Name(image.sprite),
                Button button => ", hover " + Name(button.spriteState.highlightedSprite) + ", pressed " + Name(button.spriteState.pressedSprite)
                    + ", disabled " + Name(button.spriteState.disabledSprite),
                Text text => " text \"" + text.text + "\"",
                _ => ""
            })));
    }

    static string Name(UnityEngine.Object asset) => asset ? asset.name : "none";
}
