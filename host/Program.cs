// The start: builds the game's five scenes on the engine stand-in and plays Unity's part, taking a
// player's input as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line)) { }
    }

    /// <summary>A fresh start at Loading, on Android, with a 1280×720 screen.</summary>
    public static void Start()
    {
        Engine.Reset();
        Screen.width = 1280;
        Screen.height = 720;
        Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        Engine.SceneLoaded += name => Console.WriteLine("scene " + name);
        Engine.LoadFirstScene();
    }

    /// <summary>Echoes and runs one command; false once the game has quit.</summary>
    public static bool Execute(string line)
    {
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "wait":
                return Wait(Number(words[1]));
            case "click":
                Click(words[1], words[2], words.Length > 3 ? int.Parse(words[3]) : (int?)null);
                return true;
            case "drag":
                return Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])), Number(words[5]));
            case "key":
                Input.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
                return Frame();
            case "show":
                Show();
                return true;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return true;
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static bool Frame()
    {
        Engine.RunFrame();
        if (!Engine.QuitRequested) return true;
        Console.WriteLine("quit");
        return false;
    }

    static bool Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.Step); i > 0; i--)
            if (!Frame()) return false;
        return true;
    }

    // One finger down at the first point, moving straight to the second over the time given, then lifted.
    static bool Drag(Vector2 from, Vector2 to, float seconds)
    {
        Input.SetTouch(from, TouchPhase.Began);
        if (!Frame()) return false;
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.Step));
        for (int i = 1; i <= frames; i++)
        {
            float t = (float)i / frames;
            Input.SetTouch(new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t), TouchPhase.Moved);
            if (!Frame()) return false;
        }
        Input.SetTouch(to, TouchPhase.Ended);
        return Frame();
    }

    // What a UI button does: a public method on the active component of that class.
    static void Click(string className, string methodName, int? argument)
    {
        foreach (GameObject go in Engine.objects.ToArray())
            foreach (Component c in go.components)
                if (c.GetType().Name == className && c is Behaviour b && Engine.Live(b))
                {
                    MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
                    if (method == null)
                    {
                        Console.WriteLine("no " + className + "." + methodName);
                        return;
                    }
                    try
                    {
                        method.Invoke(c, argument.HasValue ? new object[] { argument.Value } : null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.Error.WriteLine(e.InnerException);
                    }
                    return;
                }
        Console.WriteLine("no " + className);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.objects.ToArray())
        {
            if (go.destroyed || !go.activeInHierarchy) continue;
            StringBuilder line = new StringBuilder(go.name);
            foreach (Component c in go.components)
            {
                if (c is Text text) line.Append(" text=\"" + text.text + "\"");
                if (c is Image image) line.Append(" fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + Sprite(image.sprite));
                if (c is SpriteRenderer renderer) line.Append(Sprite(renderer.sprite));
                if (c is Collider2D) line.Append(string.Format(CultureInfo.InvariantCulture, " at=({0:F1}, {1:F1})", go.transform.position.x, go.transform.position.y));
                if (c is AudioSource source && source.played != null) line.Append(" played=" + source.played.name);
            }
            Console.WriteLine(line);
        }
    }

    static string Sprite(Sprite sprite) => sprite == null ? "" : " sprite=" + sprite.name;
}
