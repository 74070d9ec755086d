using UnityEngine;
using UnityEngine.UI;

public class UIShowScore : MonoBehaviour
{
    public int score;

    // Use this for initialization; CGameFlag sends Start again after each language change.
    void Start()
    {
        GetComponent<Text>().text = Localization.GetLocalizedText("score") + score;
    }
}
