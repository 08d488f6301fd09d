/*
 * Runs the game from the console. Commands.Start resets the Engine, registers the scenes, prints
 * "scene <name>" on every load and loads the first scene. Main then reads one line at a time and
 * passes it to Commands.Execute until input ends, the line "quit" is read or the game asks to
 * quit. Execute turns each line into frames to advance, a key press, a reflected method call on a
 * live behaviour, the result for the next ad, or a printout of texts or one object's fields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// Does the engine's part for the game: loads the first scene, then takes the player's input as
// typed commands until the input ends, "quit", or the game quits.
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument, the run starts at the splash scene.
        Commands.Start(args.Length > 0 ? args[0] : "scene_splash");
        string line;
        // QuitRequested is checked before the next read, so a quit raised while a command runs
        // stops the loop without waiting for more input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Commands.Execute(line);
        }
    }
}

public static class Commands
{
    public static void Start(string scene)
    {
        Engine.Reset();
        GameScenes.Register();
        Engine.SceneLoaded = name => Console.WriteLine("scene " + name);
        Engine.LoadScene(scene);
    }

    public static void Execute(string line)
    {
        // The line is split into at most three words, so a click value can contain spaces. For
        // example, "click A.B hello world" passes "hello world".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                // Seconds are turned into whole frames. "wait 0.5" runs 0.5 / 0.02 = 25 frames,
                // while "wait 0.01" gives 0.5, which Math.Round rounds to even, so no frames run.
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
                break;
            case "click":
                Click(arg, words.Length > 2 ? words[2] : null);
                break;
            case "key":
                Engine.PressKey(arg);
                // One frame runs straight after the press, so the key counts as held during that
                // frame only.
                Engine.Frame();
                break;
            case "ad":
                // The name is parsed case-insensitively and applies to the next ad shown.
                Engine.NextAdResult = (ShowResult)Enum.Parse(typeof(ShowResult), arg, true);
                break;
            case "show":
                if (arg == null) ShowTexts();
                else ShowObject(line.Trim().Substring(5));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static void Click(string target, string value)
    {
        string[] parts = (target ?? "").Split('.');
        // The first enabled MonoBehaviour on an active object whose class name matches is chosen,
        // in order of creation.
        MonoBehaviour component = Engine.Objects.Where(go => go.activeInHierarchy)
            .SelectMany(go => go.GetComponents<Component>())
            .OfType<MonoBehaviour>()
            .FirstOrDefault(c => c.GetType().Name == parts[0] && c.enabled);
        if (parts.Length != 2 || component == null)
        {
            Console.WriteLine("nothing to click: " + target);
            return;
        }
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (value == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("no method " + target);
            return;
        }
        // The text is converted to the parameter's type, for example "3" to an int.
        object[] args = value == null ? null : new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown inside the clicked method are printed, and the command loop goes
            // on.
            Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    static void ShowTexts()
    {
        Console.WriteLine("scene " + Engine.ActiveScene);
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            // Line breaks are escaped so that each text prints on one line.
            if (text) Console.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
        }
    }

    static void ShowObject(string name)
    {
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (!go)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position);
        foreach (Component c in go.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
            foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (p.CanRead && p.GetIndexParameters().Length == 0) Console.WriteLine("    " + p.Name + " = " + Format(p.GetValue(c)));
            if (c is Animator animator) Console.WriteLine("    AnimState = " + animator.GetInteger("AnimState"));
            if (c is Renderer renderer)
            {
                Material material = renderer.material;
                Color color = material.color;
                Console.WriteLine("    material offset = " + material.GetTextureOffset("_MainTex"));
                Console.WriteLine("    material color = (" + string.Join(", ", new[] { color.r, color.g, color.b, color.a }.Select(v => Format(v))) + ")");
            }
        }
    }

    static string Format(object value)
    {
        // UnityEngine.Object is checked before null, so a destroyed object prints as "null" rather
        // than its name.
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        if (value == null) return "null";
        if (value is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
        // Arrays and collections print only their element count.
        if (value is Array a) return "[" + a.Length + "]";
        if (value is System.Collections.ICollection c) return "[" + c.Count + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
