// The host: plays the engine's part. It builds the scenes and prefabs, runs frames at a fixed step
// (game time, not wall time) and carries out typed commands, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class GameHost
{
    /// <summary>Starts the game afresh from the splash scene.</summary>
    public static void Boot()
    {
        // Engine.Reset comes first, and RegisterScenes and RegisterPrefabs run before LoadNow.
        // That way the builder registered under SplashScene, and every Resources path the scene
        // scripts load, already exist when the first scene is built.
        Engine.Reset();
        Application.productName = "Offroad Drive";
        Application.companyName = "Drive Studio";
        Application.identifier = "com.drivestudio.offroad";
        // The six names index from 0, so SetQualityLevel(2) selects "Medium".
        QualitySettings.names = new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        QualitySettings.SetQualityLevel(2);
        RegisterScenes();
        RegisterPrefabs();
        Engine.LoadNow(SplashScene);
    }

    /// <summary>
    /// quitRequested is checked before each read, so after a "quit" line the remaining input is
    /// left unread.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        while (!Engine.quitRequested && (line = input.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>Carries out one command line; see the README for the commands.</summary>
    public static void Execute(string line)
    {
        // Everything from the first '#' on is dropped, so "key Space # jump" becomes "key Space".
        // A line that is then blank, or any line after quit, returns without being echoed.
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        line = line.Trim();
        if (line.Length == 0 || Engine.quitRequested) return;
        Engine.Print("> " + line);
        // Empty entries are removed, so repeated spaces do not make empty words. rest keeps the
        // full text after the command word, spaces included, so "click Gas Button" passes the name
        // "Gas Button".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        // Parse, index, conversion and argument errors from any command are all reported as one
        // "bad command" line. ArgumentOutOfRangeException from Substring is an ArgumentException,
        // so it lands here too. Exceptions of any other type are not caught.
        try
        {
            Command(words, rest);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            Engine.Print("bad command: " + line);
        }
    }

    static void Command(string[] words, string rest)
    {
        // call, click, key and focus each end with one Engine.Frame. hold, pinch and wait call
        // Engine.Run or Engine.Frame themselves. show, look and data only print.
        switch (words[0])
        {
            case "call": Call(words[1], words.Skip(2).ToArray()); Engine.Frame(); break;
            case "click": Click(rest); Engine.Frame(); break;
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Engine.Frame(); break;
            // The last word is the seconds and everything before the last space is the name, so
            // "hold Gas Button 1.5" holds "Gas Button" for 1.5. With no space in rest, LastIndexOf
            // gives -1 and Substring throws, which becomes "bad command".
            case "hold": Hold(rest.Substring(0, rest.LastIndexOf(' ')), Number(words.Last())); break;
            case "pinch": Pinch(Number(words[1]), Number(words[2])); break;
            case "focus": Engine.Broadcast("OnApplicationFocus", bool.Parse(words[1])); Engine.Frame(); break;
            case "wait": Engine.Run(Number(words[1])); break;
            case "show": Show(); break;
            case "look": Look(rest); break;
            case "data": Data(); break;
            case "quit": Engine.quitRequested = true; break;
            default: Engine.Print("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The live script of that class: an active one first.</summary>
    public static Component Live(Type type) =>
        Engine.SceneObjects().OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);

    /// <summary>
    /// The target is split at its last dot into a class name and a method name. For "call
    /// MainMenuScript.ChooseTerrain 2", the method is ChooseTerrain with one parameter, and the
    /// live MainMenuScript receives 2 converted to that parameter's type. A target with no dot
    /// makes Substring throw, which becomes "bad command".
    /// </summary>
    static void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        // Only the assembly that holds MainMenuScript is searched, by full type name.
        Type type = typeof(MainMenuScript).Assembly.GetType(target.Substring(0, dot));
        Component script = type == null ? null : Live(type);
        // Methods are matched on name and parameter count only, so among overloads with the same
        // count the first returned by GetMethods is used.
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        if (script == null || method == null)
        {
            Engine.Print("no such handler in this scene: " + target);
            return;
        }
        // A string that cannot convert to the parameter type throws FormatException or
        // InvalidCastException, which Execute reports as "bad command".
        object[] values = method.GetParameters()
            .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // Exceptions thrown inside the handler arrive wrapped in TargetInvocationException. The
        // inner one is passed to Engine.Fail rather than being reported as a bad command.
        try { method.Invoke(script, values); }
        catch (TargetInvocationException e) { Engine.Fail(e.InnerException); }
    }

    // "parent/child" names an object among the children of another, where names repeat. Hidden
    // objects are found only when asked for.
    static GameObject Find(string name, bool hidden = false)
    {
        // Each path segment searches every scene object with that name. From the second segment
        // on, the match must lie anywhere below the previous match, not only directly under it.
        // The first match wins, and a miss at any segment returns null.
        GameObject found = null;
        foreach (string part in name.Split('/'))
        {
            Transform above = found?.transform;
            // Without hidden, inactive objects are filtered out entirely. With hidden, they stay
            // in the search but sort after the active ones.
            found = Engine.SceneObjects().Where(g => g.name == part && (hidden || g.activeInHierarchy)).OrderBy(g => g.activeInHierarchy ? 0 : 1)
                .FirstOrDefault(g => above == null || Below(g.transform, above));
            if (found == null) break;
        }
        return found;
    }

    /// <summary>
    /// Below climbs parents recursively. It is true for an ancestor at any depth and false when t
    /// is above itself.
    /// </summary>
    static bool Below(Transform t, Transform above) => t.parent != null && (t.parent == above || Below(t.parent, above));

    static void Click(string name)
    {
        // Find is called without hidden, so a button inside an inactive panel is never clickable.
        // The Button also has to be enabled and interactable.
        Button button = Find(name)?.GetComponent<Button>();
        if (button == null || !button.enabled || !button.interactable)
        {
            Engine.Print("nothing to click: " + name);
            return;
        }
        // Exceptions thrown by click listeners are passed to Engine.Fail.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Engine.Fail(e); }
    }

    /// <summary>
    /// Camera.main is needed to turn the target's world position into the screen point where finger
    /// 0 is held.
    /// </summary>
    static void Hold(string name, float seconds)
    {
        GameObject target = Find(name);
        if (target == null || Camera.main == null)
        {
            Engine.Print("nothing to hold: " + name);
            return;
        }
        Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
        Engine.touches.Add(new Touch { fingerId = 0, position = screen, phase = TouchPhase.Stationary });
        Engine.Run(seconds);
        // The touch is removed and one more frame runs, so the lift of the finger is seen as its
        // own frame.
        Engine.touches.Clear();
        Engine.Frame();
    }

    /// <summary>
    /// Two fingers move apart or together along the horizontal line through the screen centre.
    /// Their spacing changes linearly by pixels over ceil(seconds / FrameTime) frames.
    /// </summary>
    static void Pinch(float pixels, float seconds)
    {
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
        int frames = Mathf.CeilToInt(seconds / Engine.FrameTime);
        // A spread (pixels >= 0) starts 400 apart. A pinch in starts at 100 - pixels, so it always
        // ends 100 apart: for -300, it goes from 400 to 100.
        float start = pixels < 0 ? 100 - pixels : 400;
        for (int i = 1; i <= frames && !Engine.quitRequested; i++)
        {
            // before and now are the spacings at the previous and current frame. For pixels 200
            // over 4 frames, frame 1 goes from 400 to 450, so each finger sits 225 from the centre
            // and moves 25 outward.
            float before = start + pixels * (i - 1) / frames;
            float now = start + pixels * i / frames;
            Engine.touches.Clear();
            for (int f = 0; f < 2; f++)
            {
                float side = f == 0 ? -0.5f : 0.5f;
                Engine.touches.Add(new Touch { fingerId = f, position = centre + new Vector2(side * now, 0),
                    deltaPosition = new Vector2(side * (now - before), 0), phase = TouchPhase.Moved });
            }
            Engine.Frame();
        }
        // Clearing the touches and running one more frame ends the gesture.
        Engine.touches.Clear();
        Engine.Frame();
    }

    static void Show()
    {
        Engine.Print("scene: " + SceneManager.GetActiveScene().name);
        // Only active objects with a non-empty TextMeshProUGUI text are printed, and newlines are
        // shown as " / ".
        foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList())
        {
            TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
            if (text != null && !string.IsNullOrEmpty(text.text)) Engine.Print("  " + go.name + ": " + text.text.Replace("\n", " / "));
        }
    }

    static void Look(string name)
    {
        // Hidden objects can be looked at, unlike clicked or held ones.
        GameObject go = Find(name, true);
        if (go == null)
        {
            Engine.Print("nothing to look at: " + name);
            return;
        }
        Transform t = go.transform;
        // The Image's sprite is used when there is no SpriteRenderer or its sprite is null.
        Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
        Engine.Print(string.Format(CultureInfo.InvariantCulture, "  {0}: position ({1:0.##}, {2:0.##}), rotation {3:0.#}, scale ({4:0.###}, {5:0.###}), {6}, parent {7}, sprite {8}",
            go.name, t.position.x, t.position.y, t.eulerAngles.z, t.localScale.x, t.localScale.y,
            go.activeInHierarchy ? "active" : "inactive", t.parent?.name ?? "none", sprite?.name ?? "none"));
    }

    /// <summary>
    /// Every public instance field of DataStorage.current is printed. listOfWheels is summarised as
    /// its count plus the IDs of the wheels that are not locked. Any other list prints its count
    /// and then one line per item.
    /// </summary>
    static void Data()
    {
        foreach (FieldInfo f in typeof(DataStorage).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object value = f.GetValue(DataStorage.current);
            if (value is IList list && f.Name == "listOfWheels")
                Engine.Print("  listOfWheels: " + list.Count + " wheels, unlocked " + string.Join(" ", DataStorage.current.listOfWheels.Where(w => !w.isLocked).Select(w => w.wheelID)));
            else if (value is IList items)
            {
                Engine.Print("  " + f.Name + ": " + items.Count);
                foreach (object item in items) Engine.Print("    " + Describe(item));
            }
            else Engine.Print("  " + f.Name + ": " + Describe(value));
        }
    }

    /// <summary>
    /// null, strings, primitives, enums and DateTime print as their string (null as empty). Other
    /// enumerables print their elements' own strings inside brackets, without recursing. Any other
    /// object prints its public fields recursively inside braces.
    /// </summary>
    static string Describe(object value)
    {
        if (value == null || value is string || value.GetType().IsPrimitive || value is DateTime || value.GetType().IsEnum) return value + "";
        if (value is IEnumerable e) return "[" + string.Join(" ", e.Cast<object>()) + "]";
        return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + "=" + Describe(f.GetValue(value)))) + "}";
    }
}
