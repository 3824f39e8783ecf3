/*
 * Each helper creates one object or component, sets it up and returns it so the scene builders can
 * store it in their scripts' fields. The UI parts (Text, Image, Button, Toggle, Slider, Input) all
 * start from UI, so each gets a RectTransform, an anchored position and its active flag. Table
 * fills a ScriptableObject by reflection from JSON text that MyTools.loadTxt loads. Clip and Box
 * set up animation clips and box colliders.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// What the scene builders share: plain objects, UI parts wired as the inspector would wire
/// them, and the data tables loaded from src/Data. No art: pictures are blank placeholders.
/// </summary>
public static class Builder
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // Parenting with worldPositionStays false lets the position given next be a local one
        // under the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>A UI object (with a RectTransform), active or not.</summary>
    public static GameObject UI(string name, Transform parent, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
        // The active flag is set last, after the parent and position are in place.
        go.SetActive(active);
        return go;
    }

    public static GameObject Canvas(string name, Transform parent = null)
    {
        var go = UI(name, parent);
        go.AddComponent<Canvas>();
        return go;
    }

    public static Text Text(Transform parent, string name, string text = "", bool active = true)
    {
        var t = UI(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(Transform parent, string name, bool active = true, float fill = 1)
    {
        var i = UI(name, parent, active).AddComponent<Image>();
        // Each image gets a blank sprite named after its object.
        i.sprite = new Sprite(name);
        i.fillAmount = fill;
        return i;
    }

    public static Button Button(Transform parent, string name, UnityAction onClick, bool active = true)
    {
        var go = UI(name, parent, active);
        go.AddComponent<Image>().sprite = new Sprite(name);
        var b = go.AddComponent<Button>();
        // A null callback gives a button with no listener.
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static Toggle Toggle(Transform parent, string name, UnityAction<bool> onChange, bool active = true)
    {
        var t = UI(name, parent, active).AddComponent<Toggle>();
        if (onChange != null) t.onValueChanged.AddListener(onChange);
        return t;
    }

    public static Slider Slider(Transform parent, string name, float max = 1, bool active = true)
    {
        var s = UI(name, parent, active).AddComponent<Slider>();
        s.maxValue = max;
        return s;
    }

    public static InputField Input(Transform parent, string name, out Text text)
    {
        var f = UI(name, parent).AddComponent<InputField>();
        // A child named "Text" becomes the field's text component and is handed back through the
        // out parameter.
        text = Text(f.transform, "Text");
        f.textComponent = text;
        return f;
    }

    public static Sprite[] Sprites(string prefix, int count)
    {
        var s = new Sprite[count];
        // Names run from prefix plus 0 upward: Sprites("coin", 4) gives coin0 to coin3.
        for (int i = 0; i < count; i++) s[i] = new Sprite(prefix + i);
        return s;
    }

    /// <summary>A data table (ScriptableObject with dataArray) filled from Data/name.json.</summary>
    public static T Table<T>(string name) where T : ScriptableObject
    {
        var table = ScriptableObject.CreateInstance<T>();
        // T needs a public field named dataArray of an array type. Without one, rows is null and
        // the next line throws.
        FieldInfo rows = typeof(T).GetField("dataArray");
        string json = MyTools.loadTxt(name);
        var list = (Array)JsonMapper.ToObject(json, rows.FieldType);
        rows.SetValue(table, list);
        return table;
    }

    /// <summary>A clip of the given length on an Animation, with the events given as (time, function).</summary>
    public static AnimationClip Clip(Animation anim, string name, float length, WrapMode mode = WrapMode.Default, params (float time, string function)[] events)
    {
        var clip = new AnimationClip(name, length, mode);
        // Each (time, function) pair becomes one animation event; with no pairs the clip has none.
        foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
        anim.AddClip(clip, name);
        return clip;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3 center = default)
    {
        // The center defaults to the zero vector, so the box sits on the object's origin.
        var b = go.AddComponent<BoxCollider>();
        b.size = size;
        b.center = center;
        b.isTrigger = trigger;
        return b;
    }
}
