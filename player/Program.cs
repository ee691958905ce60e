// The host: plays Unity's part for the game in src/. It gives the engine stand-in its data folder, makes the start
// scene's one object with the Launch and Loading components, runs frames until the main scene has loaded, then takes
// one typed command a line (see README.md) and after each runs frames until the game settles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

internal static class Program
{
    /// <summary>The most game time a command's settling may take.</summary>
    private const float SettleSeconds = 1f;

    /// <summary>The most game time the start may take to reach the main scene.</summary>
    private const float StartSeconds = 60f;

    private static int Main(string[] args)
    {
        string data = "save";
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--data") data = args[i + 1];
        }
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Start(Path.GetFullPath(data));

        bool loaded = false;
        SceneManager.sceneLoaded += (scene, mode) => loaded = true;
        GameObject start = Host.CreateSceneObject("Launch");
        Host.Add(start, typeof(Launch));
        Host.Add(start, typeof(Loading));
        for (float t = 0; !loaded && t < StartSeconds; t += Host.FrameStep) Host.Frame();
        if (!loaded) Console.WriteLine("error: the main scene did not load");
        Host.Settle(SettleSeconds);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try
            {
                if (!Run(line)) return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            Console.Out.Flush();
        }
        return 0;
    }

    /// <summary>Runs one command; false after quit.</summary>
    private static bool Run(string line)
    {
        string command = Next(ref line);
        switch (command)
        {
            case "show":
                Console.Write(Host.Show(Next(ref line)));
                return true;
            case "click":
            {
                // a disabled button takes no tap, as in Unity
                Button button = Find(Next(ref line)).GetComponent<Button>();
                if (button.enabled) button.onClick.Invoke();
                break;
            }
            case "type":
                Find(Next(ref line)).GetComponent<InputField>().text = line;
                break;
            case "call":
                Call(Find(Next(ref line)), Next(ref line), line);
                break;
            case "set":
                Set(Find(Next(ref line)), Next(ref line), line);
                break;
            case "add":
            {
                string path = Next(ref line);
                GameObject go = GameObject.Find(path) ?? throw new ArgumentException("no object at " + path);
                Host.Add(go, GameType(Next(ref line)));
                break;
            }
            case "wait":
                Host.Run(float.Parse(Next(ref line), CultureInfo.InvariantCulture));
                return true;
            case "pause":
                Host.Pause(true);
                break;
            case "resume":
                Host.Pause(false);
                break;
            case "quit":
                Host.Quit();
                return false;
            default:
                throw new ArgumentException("unknown command " + command);
        }
        Host.Settle(SettleSeconds);
        return true;
    }

    /// <summary>Takes the next word off the line; a word with spaces is written in double quotes.</summary>
    private static string Next(ref string line)
    {
        line = line.TrimStart();
        if (line.Length == 0) return null;
        int end;
        string word;
        if (line[0] == '"')
        {
            end = line.IndexOf('"', 1);
            if (end < 0) end = line.Length;
            word = line.Substring(1, end - 1);
            end = Math.Min(end + 1, line.Length);
        }
        else
        {
            end = line.IndexOf(' ');
            if (end < 0) end = line.Length;
            word = line.Substring(0, end);
        }
        line = line.Substring(end).TrimStart();
        return word;
    }

    private static GameObject Find(string path)
    {
        if (path == null) throw new ArgumentException("a path is missing");
        return Host.FindPath(path) ?? throw new ArgumentException("no active object at " + path);
    }

    private static Type GameType(string name)
    {
        foreach (Assembly a in new[] { typeof(Launch).Assembly, typeof(Host).Assembly })
        {
            Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
            if (t != null) return t;
        }
        throw new ArgumentException("no component " + name);
    }

    /// <summary>Invokes Component.Method on the object, with the argument converted to the parameter's type.</summary>
    private static void Call(GameObject go, string target, string arg)
    {
        int dot = target?.LastIndexOf('.') ?? -1;
        if (dot < 0) throw new ArgumentException("write Component.Method");
        Component component = go.GetComponent(GameType(target.Substring(0, dot)))
                              ?? throw new ArgumentException("no " + target.Substring(0, dot) + " on " + go.name);
        string name = target.Substring(dot + 1);
        int count = string.IsNullOrEmpty(arg) ? 0 : 1;
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count)
                            ?? throw new ArgumentException("no public method " + target + " with " + count + " argument(s)");
        object[] values = count == 0 ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        method.Invoke(component, values);
    }

    /// <summary>Sets a public field or property of a component, standing in for a value its prefab or scene holds.</summary>
    private static void Set(GameObject go, string target, string value)
    {
        int dot = target?.LastIndexOf('.') ?? -1;
        if (dot < 0) throw new ArgumentException("write Component.Member");
        Component component = go.GetComponent(GameType(target.Substring(0, dot)))
                              ?? throw new ArgumentException("no " + target.Substring(0, dot) + " on " + go.name);
        string name = target.Substring(dot + 1);
        FieldInfo field = component.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
        PropertyInfo property = field == null ? component.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance) : null;
        if (field == null && property == null) throw new ArgumentException("no public member " + target);
        Type type = field != null ? field.FieldType : property.PropertyType;
        object v = value != null && value.StartsWith("@") ? Reference(value.Substring(1), type) : Convert(value ?? "", type);
        if (field != null) field.SetValue(component, v);
        else property.SetValue(component, v);
    }

    /// <summary>The object at the path (or its component of the member's type), as a prefab's reference.</summary>
    private static object Reference(string path, Type type)
    {
        GameObject go = Find(path);
        return type == typeof(GameObject) ? go : go.GetComponent(type);
    }

    private static object Convert(string text, Type type)
    {
        if (type == typeof(string) || type == typeof(object)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
