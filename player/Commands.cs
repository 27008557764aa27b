// The user's commands, one a line: click, type, set, call, reply, push, event, drop, wait, show, sent (see
// README). After each command the frames of half a second of game time run, so answers arrive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Commands
{
    readonly TextWriter output;
    public Commands(TextWriter output) { this.output = output; }

    /// <summary>Text without its rich-text colour tags.</summary>
    public static string Plain(string text) { return Regex.Replace(text ?? "", "</?color[^>]*>", ""); }

    public void Run(string line)
    {
        // Split into at most three words, so the third word keeps its spaces, e.g. "type Name
        // hello world" types "hello world".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // The rest of the line after the command word, spaces included, so click, push, wait and
        // show take paths or text that contain spaces.
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        try
        {
            switch (words[0])
            {
                case "click": Click(Find(rest)); break;
                case "type": Input(Find(words[1])).Type(words.Length > 2 ? words[2] : ""); break;
                case "set": Set(Find(words[1]), words.Length > 2 ? words[2] : ""); break;
                case "call": Call(Find(words[1]), words.Length > 2 ? words[2] : ""); break;
                case "reply": GameServer.SetReply(words[1], words.Length > 2 ? words[2] : ""); break;
                case "push": GameServer.Push(rest); break;
                case "drop": GameServer.Drop(); break;
                case "event": GameServer.SendEvent(EventCode(words[1]), words.Length > 2 ? words[2] : null); break;
                // wait runs the given seconds in place of the usual half second and returns, so no
                // extra frames follow. The invariant culture makes "0.5" parse the same under
                // every locale.
                case "wait": Engine.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); return;
                // show and sent only report, so they return without running any frames.
                case "show": Show(rest.Length == 0 ? null : Find(rest)); return;
                case "sent": foreach (var r in GameServer.TakeSent()) output.WriteLine(r); return;
                default: output.WriteLine("unknown command: " + words[0]); return;
            }
        }
        catch (CommandException e) { output.WriteLine(e.Message); return; }
        catch (Exception e)
        {
            // Any other exception is logged and the frames still run. Exceptions thrown inside a
            // method run by call arrive wrapped by reflection, so the method's own exception is
            // logged.
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
        Engine.Run(0.5f);
    }

    class CommandException : Exception { public CommandException(string m) : base(m) { } }

    /// <summary>
    /// PATH: names joined by '/'; the first may be anywhere in the tree; NAME[i] takes the i-th
    /// (from 0) of same-named siblings. Of several matches, the one active in the hierarchy wins.
    /// </summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        // true includes inactive objects, so hidden ones can still be found and reported.
        IEnumerable<GameObject> found = UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject)
            .Where(g => Matches(g, parts[0]));
        foreach (var part in parts.Skip(1))
            found = found.SelectMany(g => g.transform.Cast<Transform>().Select(t => t.gameObject)).Where(g => Matches(g, part));
        var list = found.Distinct().ToList();
        // When several objects match and some are active in the hierarchy, only those are kept. If
        // none is active, all stay, and more than one is an error.
        if (list.Count > 1 && list.Any(g => g.activeInHierarchy)) list = list.Where(g => g.activeInHierarchy).ToList();
        if (list.Count == 0) throw new CommandException("no object at " + path);
        // Listing each match's full path lets the user pick a path that names one object.
        if (list.Count > 1) throw new CommandException(list.Count + " objects at " + path + ": " + string.Join(", ", list.Select(PathOf)));
        return list[0];
    }

    static bool Matches(GameObject g, string part)
    {
        // "Row[2]" gives name "Row" and index 2. A part without a trailing [digits] is matched as
        // a whole name.
        var m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
        string name = m.Success ? m.Groups[1].Value : part;
        if (g.name != name) return false;
        if (!m.Success) return true;
        // A root counts as its own only sibling, so only NAME[0] can match it.
        var siblings = g.transform.parent == null ? new List<GameObject> { g }
            : g.transform.parent.Cast<Transform>().Select(t => t.gameObject).Where(s => s.name == name).ToList();
        // The index counts only same-named siblings. Under children A, B, A, the second A is A[1].
        return siblings.IndexOf(g) == int.Parse(m.Groups[2].Value);
    }

    static string PathOf(GameObject g)
    {
        var names = new List<string>();
        for (var t = g.transform; t != null; t = t.parent)
        {
            // The index counts only siblings with the same name, as Matches does, so a printed
            // path can be passed back to Find.
            int index = t.parent == null ? 0 : t.parent.Cast<Transform>().Where(s => s.name == t.name).ToList().IndexOf(t);
            // The index is written only when a name is shared, so unique names print bare. Roots
            // never get one.
            bool many = t.parent != null && t.parent.Cast<Transform>().Count(s => s.name == t.name) > 1;
            names.Insert(0, many ? t.name + "[" + index + "]" : t.name);
        }
        return string.Join("/", names);
    }

    static void Usable(GameObject g, Selectable s)
    {
        // An object that is active but whose Image is switched off still counts as not shown.
        if (!g.activeInHierarchy || Hidden(g)) throw new CommandException(PathOf(g) + " is not shown");
        if (s != null && !s.interactable) throw new CommandException(PathOf(g) + " is not interactable");
    }

    /// <summary>A button whose image is switched off is not drawn, so it cannot be touched.</summary>
    static bool Hidden(GameObject g) { return g.GetComponents<Image>().Any(i => !i.enabled); }

    static void Click(GameObject g)
    {
        var button = g.GetComponents<Button>().FirstOrDefault();
        var toggle = g.GetComponents<Toggle>().FirstOrDefault();
        if (button == null && toggle == null) throw new CommandException(PathOf(g) + " is not a button or toggle");
        // When an object has both a Button and a Toggle, the Button is checked and pressed, and
        // the Toggle is left alone.
        Usable(g, (Selectable)button ?? toggle);
        // This runs the listeners of onClick only. A toggle is flipped through isOn, which raises
        // onValueChanged.
        if (button != null) button.onClick.Invoke();
        else toggle.isOn = !toggle.isOn;
    }

    static InputField Input(GameObject g)
    {
        var input = g.GetComponents<InputField>().FirstOrDefault();
        if (input == null) throw new CommandException(PathOf(g) + " is not an input field");
        Usable(g, input);
        return input;
    }

    static void Set(GameObject g, string value)
    {
        var toggle = g.GetComponents<Toggle>().FirstOrDefault();
        var slider = g.GetComponents<Slider>().FirstOrDefault();
        var dropdown = g.GetComponents<Dropdown>().FirstOrDefault();
        // With none of the three components, this checks only that the object is shown. The "not a
        // toggle" error comes after that check.
        Usable(g, (Selectable)toggle ?? (Selectable)slider ?? dropdown);
        if (toggle != null) toggle.isOn = bool.Parse(value);
        else if (slider != null) slider.value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        else if (dropdown != null)
        {
            // Option text is tried first, so "2" selects an option labelled "2" before it selects
            // index 2.
            int index = dropdown.options.FindIndex(o => o.text == value);
            dropdown.value = index >= 0 ? index : int.Parse(value);
        }
        else throw new CommandException(PathOf(g) + " is not a toggle, slider or dropdown");
    }

    /// <summary>Runs a public method of the object (e.g. SetActive) or of a component on it, as a button wired in the scene would.</summary>
    static void Call(GameObject g, string methodAndArgs)
    {
        // Arguments are split on spaces, so no single argument may contain a space, including JSON
        // text.
        var words = methodAndArgs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) throw new CommandException("call needs a method");
        var args = words.Skip(1).ToArray();
        // The GameObject is searched first, then its MonoBehaviours in component order. The first
        // method that fits the name and argument count is run.
        foreach (var c in new object[] { g }.Concat(g.GetComponents<MonoBehaviour>()))
            foreach (var m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var ps = m.GetParameters();
                // Parameters past the given arguments must have defaults. Foo(int a, bool b =
                // false) accepts "call X Foo 3".
                if (m.Name != words[0] || ps.Length < args.Length || ps.Skip(args.Length).Any(p => !p.HasDefaultValue)) continue;
                var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                // A returned IEnumerator is started as a coroutine on that component, so the
                // routine's body actually runs.
                if (m.Invoke(c, values) is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
                return;
            }
        throw new CommandException("no public method " + words[0] + " with " + args.Length + " arguments on " + PathOf(g));
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (typeof(Delegate).IsAssignableFrom(type)) return Callback(text, type);
        // Numbers parse with the invariant culture, so a decimal point is always '.'.
        if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        // Any other type is read as JSON text of that type.
        return Newtonsoft.Json.JsonConvert.DeserializeObject(text, type);
    }

    /// <summary>A callback handed to the method, named by its argument: when run, it logs its name and arguments.</summary>
    static Delegate Callback(string name, Type type)
    {
        // One expression parameter per parameter of the delegate's Invoke. Each is boxed into an
        // object[], so Called serves any signature. An Action<int> named "done" logs "done(5)".
        var ps = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
        var args = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
        return Expression.Lambda(type, Expression.Call(typeof(Commands).GetMethod(nameof(Called), BindingFlags.NonPublic | BindingFlags.Static),
            Expression.Constant(name), args), ps).Compile();
    }
    static void Called(string name, object[] args) { Debug.Log(name + "(" + string.Join(", ", args) + ")"); }

    static byte EventCode(string text)
    {
        // A number is used as the code directly. Otherwise the text must name a public static
        // field of PhotonEventCodes.
        if (byte.TryParse(text, out byte code)) return code;
        var field = typeof(PhotonEventCodes).GetField(text, BindingFlags.Public | BindingFlags.Static);
        if (field == null) throw new CommandException("no event code " + text);
        // The field must be declared as byte: unboxing needs the exact type.
        return (byte)field.GetValue(null);
    }

    /// <summary>Prints the active objects under the object (or every root) that show something, and where the object stands if it was moved.</summary>
    void Show(GameObject root)
    {
        if (root != null && !root.activeInHierarchy) { output.WriteLine(PathOf(root) + " is not shown"); return; }
        // With no object given, every scene root is scanned. Inactive roots are found but print
        // nothing, because children are listed without inactive ones.
        var roots = root != null ? new[] { root } : UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null).Select(t => t.gameObject).ToArray();
        foreach (var r in roots)
            foreach (var g in r.GetComponentsInChildren<Transform>(false).Select(t => t.gameObject))
            {
                var what = new List<string>();
                foreach (var c in g.GetComponents<Component>())
                {
                    // Text inside an InputField is skipped, since the field's own entry already
                    // shows its text.
                    if (c is Text t && t.enabled && t.text.Length > 0 && g.GetComponentInParent<InputField>() == null) what.Add("\"" + Plain(t.text) + "\"");
                    if (c is TMPro.TMP_Text tm && tm.enabled && tm.text.Length > 0) what.Add("\"" + Plain(tm.text) + "\"");
                    if (c is InputField i) what.Add("[" + (i.contentType == InputField.ContentType.Password ? "password" : "input") + " \"" + i.text + "\"]");
                    // A button with a switched-off Image is not listed, matching what Usable
                    // refuses.
                    if (c is Button b && !Hidden(g)) what.Add(b.interactable ? "[button]" : "[button, not interactable]");
                    if (c is Toggle tg) what.Add("[toggle " + (tg.isOn ? "on" : "off") + "]");
                    if (c is Slider s) what.Add("[slider " + s.value + "]");
                    if (c is Dropdown d) what.Add("[dropdown " + d.value + "]");
                    if (c is Image im && im.enabled && im.sprite != null) what.Add("[image " + im.sprite.name + "]");
                }
                var tr = g.transform;
                // Placement is printed only for the object asked for, and only when it differs
                // from the origin, zero rotation and unit scale.
                if (g == root && !(tr.position.Equals(Vector3.zero) && tr.localEulerAngles.Equals(Vector3.zero) && tr.localScale.Equals(Vector3.one)))
                    what.Add("[at " + tr.position + " turned " + tr.localEulerAngles + " scaled " + tr.localScale + "]");
                // Objects with nothing to show are left out, but the asked-for object is always
                // printed.
                if (what.Count > 0 || g == root) output.WriteLine(PathOf(g) + "  " + string.Join(" ", what));
            }
    }
}
