/*
 * Swaps values on sibling components for localized ones. When enabled, it scans every component on
 * its GameObject by reflection. Each public property or field whose current value is a string,
 * audio clip, texture, material, sprite or font (fields also a GameObject) is recorded as a
 * TranslatableProperty with its initial value. Keys set on these entries in the inspector survive
 * rescans by position. FixedUpdate compares Localization.currentLanguage with the last applied
 * language and, on a change, writes each keyed entry's localized value back through reflection;
 * ResetLocalization writes the captured initial values instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Reflection;

[Serializable]
[AddComponentMenu("Scripts/EasyLocalization/Auto-localizer"), ExecuteInEditMode]
public class Localization_AutoLocalizator : MonoBehaviour
{
    /// <summary>
    /// Rebuilt on each enable because the reflection handles and initial values are not kept by
    /// Unity serialization.
    /// </summary>
    public TranslatableProperty[] translatableProperties;

    /// <summary>
    /// Property names whose getters are not read during the scan.
    /// </summary>
    private string[] ignoreFields = {
                                    	"renderer",
                                    	"animation",
                                    	"light",
                                    	"constantForce",
                                    	"networkView",
                                    	"guiElement",
                                    	"collider",
                                        "collider2D",
                                    	"hingeJoint",
                                    	"particleEmitter",
                                        "particleSystem",
                                    	"camera",
                                    	"name",
                                    	"rigidbody",
                                    	"rigidbody2D",
                                    	"tag",
                                    	"defaultMaterial",
                                        "materialForRendering",
                                        "overrideSprite",
                                        "sortingLayerName",
                                    	"sharedMaterial",
                                        "material",
                                        "materials"
                                    };

    public int translationLanguage = -1;

    public virtual void OnEnable()
    {
        GetFields();
        // -1 forces the next FixedUpdate to apply localization, unless
        // Localization.currentLanguage is itself still -1 because no language has been set.
        translationLanguage = -1;
    }

    public virtual void FixedUpdate()
    {
        if (Localization.currentLanguage != translationLanguage)
        {
            ApplyLocalization();
            translationLanguage = Localization.currentLanguage;
        }
    }

    public virtual void GetFields()
    {
        TranslatableProperty tr = null;
        TranslatableProperty[] newArray = new TranslatableProperty[] { };
        // Includes Transform and this component itself; the type checks below exclude some types
        // only from the property reads.
        Component[] components = gameObject.GetComponents(typeof(Component));

        foreach (Component component in components)
        {
            object value = null;
            PropertyInfo[] propertyInfos = component.GetType().GetProperties();

            foreach (PropertyInfo pi in propertyInfos)
            {
                value = null;

                // Property reads are skipped for these component types and the ignored names; getters
                // that throw are ignored.
                if (component && IndexOfInArray(ignoreFields, pi.Name) < 0 && component.GetType() != typeof(MeshFilter) &&
                               component.GetType() != typeof(CanvasRenderer) &&
                               component.GetType() != typeof(RectTransform) &&
                               component.GetType() != typeof(Localization_AutoLocalizator))
                {
                    try
                    {
                        value = pi.GetValue(component, null);
                    }
                    catch (Exception)
                    {
                    }
                }

                // GameObject values are taken from fields only, never from properties; Texture
                // matches its subclasses too.
                if (value != null)
                    if (value.GetType() == typeof(string) || value.GetType() == typeof(AudioClip) ||
                        value is Texture || value.GetType() == typeof(Material) ||
                        value.GetType() == typeof(Sprite) || value.GetType() == typeof(Font))
                    {
                        tr = new TranslatableProperty();
                        tr.name = pi.Name;
                        tr.obj = component;
                        tr.property = pi;
                        tr.initialValue = value;

                        // Keys are carried over by index, not name. If the previous scan had key
                        // "title" at index 2, whatever member lands at index 2 now gets it, so a
                        // change in a component's members shifts keys onto other entries.
                        if (translatableProperties != null && translatableProperties.Length > newArray.Length)
                            tr.localizationKey = translatableProperties[newArray.Length].localizationKey;

                        newArray = AddToArray(newArray, tr);
                    }
            }

            FieldInfo[] fieldInfos = component.GetType().GetFields();

            foreach(FieldInfo fieldInfo in fieldInfos)
            {
                // Fields are read for every component, including those whose properties are
                // skipped above.
                value = fieldInfo.GetValue(component);
                if (value != null)
                    if (value.GetType() == typeof(string) || value.GetType() == typeof(AudioClip) ||
                        value is Texture || value.GetType() == typeof(Material) ||
                        value.GetType() == typeof(Sprite) || value.GetType() == typeof(GameObject) ||
                        value.GetType() == typeof(Font))
                    {
                        tr = new TranslatableProperty();
                        tr.name = fieldInfo.Name;
                        tr.obj = component;
                        tr.field = fieldInfo;
                        tr.initialValue = value;

                        if (translatableProperties != null && translatableProperties.Length > newArray.Length)
                            tr.localizationKey = translatableProperties[newArray.Length].localizationKey;

                        newArray = AddToArray(newArray, tr);
                    }
            }
        }

        translatableProperties = newArray;
    }

    public virtual void ApplyLocalization()
    {
        for (int i = 0; i < translatableProperties.Length; i++)
            if (!string.IsNullOrEmpty(translatableProperties[i].localizationKey))
            {
                object obj = Localization.GetLocalizedValue(translatableProperties[i].localizationKey);
                // Writes only when the localized value's runtime type exactly equals the initial
                // value's type. A missing or null value, or a Text entry for a Sprite member,
                // leaves the member unchanged.
                if (obj != null && obj.GetType() == translatableProperties[i].initialValue.GetType())
                    if (translatableProperties[i].property != null)
                        translatableProperties[i].property.SetValue(translatableProperties[i].obj, obj, null);
                    else if (translatableProperties[i].field != null)
                        translatableProperties[i].field.SetValue(translatableProperties[i].obj, obj);
            }
    }

    public virtual void ResetLocalization()
    {
        // Initial values are captured on each enable. So if "Start" is localized to "Début" and
        // the component is then re-enabled, resetting restores "Début".
        for (int i = 0; i < translatableProperties.Length; i++)
            if (translatableProperties[i].property != null)
                translatableProperties[i].property.SetValue(translatableProperties[i].obj, translatableProperties[i].initialValue, null);
            else if (translatableProperties[i].field != null)
                translatableProperties[i].field.SetValue(translatableProperties[i].obj, translatableProperties[i].initialValue);
    }
	
    public virtual TranslatableProperty[] AddToArray(TranslatableProperty[] array, TranslatableProperty item)
    {

		TranslatableProperty[] tempArray;

		// A null array counts as empty. Each call copies the whole array, so the scan's appends
		// cost time proportional to the square of the entry count.
		if(array != null) 
		{
			tempArray = new TranslatableProperty[array.Length+1];

			for( int i = 0; i < array.Length; i++)
				tempArray[i] = array[i];

			tempArray[tempArray.Length-1] = item;
            
		} else {
			tempArray = new TranslatableProperty[] { item };
		}
		
		return tempArray;
    }

    public virtual int IndexOfInArray(string[] array, string item)
    {
        // Plain string equality; returns -1 when absent.
        for (int i = 0; i < array.Length; i++)
            if (array[i] == item)
            {
                return i;
            }
        return -1;
    }
}
