// The start: does Unity's part. Registers the scenes of Scenes.cs in build order, loads the main menu,
// then runs frames and takes the player's input as typed lines until input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    public static bool quit;

    public static void Main()
    {
        Register();
        // One frame builds the menu, the next wakes it.
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Command(line);
    }

    public static void Register()
    {
        Engine.scenes.Add(Scenes.MainMenu);
        Engine.scenes.Add(Scenes.Level);
        Application.quitting += () => quit = true;
    }

    // "<Device>/control v [v2]" sets a control, "wait S" runs S seconds of frames, "show NAME" prints objects.
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0;
        if (words.Length == 0) return;
        if (words[0] == "wait")
            for (int frames = (int)Math.Round(Number(1) / Time.deltaTime); frames > 0 && !quit; frames--) Engine.Frame();
        else if (words[0] == "show") Show(line.Substring(5).Trim());
        else if (words[0].StartsWith("<") && words[0].Contains('/')) InputSystem.Set(words[0], new Vector2(Number(1), Number(2)));
        else Console.WriteLine("Commands: <Device>/control v [v2], wait S, show NAME");
    }

    // Each active object of that name: its world position and its components' public fields.
    static void Show(string name)
    {
        foreach (var go in Engine.objects.Where(o => o.name == name && o.activeInHierarchy))
        {
            Console.WriteLine(go.name + " at " + go.transform.position);
            foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
                Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ": "
                    + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Text(f.GetValue(c)))));
        }
    }

    static string Text(object value) => value is UnityEngine.Object o ? (o == null ? "None" : o.name)
        : value is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]" : value?.ToString() ?? "None";
}
