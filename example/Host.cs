/*
 * Drives the game from text commands in place of a player. The constructor resets Engine, sets its
 * output sink, registers the scenes and loads build index 0 with one frame, and Run passes each
 * input line to Execute. Execute skips blanks and '#' lines, turns "wait" into frames, and
 * otherwise dispatches to Command inside a try block, so a throwing command prints an "error:"
 * line and the run goes on. Each dispatched command is followed by one Engine.Step. Targets are
 * found by name through Active, pointer events go through Handler, and drag leaves its event data
 * in drags until release takes it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The example host: plays Unity's part. It loads build index 0, then runs one command a line
// (see README.md) and ends every command with a frame.
public class Host
{
    /// <summary>
    /// Event data of objects held by drag, keyed by the name exactly as typed in the command;
    /// release must use the same string, and a second drag on that name replaces the stored data.
    /// </summary>
    readonly Dictionary<string, PointerEventData> drags = new Dictionary<string, PointerEventData>();

    // contactUs: the Android activity's answer to ContactUsControl.
    public Host(Action<string> output, bool contactUs = false)
    {
        Engine.Reset();
        Engine.Output = output;
        Engine.ContactUsControl = contactUs;
        // Scenes are registered before the first load, and the single Step gives the loaded scene
        // one frame before any command runs.
        Scenes.RegisterAll();
        Engine.LoadScene(0);
        Engine.Step();
    }

    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) Execute(line);
    }

    public void Execute(string line)
    {
        line = line.Trim();
        // Blank lines and '#' lines return before any frame is stepped.
        if (line == "" || line.StartsWith("#")) return;
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string cmd = w[0];
        // wait is handled before the try block. Its duration is in seconds at 60 frames each, so
        // "wait 0.5" gives 30 Steps and "wait 0.01" rounds 0.6 up to 1. A missing or unparsable
        // number is not turned into an error line, and no extra Step follows.
        if (cmd == "wait")
        {
            int frames = (int)Math.Round(F(w[1]) * 60);
            for (int i = 0; i < frames; i++) Engine.Step();
            return;
        }
        try
        {
            // load, pref and show skip Engine.StartNew; every other command, unknown ones
            // included, calls it before dispatch.
            if (cmd != "load" && cmd != "pref" && cmd != "show") Engine.StartNew();
            Command(cmd, w, line);
        }
        catch (Exception e) { Engine.Output("error: " + cmd + ": " + e.Message); }
        // The frame runs even when the command threw or printed an error.
        Engine.Step();
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" reads with a dot whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // tap, show and pref take the rest of the line as the name (names may hold spaces).
    static string Rest(string line) { return line.Substring(line.IndexOf(' ') + 1).Trim(); }

    /// <summary>
    /// GameObject.Find sees only active objects, so an inactive target prints the error and returns
    /// null, and each caller then returns without acting.
    /// </summary>
    static GameObject Active(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Engine.Output("error: no active object " + name);
        return go;
    }

    void Command(string cmd, string[] w, string line)
    {
        GameObject go;
        switch (cmd)
        {
            case "tap":
                if ((go = Active(Rest(line))) == null) return;
                Button button = go.GetComponent<Button>();
                if (button != null)
                {
                    // A disabled or non-interactable Button takes the tap without output and does
                    // not fall through to pointer handlers or the mouse.
                    if (button.enabled && button.interactable) button.onClick.Invoke();
                    return;
                }
                IPointerDownHandler down = Handler<IPointerDownHandler>(go);
                IPointerUpHandler up = Handler<IPointerUpHandler>(go);
                if (down != null || up != null)
                {
                    // Down and up share one event data at the object's screen point and fire back
                    // to back, down first, each only if some object on the parent chain handles
                    // it.
                    PointerEventData data = Pointer(go);
                    if (down != null) down.OnPointerDown(data);
                    if (up != null) up.OnPointerUp(data);
                    return;
                }
                // Objects with neither a Button nor pointer handlers get a left mouse press at
                // their screen point instead.
                Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
                Input.PressMouse(0);
                return;
            case "drag":
                if ((go = Active(w[1])) == null) return;
                // Presses at the object's screen point, then moves once by the given delta: an
                // object at screen (100, 200) with "drag Joystick 30 -10" ends at (130, 190) with
                // delta (30, -10). No pointer-up is sent here; the data waits in drags for
                // release.
                PointerEventData d = Pointer(go);
                if (Handler<IPointerDownHandler>(go) is IPointerDownHandler press) press.OnPointerDown(d);
                d.delta = new Vector2(F(w[2]), F(w[3]));
                d.position += d.delta;
                if (Handler<IDragHandler>(go) is IDragHandler drag) drag.OnDrag(d);
                drags[w[1]] = d;
                return;
            case "release":
                PointerEventData held;
                // Only names left by drag can be released. The entry is removed before the object
                // is looked up, so the hold is cleared even if the object is no longer active, and
                // the up handler gets the data with its last position.
                if (!drags.TryGetValue(w[1], out held)) { Engine.Output("error: " + w[1] + " is not held"); return; }
                drags.Remove(w[1]);
                if ((go = Active(w[1])) != null && Handler<IPointerUpHandler>(go) is IPointerUpHandler release) release.OnPointerUp(held);
                return;
            case "rightclick":
                Input.PressMouse(1);
                return;
            case "key":
                // Enum.Parse is case-sensitive here; an unknown key name throws and becomes an
                // error line.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                return;
            case "type":
                if ((go = Active(w[1])) == null) return;
                // The text starts one character after the first occurrence of the name following
                // the command word, so inner spaces survive: "type InputField hello  world" sets
                // "hello  world", and a bare "type InputField" sets an empty string. An object
                // without an InputField throws into the error line.
                int at = line.IndexOf(w[1], line.IndexOf(' ')) + w[1].Length;
                go.GetComponent<InputField>().text = at < line.Length ? line.Substring(at + 1) : "";
                return;
            case "send":
                if ((go = Active(w[1])) == null) return;
                // With arguments, the words after the method name are rejoined by single spaces
                // and sent as one string; without them, a callback-taking method is tried first
                // and plain SendMessage is the fallback.
                if (w.Length > 3) go.SendMessage(w[2], string.Join(" ", w, 3, w.Length - 3));
                else if (!CallWithCallback(go, w[2])) go.SendMessage(w[2]);
                return;
            case "hit":
                // Both names are looked up first, so each missing one prints its own error;
                // contact happens only when both are active.
                GameObject a = Active(w[1]), b = Active(w[2]);
                if (a != null && b != null) Engine.Contact(a, b);
                return;
            case "push":
                if ((go = Active(w[1])) == null) return;
                // Velocity is set, not added; an object without a Rigidbody2D throws into the
                // error line.
                go.GetComponent<Rigidbody2D>().velocity = new Vector2(F(w[2]), F(w[3]));
                return;
            case "load":
                int index;
                // A numeric argument is taken as a build index, anything else as a scene name.
                if (int.TryParse(w[1], out index)) Engine.LoadScene(index);
                else Engine.LoadScene(w[1]);
                return;
            case "pref":
                // Printed as "name=value", with the key taken from the rest of the line.
                Engine.Output(Rest(line) + "=" + PlayerPrefs.Show(Rest(line)));
                return;
            case "show":
                Engine.Output(Show(Rest(line)));
                return;
            default:
                Engine.Output("error: unknown command " + cmd);
                return;
        }
    }

    // A public method that only takes a callback (AndroidInterface.PlayAd) gets one that prints
    // a line when it runs, as the host's caller.
    static bool CallWithCallback(GameObject go, string method)
    {
        // Components are checked in order. The first one with a public parameterless method of
        // that name stops the search with false, so plain SendMessage is used; the first one with
        // only an Action overload is invoked with a callback that logs "log: METHOD callback".
        foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
        {
            Type type = m.GetType();
            if (type.GetMethod(method, Type.EmptyTypes) != null) return false;
            System.Reflection.MethodInfo call = type.GetMethod(method, new[] { typeof(Action) });
            if (call == null) continue;
            call.Invoke(m, new object[] { (Action)(() => Engine.Output("log: " + method + " callback")) });
            return true;
        }
        return false;
    }

    // Pointer events go to the pressed object or the nearest parent that handles them.
    static T Handler<T>(GameObject go) where T : class
    {
        // Walks from the object up to the root; the first active and enabled MonoBehaviour
        // implementing T wins, and disabled ones are skipped rather than ending the search.
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour m in t.GetComponents<MonoBehaviour>())
                if (m is T h && m.isActiveAndEnabled) return h;
        return null;
    }

    static PointerEventData Pointer(GameObject go)
    {
        // Position and press position are both the object's world position seen through the main
        // camera.
        Vector3 s = Camera.main.WorldToScreenPoint(go.transform.position);
        return new PointerEventData { position = s, pressPosition = s, pressEventCamera = Camera.main };
    }

    static string Show(string name)
    {
        // Tries the lookup with false first and falls back to true.
        GameObject go = Engine.Find(name, false) ?? Engine.Find(name, true);
        if (go == null) return name + " missing";
        List<string> parts = new List<string> { name, "active=" + (go.activeInHierarchy ? "true" : "false"), "pos=" + go.transform.position };
        TextMesh tm = go.GetComponent<TextMesh>();
        InputField field = go.GetComponent<InputField>();
        // TextMesh text wins over an InputField's; newlines are escaped so each report stays on
        // one line.
        if (tm != null || field != null) parts.Add("text=\"" + (tm != null ? tm.text : field.text).Replace("\n", "\\n") + "\"");
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        // SpriteRenderer color is preferred over the TextMesh color.
        if (sr != null || tm != null) parts.Add("color=" + (sr != null ? sr.color : tm.color));
        Stats stats = go.GetComponent<Stats>();
        // Up to two decimals with a dot: 37.5 prints "37.5", 100 prints "100", 33.333 prints
        // "33.33".
        if (stats != null) parts.Add("hp=" + stats.hp.ToString("0.##", CultureInfo.InvariantCulture) + " maxHp=" + stats.maxHp.ToString("0.##", CultureInfo.InvariantCulture));
        Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
        if (rb != null) parts.Add("velocity=" + rb.velocity);
        parts.Add("tag=" + go.tag);
        List<string> children = new List<string>();
        // Lists only direct children, by name, in transform order.
        foreach (Transform c in go.transform) children.Add(c.name);
        if (children.Count > 0) parts.Add("children=" + string.Join(",", children));
        return string.Join(" ", parts);
    }
}
