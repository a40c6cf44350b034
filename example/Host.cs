using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the Unity player's part: registers the scene builders, loads "Menu", runs frames and passes
// on typed input (tap, type, key, stick, frames, screen, remote). Tests drive the game through it too.
public static class Host
{
    public static TextWriter Out = System.Console.Out;
    public static string DataDir = Path.Combine(System.AppContext.BaseDirectory, "Data");

    // What an InputField's On End Edit calls, as the scene wires it.
    public static Dictionary<InputField, System.Action> EndEdit = new Dictionary<InputField, System.Action>();

    // The game's static events as they start (empty), put back at each Start so that a second start
    // in one process (tests) sees no subscriber left from the first.
    static readonly Dictionary<FieldInfo, object> events = new Dictionary<FieldInfo, object>();

    static Host()
    {
        foreach (System.Type t in new[] { typeof(GameInterfaceDelegates), typeof(DelegatesManager), typeof(SporeAI.Delegates), typeof(RemoteSettings) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(System.Delegate).IsAssignableFrom(f.FieldType)) events[f] = f.GetValue(null);
    }

    // fight: the Game scene's BitesManager.GameMode setting.
    public static void Start(string prefsFile = null, int seed = -1, BitesManager.gameMode fight = BitesManager.gameMode.SimpleFight)
    {
        Engine.Reset();
        foreach (var e in events) e.Key.SetValue(null, e.Value);
        EndEdit.Clear();
        Engine.Log = Out;
        if (prefsFile != null) PlayerPrefs.FilePath = prefsFile;
        if (seed >= 0) Random.InitState(seed);
        RemoteSettings.Load(Path.Combine(DataDir, "RemoteSettings.txt"));
        Engine.RegisterScene("Menu", MenuScene.Build);
        Engine.RegisterScene("Game", () =>
        {
            GameScene.Build();
            Find("BitesManager").GetComponent<BitesManager>().GameMode = fight;
        });
        SceneManager.LoadScene("Menu");
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "tap":
                Tap(w[1]);
                Engine.Step();
                break;
            case "type":
                TypeText(w[1], w.Length > 2 ? line.Substring(line.IndexOf(w[1]) + w[1].Length + 1) : "");
                Engine.Step();
                break;
            case "key":
                Engine.PressKey((KeyCode)System.Enum.Parse(typeof(KeyCode), w[1]));
                Engine.Step();
                break;
            case "stick":
                foreach (var go in Engine.AllObjects)
                {
                    var stick = go.GetComponent<CnControls.SimpleJoystick>();
                    if (stick != null) stick.Direction = new Vector2(Num(w[1]), Num(w[2]));
                }
                break;
            case "frames":
                Engine.Frames(int.Parse(w[1]));
                break;
            case "screen":
                Screen();
                break;
            case "remote":
                RemoteSettings.Set(w[1], w[2]);
                break;
            default:
                Out.WriteLine("? " + line);
                break;
        }
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // "Name": an active object of that name first, else an inactive one;
    // "Name#i": the i-th (from 0) live object of that name in creation order (e.g. rows cloned from one prefab).
    public static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#'), index = -1;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
        GameObject found = null;
        foreach (var go in Engine.AllObjects)
        {
            if (go.name != name) continue;
            if (index == 0 || index < 0 && go.activeInHierarchy) return go;
            if (index < 0 && found == null) found = go;
            index--;
        }
        return found;
    }

    // A press of a button that shows (active in the hierarchy): the calls of its OnClick list.
    static void Tap(string name)
    {
        GameObject go = Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null) { Out.WriteLine("no button " + name); return; }
        if (!go.activeInHierarchy) { Out.WriteLine("button " + name + " is not showing"); return; }
        try { button.onClick.Invoke(); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
    }

    static void TypeText(string objName, string text)
    {
        GameObject go = Find(objName);
        InputField field = go == null ? null : go.GetComponent<InputField>();
        if (field == null) { Out.WriteLine("no input field " + objName); return; }
        if (!go.activeInHierarchy) { Out.WriteLine("input field " + objName + " is not showing"); return; }
        field.text = text;
        System.Action onEndEdit;
        if (EndEdit.TryGetValue(field, out onEndEdit)) onEndEdit();
    }

    // What the screen shows: active texts (their colour if not white) and images (their fill if not full),
    // and where monsters, prey, traps and food stand,
    // in hierarchy order (children by sibling index, as a layout group lays them out).
    public static void Screen()
    {
        Out.WriteLine("--- screen");
        foreach (var go in Engine.AllObjects)
            if (go.transform.parent == null) Show(go.transform);
        Out.WriteLine("---");
    }

    static void Show(Transform t)
    {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy) return;
        if (go.GetComponent<Button>() != null) Out.WriteLine("button " + go.name);
        var txt = go.GetComponent<Text>();
        if (txt != null) Out.WriteLine("text " + go.name + ": " + txt.text + (txt.color.Equals(Color.white) ? ""
            : string.Format(CultureInfo.InvariantCulture, " (colour {0:0.##} {1:0.##} {2:0.##})", txt.color.r, txt.color.g, txt.color.b)));
        var tmp = go.GetComponent<TMPro.TMP_Text>();
        if (tmp != null) Out.WriteLine("text " + go.name + ": " + tmp.text);
        var input = go.GetComponent<InputField>();
        if (input != null) Out.WriteLine("input " + go.name + ": " + input.text);
        var img = go.GetComponent<Image>();
        if (img != null) Out.WriteLine("image " + go.name + ": " + (img.sprite == null ? "-" : img.sprite.name) + (img.color.a < 1 ? " (faded)" : "")
            + (img.fillAmount < 1 ? " fill " + img.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : ""));
        string kind = go.GetComponent<Monster>() != null ? "monster" : go.GetComponent<WalkingFood.WalkingFood>() != null ? "prey"
            : go.GetComponent<ITrap>() != null || go.GetComponent<TrapWater>() != null ? "trap" : go.GetComponent<Food>() != null ? "food" : null;
        if (kind != null)
        {
            Vector3 p = go.transform.position;
            Out.WriteLine(kind + " " + go.name + " at " + p.x.ToString("0.0", CultureInfo.InvariantCulture) + " "
                + p.z.ToString("0.0", CultureInfo.InvariantCulture)
                + (kind == "monster" ? " health " + go.GetComponent<Monster>().GetHealth().ToString("0.#", CultureInfo.InvariantCulture) : ""));
        }
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i));
    }
}
