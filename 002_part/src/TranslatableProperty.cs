/*
 * One reflected member of a component, with its captured initial value and localization key;
 * exactly one of property or field is set.
 */
using System;
using UnityEngine;
using System.Reflection;

[Serializable]
public class TranslatableProperty
{
    public string name;
    public Component obj;
    public PropertyInfo property;
    public FieldInfo field;
    public object initialValue;
    public string localizationKey;
}
