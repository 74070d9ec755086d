using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class Demo : MonoBehaviour
{
    public Renderer obj;

    GameObject go;

    public virtual IEnumerator Start()
    {
        // Waits one frame before swapping the material, so the localization lookups in Start run
        // after the first frame has finished rendering.
        yield return new WaitForEndOfFrame();

        obj.material = Localization.GetLocalizedMaterial("mat");

        // Assigning obj.material gives this renderer its own material instance, so the flag
        // texture set here affects only obj.
        obj.material.mainTexture = Localization.GetLocalizedTexture("flag");
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(10f, 10f, 650f, 50f), "<size=19> <color=yellow>" + (Localization.LocalizeObject("Default message", "msg_Welcome") as string) + "</color> </size>");

        //if we do not have a display instance of the prefab - instantiate it
        if (!go && Localization.GetLocalizedGameObject("go"))
            go = (GameObject)Instantiate(Localization.GetLocalizedGameObject("go"), Vector3.zero, Quaternion.identity);

        // Destroying go here leaves it null, so the next OnGUI pass creates the prefab again for
        // the new language.
        for (int i = 0; i < Localization.GetLanguages().Count; ++i)
        {
            // place buttons next to each other with language names written inside
            if (GUI.Button(new Rect(10f + i * 65f, 55f, 60f, 50f), Localization.GetLanguages()[i]))
            {
                // set current language
                Localization.SetCurrentLanguage(i);

                // update prefab
                Destroy(go);

                //update material
                obj.material = Localization.GetLocalizedMaterial("mat");

                //update texture
                obj.material.mainTexture = Localization.GetLocalizedTexture("flag");

                //update flag sound
                AudioSource.PlayClipAtPoint(Localization.GetLocalizedAudio("snd"), Vector3.zero);
            }
        }

        // Unity calls OnGUI several times per frame, so the model turns on the repaint pass alone.
        if (Event.current.type == EventType.Repaint)
            obj.transform.Rotate(Vector3.up * 10f * Time.deltaTime);

        // draw flag
        GUI.DrawTexture(new Rect(10f, 120f, 51f, 36f), Localization.GetLocalizedTexture("flag"), ScaleMode.StretchToFill, true, 10f);
    }

    public virtual void Main()
    {
    }
}
