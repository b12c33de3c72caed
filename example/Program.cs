// The start of the game, doing what the Unity player does: a data folder, scene 0, frames about 30 a second of wall
// time, the game's log on the console, and the user's input from the console, one command a line (see Help).
// Nothing of the game is made here. Run from the repository root: dotnet run --project example
// Settings: BUBBLE_DATA (persistentDataPath, default .run/persistent), BUBBLE_PORT (the local server's port, default 8889),
// BUBBLE_USER (the phone's signed-in user, default qa1).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const string Help = "commands: press <path> | hold <path> <seconds> | type <path> <text> | touch x y | drag x1 y1 x2 y2 | back | wait <seconds> | panels | look <path> | quit"
        + "\n(a path is \"a/b/c\", quoted when it holds spaces; a panel is found by its prefab name, e.g. LoginPanel/loginBtn)"
        + "\nthe inspector: set <path> <field> <value> | call <path> <method> [arguments] (values as in a layout: 5, true, Red, \"text\", a;b;c)";
    static readonly BlockingCollection<string> lines = new BlockingCollection<string>();

    static void Main()
    {
        Assembly.Load("Game"); // the scene and prefab layouts name the game's components
        Application.persistentDataPath = Environment.GetEnvironmentVariable("BUBBLE_DATA") ?? Path.GetFullPath(Path.Combine(".run", "persistent"));
        // The game server is a setting of the login panel (PlayerPrefs); it always points at the local stand-in server.
        PlayerPrefs.SetString("bubble_ip", "127.0.0.1");
        PlayerPrefs.SetString("bubble_post", Environment.GetEnvironmentVariable("BUBBLE_PORT") ?? "8889");
        PlayerPrefs.Save();
        // The web hosts that the code names go to the same local server, as a hosts file would send them.
        UnityEngine.Networking.WebHosts.Send(Path.Combine("stubs", "GameServer", "hosts.txt"), "127.0.0.1:" + PlayerPrefs.GetString("bubble_post"));
        Phone.UserId = Environment.GetEnvironmentVariable("BUBBLE_USER") ?? Phone.UserId;
        Application.logMessageReceived += (text, trace, type) =>
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text + (type == LogType.Exception ? "\n" + trace : ""));
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        Console.WriteLine(Help);

        SceneManager.Load("0");
        var clock = Stopwatch.StartNew();
        double next = 0;
        while (!Application.quitRequested)
        {
            try
            {
                if (lines.TryTake(out string line, (int)Math.Max(0, next - clock.Elapsed.TotalMilliseconds)))
                {
                    if (!Run(line.Trim())) break;
                    Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] open: " + Panels());
                }
                else if (lines.IsCompleted) break;
                else { PlayerLoop.RunFrame(); next = clock.Elapsed.TotalMilliseconds + 1000.0 * PlayerLoop.FrameTime; }
            }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
        if (Application.quitRequested) Console.WriteLine("the game quit");
        PlayerPrefs.Save();
    }

    static bool Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string rest = line.Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "quit": return false;
            case "panels": break;
            case "look":
                GameObject seen = Find(rest.Trim('"'));
                // As the editor's hierarchy shows them: hidden objects too, marked.
                foreach (Component c in seen.GetComponentsInChildren<Component>(true))
                {
                    string shown = c is Text t ? t.text : c is TMPro.TMP_Text tmp ? tmp.text : c is tk2dTextMesh mesh ? mesh.text : null;
                    if (!string.IsNullOrEmpty(shown)) Console.WriteLine("  " + c.transform.parent.name + "/" + c.name + ": " + shown + (c.gameObject.activeInHierarchy ? "" : " (hidden)"));
                }
                break;
            case "wait": Wait(Num(w[1])); break;
            case "hold":
                GameObject held = Find(w[1].Trim('"'));
                EventSystem.Down(held);
                Wait(Num(w[2]));
                EventSystem.Up(held);
                PlayerLoop.RunFrame();
                break;
            case "back": Input.PressKey(KeyCode.Escape); PlayerLoop.RunFrame(); break;
            case "press": Press(Find(rest.Trim('"'))); PlayerLoop.RunFrame(); break;
            case "type":
                bool quoted = rest.StartsWith("\"");
                string path = quoted ? rest.Substring(1, rest.IndexOf('"', 1) - 1) : rest.Split(' ')[0];
                string text = rest.Substring(Math.Min(rest.Length, path.Length + (quoted ? 2 : 0))).Trim();
                InputField field = Find(path).GetComponent<InputField>() ?? throw new Exception(path + " is no InputField");
                field.Type(text);
                PlayerLoop.RunFrame();
                break;
            case "touch": Pointer(new Vector3(Num(w[1]), Num(w[2])), new Vector3(Num(w[1]), Num(w[2])), 0); break;
            case "drag": Pointer(new Vector3(Num(w[1]), Num(w[2])), new Vector3(Num(w[3]), Num(w[4])), 10); break;
            case "set":
            case "call": Inspect(w[0] == "set", Find(w[1].Trim('"')), w[2], w.Skip(3).ToArray()); PlayerLoop.RunFrame(); break;
            default: Console.WriteLine(Help); break;
        }
        return true;
    }

    // Frames at the pace of wall time, so that the server's answers arrive as they would.
    static void Wait(float seconds)
    {
        for (int i = (int)Math.Ceiling(seconds / PlayerLoop.FrameTime); i > 0; i--)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep((int)(1000 * PlayerLoop.FrameTime));
        }
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A tap as the UI takes it: buttons and toggles only while an EventSystem is on (the game turns it off while it waits).
    static void Press(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        tk2dUIItem item = go.GetComponent<tk2dUIItem>();
        if ((button != null || toggle != null) && EventSystem.current == null) Console.WriteLine("the UI takes no input now");
        else if (button != null) button.Press();
        else if (toggle != null) toggle.Press();
        else if (item != null) item.SimulateClick();
        else Console.WriteLine("nothing to press on " + go.name);
    }

    // What Unity's inspector does: a public field (or property) of a component of the object set to a value, or a public
    // method of it called with values, each written as in a layout.
    static void Inspect(bool set, GameObject go, string name, string[] values)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            Type type = c.GetType();
            FieldInfo f = type.GetField(name);
            PropertyInfo p = type.GetProperty(name);
            if (set && (f != null || p != null))
            {
                object value = Layout.Value(string.Join(" ", values), f != null ? f.FieldType : p.PropertyType);
                if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
                Console.WriteLine("  " + type.Name + "." + name + " = " + (value is Array a ? string.Join(";", a.Cast<object>()) : value));
                return;
            }
            MethodInfo m = set ? null : type.GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == values.Length);
            if (m != null)
            {
                object[] args = m.GetParameters().Select((x, i) => Layout.Value(values[i], x.ParameterType)).ToArray();
                try { object result = m.Invoke(c, args); if (m.ReturnType != typeof(void)) Console.WriteLine("  " + result); }
                catch (TargetInvocationException e) { Console.WriteLine("! " + e.InnerException.Message); }
                return;
            }
        }
        Console.WriteLine("no public " + (set ? "field " : "method ") + name + (set ? "" : " of " + values.Length + " arguments") + " on " + go.name);
    }

    // Mouse down at from, moved to `to` over the given frames, released.
    static void Pointer(Vector3 from, Vector3 to, int steps)
    {
        Input.SetMouse(from, true);
        PlayerLoop.RunFrame();
        for (int i = 1; i <= steps; i++) { Input.SetMouse(Vector3.Lerp(from, to, i / (float)steps), true); PlayerLoop.RunFrame(); }
        Input.SetMouse(to, false);
        PlayerLoop.RunFrame();
    }

    // An active object by GameObject.Find, else any object (inactive too) whose path ends so; "X" also names a clone "X(Clone)".
    static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        IEnumerable<Transform> roots = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.root)
            .Concat(SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.transform)).Distinct();
        GameObject found = GameObject.Find(path) ?? roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Where(t => Ends(t, parts))
            .OrderBy(t => t.gameObject.activeInHierarchy ? 0 : 1).Select(t => t.gameObject).FirstOrDefault()
            ?? throw new Exception("no object " + path);
        if (!found.activeInHierarchy) Console.WriteLine(path + " is hidden (inactive): it takes no input");
        return found;
    }

    static bool Ends(Transform t, string[] parts)
    {
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || (t.name != parts[i] && t.name != parts[i] + "(Clone)")) return false;
        return true;
    }

    // The panels open under GameManager/UIParent and the scene popups under 4.Popup.
    static string Panels()
    {
        var open = new List<string>();
        foreach (string root in new[] { "GameManager/UIParent", "4.Popup" })
        {
            GameObject g = GameObject.Find(root);
            if (g != null)
                foreach (Transform t in g.transform) open.Add(t.name.Replace("(Clone)", "") + (t.gameObject.activeSelf ? "" : " (hidden)"));
        }
        return open.Count == 0 ? "none" : string.Join(", ", open);
    }
}
