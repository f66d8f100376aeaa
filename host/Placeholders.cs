// The host's one reflection helper: gives each unset reference field of a script a named
// placeholder object of its type, the way a scene file would hold them. Arrays get the lengths the
// code indexes; a placeholder GameObject carries an Image and a Button and two children with an
// Image and a text, for the code that reads those.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Placeholders
{
    public static void Fill(MonoBehaviour script, Transform parent, Dictionary<string, int> lengths = null)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType.IsArray)
            {
                if (f.GetValue(script) is Array a && a.Length > 0) continue;
                int n = lengths != null && lengths.TryGetValue(f.Name, out int l) ? l : 0;
                Type element = f.FieldType.GetElementType();
                Array array = Array.CreateInstance(element, n);
                for (int i = 0; i < n; i++) array.SetValue(Make(element, f.Name + (i + 1), parent), i);
                f.SetValue(script, array);
            }
            else if (f.GetValue(script) == null || f.GetValue(script) is UnityEngine.Object o && o == null)
            {
                object value = Make(f.FieldType, f.Name, parent);
                if (value != null) f.SetValue(script, value);
            }
        }
    }

    static object Make(Type type, string name, Transform parent)
    {
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (type == typeof(GameObject)) return UiObject(name, parent);
        if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(name, parent).transform;
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly)
        {
            Component c = Child(name, parent).AddComponent(type);
            if (c is Slider s) s.maxValue = 100;
            return c;
        }
        return null;
    }

    public static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject UiObject(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        for (int i = 0; i < 2; i++)
        {
            GameObject child = Child(name + "." + i, go.transform);
            child.AddComponent<Image>();
            child.AddComponent<TextMeshProUGUI>();
            Child(name + "." + i + ".0", child.transform).AddComponent<Image>();
        }
        return go;
    }
}
