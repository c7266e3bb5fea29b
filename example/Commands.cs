// The typed commands: `Type.Method [arg]` or `Type[ObjectName].Method [arg]` presses the button wired to that public
// method and runs that frame to its end, as a tap does; `wait SECONDS` runs the game loop, `texts` prints the active
// texts, `drag DX` drags the mouse across the screen.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    static readonly Regex Press = new Regex(@"^(\w+)(?:\[([^\]]+)\])?\.(\w+)(?:\s+(.+))?$");

    public static void Run(string line, TextWriter output)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return;
                case "texts":
                    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                        output.WriteLine(text.name + ": " + text.text.Replace("\n", " / "));
                    return;
                case "drag":
                    Drag(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return;
            }
            Match m = Press.Match(line);
            if (!m.Success)
            {
                output.WriteLine("cannot run '" + line + "': expected Type.Method [arg], wait SECONDS, texts or drag DX");
                return;
            }
            string error = PressButton(m.Groups[1].Value, m.Groups[2].Success ? m.Groups[2].Value : null, m.Groups[3].Value, m.Groups[4].Success ? m.Groups[4].Value.Trim() : null);
            if (error != null)
                output.WriteLine("cannot run '" + line + "': " + error);
            else
                Engine.Step();
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine("cannot run '" + line + "': " + e.Message);
        }
    }

    /// <summary>Calls the public method of the scene's active instance, as a Unity button's OnClick does.</summary>
    static string PressButton(string typeName, string objectName, string methodName, string arg)
    {
        Type type = typeof(GameSystem).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && typeof(MonoBehaviour).IsAssignableFrom(t));
        if (type == null)
            return "no script named " + typeName;
        var targets = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().ToList();
        if (objectName != null)
            targets = targets.Where(t => t.name == objectName).ToList();
        if (targets.Count == 0)
            return "no active " + typeName + (objectName != null ? " on " + objectName : "") + " in the scene";
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(mi => mi.Name == methodName && mi.GetParameters().Length <= 1);
        if (method == null)
            return typeName + " has no public method " + methodName;
        object[] args = null;
        if (method.GetParameters().Length == 1)
        {
            if (arg == null)
                return methodName + " needs an argument";
            Type p = method.GetParameters()[0].ParameterType;
            args = new[] { p == typeof(int) ? (object)int.Parse(arg) : arg };
        }
        try
        {
            method.Invoke(targets[0], args);
        }
        catch (TargetInvocationException e)
        {
            return e.InnerException.GetType().Name + ": " + e.InnerException.Message;
        }
        return null;
    }

    /// <summary>Presses the mouse in the middle of the screen, moves it by dx viewport units over ten frames, releases it.</summary>
    static void Drag(float dx)
    {
        var start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        for (int i = 0; i <= 10; i++)
        {
            Input.Simulate(start + new Vector3(dx * Screen.width * i / 10f, 0f, 0f), true);
            Engine.Step();
        }
        Input.Simulate(start + new Vector3(dx * Screen.width, 0f, 0f), false);
        Engine.Step();
    }
}
