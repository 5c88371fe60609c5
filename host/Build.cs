using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain scene-building helpers for the host: every object is named after the field that holds it,
/// as the scene files of the game would have it.
/// </summary>
public static class Build
{
    /// <summary>
    /// Array sizes by field name, from the game's data (car classes, sign-in days, stars, scenes...).
    /// </summary>
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        {"btnColors", 6}, {"carLevel", 5}, {"ConisOrDia", 2}, {"btnSigns", 7}, {"Geteds", 7}, {"stars", 3},
        {"sceneSprite", 3}, {"mapSprite", 3}, {"specials", 3}, {"specialDes", 3}, {"aiSpawnPoint", 6}, {"fonts", 3},
    };

    public static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// An inactive root holding a component of type T; the caller wires it and activates it last,
    /// so Awake sees a complete object as it would after a scene load.
    /// </summary>
    public static T Root<T>(string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A panel: its UIGameObject is a child of the panel's own object; every field still empty is
    /// filled with a child named after it. Returns the panel.
    /// </summary>
    public static T Panel<T>(bool shown = false, Action<T> preset = null) where T : PanelBase<T>
    {
        T panel = Root<T>();
        panel.UIGameObject = Make("UIGameObject", panel.transform, shown);
        preset?.Invoke(panel);
        Wire(panel, panel.UIGameObject.transform, panel.transform);
        return panel;
    }

    /// <summary>
    /// Fills the empty public fields of c: UI parts under ui, other scripts under own (wired in turn).
    /// </summary>
    public static void Wire(object c, Transform ui, Transform own)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object v = f.GetValue(c);
            if (f.IsDefined(typeof(HideInInspector), true) || (v is UnityEngine.Object o ? o != null : v != null))
            {
                continue;
            }
            if (f.FieldType.IsArray)
            {
                Type e = f.FieldType.GetElementType();
                if (!sizes.TryGetValue(f.Name, out int n))
                {
                    continue;
                }
                Array a = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++)
                {
                    a.SetValue(Element(e, f.Name + i, ui, own), i);
                }
                f.SetValue(c, a);
            }
            else
            {
                object x = Element(f.FieldType, f.Name, ui, own);
                if (x != null)
                {
                    f.SetValue(c, x);
                }
            }
        }
    }

    static object Element(Type t, string name, Transform ui, Transform own)
    {
        if (t == typeof(GameObject))
        {
            return Make(name, ui);
        }
        if (t == typeof(Transform) || t == typeof(RectTransform))
        {
            return Make(name, ui).transform;
        }
        if (t == typeof(Sprite))
        {
            return Resources.Load<Sprite>(name);
        }
        if (typeof(Selectable).IsAssignableFrom(t))
        {
            GameObject go = Make(name, ui);
            Image image = go.AddComponent<Image>();
            Selectable s = (Selectable)go.AddComponent(t);
            s.targetGraphic = image;
            if (s is Dropdown d)
            {
                d.options = new List<Dropdown.OptionData> { new Dropdown.OptionData("0"), new Dropdown.OptionData("1"), new Dropdown.OptionData("2") };
            }
            return s;
        }
        if (typeof(Graphic).IsAssignableFrom(t))
        {
            return Make(name, ui).AddComponent(t);
        }
        if (typeof(MonoBehaviour).IsAssignableFrom(t))
        {
            GameObject go = Make(name, own);
            Component m = go.AddComponent(t);
            Wire(m, go.transform, go.transform);
            return m;
        }
        return null;
    }

    /// <summary>
    /// Puts each item (a GameObject or a Component's object) under parent, keeping its local place.
    /// </summary>
    public static void Move(Component parent, params object[] items)
    {
        foreach (object item in items)
        {
            Transform t = item is GameObject go ? go.transform : ((Component)item).transform;
            t.SetParent(parent.transform, false);
        }
    }

    public static void Hide(params object[] items)
    {
        foreach (object item in items)
        {
            (item is GameObject go ? go : ((Component)item).gameObject).SetActive(false);
        }
    }

    /// <summary>
    /// Activates the roots in order; each one's Awake runs as it becomes active.
    /// </summary>
    public static void Activate(params Component[] roots)
    {
        foreach (Component root in roots)
        {
            root.gameObject.SetActive(true);
        }
    }
}
