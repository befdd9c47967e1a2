/*
 * Drives the built scene from typed commands: Start builds it and advances one frame, then each
 * Execute call reads one line, acts through Host and usually advances one more frame so the game
 * can react. Every command that names an object goes through Find, which prints its own error, so
 * callers just return on null. Click and Call run the game's code inside Host.Run, and every reply
 * goes to Out.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: runs the scene's frames and takes typed commands, one a line.
/// </summary>
public class Runner
{
    /// <summary>
    /// One frame at 60 frames per second; wait turns seconds into whole frames of this length, and
    /// single actions advance one such frame.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// All replies and listings go here, so output can be redirected by swapping the writer.
    /// </summary>
    public TextWriter Out = Console.Out;

    public void Start()
    {
        Scene.Build();
        // Build comes first so this first frame has the scene's objects to run.
        Host.Frame(FrameTime);
    }

    // False once the game has quit or "quit" was typed.
    public bool Execute(string line)
    {
        // Splits at most once, so the rest keeps its spaces: "call setting btnClose" gives command
        // "call" and rest "setting btnClose".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "": break;
            case "quit": return false;
            case "click": Click(rest); break;
            case "call": Call(rest); break;
            case "key":
                // Parsing is by enum member name, so "key Escape" presses KeyCode.Escape, and the
                // press gets one frame to be seen.
                if (Enum.TryParse(rest, out KeyCode key)) { Host.PressKey(key); Host.Frame(FrameTime); }
                else Out.WriteLine("no key " + rest);
                break;
            case "wait":
                // Seconds become rounded frames: "wait 0.5" is 0.5 / (1/60) = 30 frames; the loop
                // below stops early once the game asks to quit.
                int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime);
                for (int i = 0; i < frames && !Host.quitRequested; i++) Host.Frame(FrameTime);
                break;
            case "show":
                // "show gui" lists the labels the host gathered; any other word names an object
                // whose tree is printed.
                if (rest == "gui") foreach (string label in Host.guiLabels) Out.WriteLine(label);
                else { var go = Find(rest); if (go != null) Show(go, ""); }
                break;
            case "prefs":
                if (File.Exists(PlayerPrefs.FilePath)) foreach (string l in File.ReadAllLines(PlayerPrefs.FilePath)) Out.WriteLine(l);
                break;
            default:
                Out.WriteLine("commands: click <object>, call <object> <method> [arg], key <KeyCode>, wait <seconds>, show <object>|gui, prefs, quit");
                break;
        }
        return !Host.quitRequested;
    }

    // A tap: it reaches the Button only when its object is active and the Button interactable.
    void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        // Checks run in this order, so a missing control is reported before an inactive object; a
        // Toggle is never checked for interactable.
        if (button == null && toggle == null) Out.WriteLine(path + " has no Button");
        else if (!go.activeInHierarchy) Out.WriteLine(path + " is not active");
        else if (button != null && !button.interactable) Out.WriteLine(path + " is not interactable");
        else
        {
            // A Button wins when both are present; a Toggle in a group is only switched on, so
            // clicking the one already on leaves it on.
            Host.Run(() => {
                if (button != null) button.onClick.Invoke();
                else if (toggle.group == null || !toggle.isOn) toggle.isOn = !toggle.isOn;
            });
            Host.Frame(FrameTime);
        }
    }

    // Calls a public method of a component, as an animation event or another part of the game would.
    void Call(string rest)
    {
        // Up to three words: object, method, and an argument that keeps its spaces.
        string[] words = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) { Out.WriteLine("call <object> <method> [arg]"); return; }
        var go = Find(words[0]);
        if (go == null) return;
        string arg = words.Length > 2 ? words[2] : null;
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            // Components are searched in order, and the first public method with that name and
            // zero or one parameter, by whether an argument was given, is used.
            var method = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (method == null) continue;
            object[] args = arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
            // As a scroll view: its content moves to the position first, then the script is told.
            if (args != null && args[0] is Vector2 v) go.transform.localPosition = new Vector3(v.x, v.y, go.transform.localPosition.z);
            Host.Run(() => {
                // Static methods get a null target; a non-void result is printed as "<method>
                // returned <value>".
                object value = method.Invoke(method.IsStatic ? null : c, args);
                if (method.ReturnType != typeof(void)) Out.WriteLine(words[1] + " returned " + value);
            });
            Host.Frame(FrameTime);
            return;
        }
        // Reached only when no component on the object has a matching method.
        Out.WriteLine(words[0] + " has no method " + words[1] + (arg == null ? "()" : "(arg)"));
    }

    /// <summary>
    /// Turns the typed argument into the parameter type: GameObject and Component types go through
    /// Find, "0.5,-2" becomes Vector2(0.5, -2) and "3" alone Vector2(3, 0), and anything else goes
    /// through Convert.ChangeType with invariant culture, so "7" for an int is 7.
    /// </summary>
    object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return Find(arg);
        if (type == typeof(Vector2))
        {
            float[] xy = arg.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            return new Vector2(xy[0], xy.Length > 1 ? xy[1] : 0f);
        }
        if (typeof(Component).IsAssignableFrom(type))
            return Find(arg)?.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // An object by name, or by a path of names ending in it ("setting/btnClose").
    public GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Matches from the end of the path up through the parents, so the path need not start at a
        // root: "setting/btnClose" matches a btnClose whose parent is named setting, whatever lies
        // above.
        var found = Host.Objects.OfType<GameObject>().Where(g => {
            Transform t = g.transform;
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        }).ToList();
        // Only a unique match is returned; "btnClose" alone matches the setting, revive and loot
        // ones in the scene, so it reports three objects and returns null.
        if (found.Count == 1) return found[0];
        Out.WriteLine(found.Count == 0 ? "no object " + path
            : path + " names " + found.Count + " objects: name its parent too, as parent/" + names.Last());
        return null;
    }

    void Show(GameObject go, string indent)
    {
        // activeSelf marks only an object switched off itself, so children of an inactive parent
        // carry no mark; each level indents four more spaces.
        Out.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)"));
        foreach (var c in go.GetComponents<Component>())
        {
            string shown = Describe(c);
            if (shown != null) Out.WriteLine(indent + "  - " + shown);
        }
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "    ");
    }

    // What a player would see of a component.
    static string Describe(Component c)
    {
        // Only Behaviours can be disabled, so only they get the mark, and only the cases that
        // append it show it.
        string off = c is Behaviour b && !b.enabled ? " (disabled)" : "";
        switch (c)
        {
            // Every object has a Transform, so it is left out of listings.
            case Transform _: return null;
            case Text t: return "Text \"" + t.text + "\" " + t.color + off;
            case Image i: return "Image fill " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + " " + i.color + " sprite " + (i.sprite == null ? "none" : i.sprite.name) + off;
            case RawImage r: return "RawImage " + (r.texture == null ? "empty" : r.texture.width + "x" + r.texture.height);
            case Button bt: return "Button " + (bt.interactable ? "interactable" : "not interactable");
            case Toggle tg: return "Toggle " + (tg.isOn ? "on" : "off");
            // Lists the last trigger, each bool as name=value, and the speed only when it is not
            // 1.
            case Animator a: return "Animator" + off + " trigger " + (a.lastTrigger ?? "none") + string.Concat(a.bools.Select(kv => " " + kv.Key + "=" + kv.Value)) + (a.speed == 1f ? "" : " speed " + a.speed);
            case ParticleSystem p: return "Particles " + (p.isPlaying ? "playing" : "stopped");
            case AudioSource s: return "Audio " + (s.isPlaying ? "playing " + s.clip.name : "silent");
            case SpriteRenderer sr: return "Sprite " + (sr.sprite == null ? "none" : sr.sprite.name) + " " + sr.color;
            default: return c.GetType().Name + off;
        }
    }
}
