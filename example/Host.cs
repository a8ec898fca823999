// Unity's part at run time: runs the frames and turns the player's commands into clicks, calls,
// key presses and joystick input, and shows what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Host
{
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Index 0 builds the menus and index 1 the arena; Start calls this before Engine.Start(0), so
    /// both builders are in place before any scene loads.
    /// </summary>
    public static void Register()
    {
        Engine.sceneBuilders[0] = MenuScene.Build;
        Engine.sceneBuilders[1] = ArenaScene.Build;
    }

    //Loads scene 0 and runs its first frame, as starting the game does
    public void Start()
    {
        Register();
        Engine.Start(0);
        Engine.Frame();
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// The first word picks the command and the trimmed remainder is its argument; blank lines and
    /// lines starting with # do nothing, and any exception is printed as "error:", using the
    /// InnerException when there is one so that a failure inside a reflected Invoke shows its own
    /// message.
    /// </summary>
    public void Run(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        int space = line.IndexOf(' ');
        string word = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        try
        {
            switch (word)
            {
                case "frames": Frames(int.Parse(rest)); break;
                // "axis 0.5 -1" sets Horizontal to 0.5 and Vertical to -1; no frame runs here, so
                // the values act on the frames later commands advance.
                case "axis":
                    string[] xy = rest.Split(' ');
                    Input.SetAxis("Horizontal", Number(xy[0]));
                    Input.SetAxis("Vertical", Number(xy[1]));
                    break;
                case "key":
                    // The argument must be a KeyCode member name, e.g. "key Space"; one frame then
                    // runs so the press is seen.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                    Engine.Frame();
                    break;
                case "press": Press(rest); break;
                case "show": Show(); break;
                default: Call(word, rest); break;
            }
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    void Press(string text)
    {
        // Takes the first interactable button, newest first among active objects, whose own or any
        // descendant Text equals the text exactly, then runs one frame so the listener's effects
        // show.
        Button button = Live<Button>().FirstOrDefault(b => b.interactable && Shows(b.gameObject, text));
        if (button == null)
        {
            output.WriteLine("no active button shows '" + text + "'");
            return;
        }
        button.Press();
        Engine.Frame();
    }

    //Type.Member args: a public method is called, a public field is set or read
    void Call(string word, string args)
    {
        // A word without a dot cannot be Type.Member; the type is looked up in the assembly that
        // holds GameController.
        int dot = word.IndexOf('.');
        if (dot < 0) throw new ArgumentException("unknown command " + word);
        Type type = typeof(GameController).Assembly.GetType(word.Substring(0, dot));
        string member = word.Substring(dot + 1);
        if (type == null) throw new ArgumentException("unknown type " + word.Substring(0, dot));
        // Component types are found among live objects; any other type must expose a public static
        // field named instance.
        object target = typeof(Component).IsAssignableFrom(type)
            ? Live<Component>().FirstOrDefault(c => type.IsInstanceOfType(c))
            : type.GetField("instance")?.GetValue(null);
        if (target == null) throw new ArgumentException("no live " + type.Name);

        FieldInfo field = type.GetField(member);
        if (field != null)
        {
            if (args != "") field.SetValue(target, Convert(args, field.FieldType));
            output.WriteLine(type.Name + "." + member + " = " + Describe(field.GetValue(target)));
            return;
        }
        // Picks the first public method with that name whose parameter count is zero when no args
        // are given and nonzero otherwise; a one-parameter method gets the whole string, so
        // "Type.Method My Team" passes "My Team", while several parameters split on single spaces.
        MethodInfo method = type.GetMethods().First(m => m.Name == member && (args == "" ? m.GetParameters().Length == 0 : m.GetParameters().Length > 0));
        ParameterInfo[] parameters = method.GetParameters();
        string[] parts = parameters.Length == 1 ? new[] { args } : args.Split(' ');
        object[] values = parameters.Select((p, i) => Convert(parts[i], p.ParameterType)).ToArray();
        object result = method.Invoke(target, values);
        if (method.ReturnType != typeof(void)) output.WriteLine(type.Name + "." + member + " -> " + Describe(result));
        // A frame runs after a method call but not after a field is set or read.
        Engine.Frame();
    }

    /// <summary>
    /// Strings pass through and bool, float, int and enums are parsed; any other type is matched as
    /// a live component showing that text, e.g. an mTeamsButton argument "Slot 3" finds the slot
    /// whose child button reads "Slot 3".
    /// </summary>
    object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(float)) return Number(text);
        if (type == typeof(int)) return int.Parse(text);
        if (type.IsEnum) return Enum.Parse(type, text);
        Component shown = Live<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && Shows(c.gameObject, text));
        if (shown == null) throw new ArgumentException("no live " + type.Name + " shows '" + text + "'");
        return shown;
    }

    static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Team data prints by _Name and lists join their items with ", ", each described by this same
    /// method.
    /// </summary>
    static string Describe(object value)
    {
        if (value == null) return "null";
        mTeamData team = value as mTeamData;
        if (team != null) return team._Name;
        System.Collections.IList list = value as System.Collections.IList;
        if (list != null) return string.Join(", ", list.Cast<object>().Select(Describe));
        return value.ToString();
    }

    /// <summary>
    /// Depth-first over go and its descendants; the match is exact and case-sensitive.
    /// </summary>
    static bool Shows(GameObject go, string text)
    {
        Text label = go.GetComponent<Text>();
        if (label != null && label.text == text) return true;
        for (int i = 0; i < go.transform.childCount; i++)
            if (Shows(go.transform.GetChild(i).gameObject, text)) return true;
        return false;
    }

    //Newest first, so the copies a screen has just made come before its fixed slots
    static IEnumerable<T> Live<T>() where T : Component
    {
        // Inactive objects are filtered out, so hidden panels and templates under inactive parents
        // never match.
        return Engine.allObjects.Reverse().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>());
    }

    public void Show()
    {
        output.WriteLine("-- scene " + Application.loadedLevel);
        foreach (GameObject go in Engine.allObjects)
            if (go.transform.parent == null) Show(go);
        // The ball line appears only in scene 1 while mBall.instance is set, with "by" and the
        // owner's name only when there is an owner.
        if (Application.loadedLevel == 1 && mBall.instance != null)
            output.WriteLine("ball at " + mBall.instance.transform.position + ", " + mBallStateManager.instance.GetState()
                + (mBall.instance.owner != null ? " by " + mBall.instance.owner.name : ""));
        foreach (string label in GUI.labels) output.WriteLine("GUI: " + label);
    }

    //In hierarchy order, so sorted lists show sorted
    void Show(GameObject go)
    {
        // An inactive object hides its whole subtree; otherwise non-empty texts, locked buttons,
        // playing sounds and objects with a NavMeshAgent (printed as players) each get a line.
        if (!go.activeInHierarchy) return;
        Text text = go.GetComponent<Text>();
        if (text != null && text.text != "") output.WriteLine(Path(go) + ": " + text.text);
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable) output.WriteLine(Path(go) + ": (locked)");
        foreach (AudioSource source in go.GetComponents<AudioSource>())
            if (source.isPlaying) output.WriteLine("sound " + go.name + ": " + source.clip.name);
        if (go.GetComponent<NavMeshAgent>() != null) output.WriteLine("player " + go.name + " at " + go.transform.position);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject);
    }

    /// <summary>
    /// Joins names from the root down with "/", e.g. "Canvas/Main Menu/League/Label".
    /// </summary>
    static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }
}
