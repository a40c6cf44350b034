using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// Small helpers the scene builders use: named objects, UI pieces, art placeholders, data lines.
public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
    {
        return Obj(name, parent, tag).AddComponent<T>();
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, string sprite = null)
    {
        var i = Add<Image>(name, parent);
        i.sprite = sprite == null ? null : Spr(sprite);
        return i;
    }

    // The button's OnClick list in the scene: these calls, in order (a button is added where there is none).
    public static Button OnClick(GameObject go, params System.Action[] calls)
    {
        Button button = go.GetComponent<Button>();
        if (button == null) button = go.AddComponent<Button>();
        foreach (System.Action call in calls) button.onClick.AddPersistentListener(call);
        return button;
    }

    // A call with the argument the scene fixes.
    public static Button OnClick<T>(GameObject go, System.Action<T> call, T argument)
    {
        Button button = OnClick(go);
        button.onClick.AddPersistentListener(call, argument);
        return button;
    }

    public static Sprite Spr(string name)
    {
        return new Sprite { name = name };
    }

    public static Sprite[] Sprs(string prefix, int count)
    {
        var a = new Sprite[count];
        for (int i = 0; i < count; i++) a[i] = Spr(prefix + i);
        return a;
    }

    public static T Art<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    public static Camera Cam(string name, Transform parent = null)
    {
        return Add<Camera>(name, parent);
    }

    // A prefab: kept out of the scene; Instantiate gives live copies.
    public static GameObject Prefab(GameObject go)
    {
        Engine.MakePrefab(go);
        return go;
    }

    // The words of each data line of a file in src/Data (blank lines and # comments skipped).
    public static List<string[]> Data(string file)
    {
        var rows = new List<string[]>();
        foreach (string raw in File.ReadAllLines(Path.Combine(Host.DataDir, file)))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            rows.Add(line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
        return rows;
    }

    public static T Enum<T>(string s)
    {
        return (T)System.Enum.Parse(typeof(T), s);
    }
}
