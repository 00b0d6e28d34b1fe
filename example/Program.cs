// The start: plays the engine's part. Reads commands from standard input, one a line, runs a
// frame after each, and prints what the game logs. See the README for the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Setup();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
                PlayerLoop.Frame(0.02f);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
        case "load":
            Application.LoadLevel(w[1]);
            break;
        case "set":
            var field = typeof(GlobalVariables).GetField(w[1]);
            field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, w[2]) : Convert.ChangeType(w[2], field.FieldType));
            break;
        case "send":
            if (w.Length > 3) Scenes.Find(w[1]).SendMessage(w[2], Argument(w[3]));
            else Scenes.Find(w[1]).SendMessage(w[2]);
            break;
        case "enter":
        case "exit":
            Scenes.Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Scenes.Find(w[2]).GetComponent<Collider>());
            break;
        case "touch":
            Input.SetTouch(int.Parse(w[1]), new Vector2(float.Parse(w[2]), float.Parse(w[3])), Enum.Parse<TouchPhase>(w[4], true));
            break;
        case "mouse":
            Input.SetMouse(new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0), w.Length > 3 && w[3] == "down", w.Length > 3 && w[3] == "up");
            break;
        case "axis":
            Input.SetAxis(w[1], float.Parse(w[2]));
            break;
        case "wait":
            PlayerLoop.Run(float.Parse(w[1]));
            break;
        case "show":
            Show(Scenes.Find(w[1]));
            break;
        case "prefs":
            foreach (var pref in PlayerPrefs.All) Console.WriteLine(pref.Key + " = " + pref.Value);
            break;
        default:
            Console.WriteLine("unknown command " + w[0]);
            break;
        }
    }

    static object Argument(string word)
    {
        if (int.TryParse(word, out int i)) return i;
        if (float.TryParse(word, out float f)) return f;
        return word;
    }

    static void Show(GameObject go)
    {
        Transform t = go.transform;
        Console.WriteLine($"{go.name}: active {go.activeInHierarchy}, layer {go.layer}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}");
        foreach (var c in go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go && !(c is Transform)))
        {
            var shown = new[] { "text", "texture", "sprite", "color", "enabled", "interactable", "isPlaying", "anchoredPosition", "pixelInset" }
                .Select(n => (n, v: (object)c.GetType().GetProperty(n)?.GetValue(c) ?? c.GetType().GetField(n)?.GetValue(c)))
                .Where(p => p.v != null).Select(p => p.n + " " + p.v);
            Console.WriteLine("  " + c.GetType().Name + " " + string.Join(", ", shown));
        }
    }
}
