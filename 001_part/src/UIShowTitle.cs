using UnityEngine;
using UnityEngine.UI;

public class UIShowTitle : MonoBehaviour
{
    // Use this for initialization; CGameFlag sends Start again after each language change.
    void Start()
    {
        GetComponent<Text>().text = Localization.GetLocalizedText("title");
    }
}
