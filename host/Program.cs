/*
 * The host: does the engine's part only. It creates the objects that the game's code finds by name,
 * adds GameRoot and Script to Root, then runs frames for the commands typed on standard input until
 * the input ends or Application.Quit is called.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void CreateWorld()
    {
        GameObject root = new GameObject("Root");
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.SetParent(root.transform);
        new GameObject("Panel").transform.SetParent(canvas.transform);
        new GameObject("Tip").transform.SetParent(canvas.transform);
        new GameObject("Main Camera");
        new GameObject("EventSystem").AddComponent<EventSystem>();
        root.AddComponent<GameRoot>();
        root.AddComponent<Script>();
    }

    static void Main()
    {
        CreateWorld();
        Engine.Frame();
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    // The Nth (first if no N) visible object named name.
    public static GameObject Visible(string name, int n = 1)
    {
        return Engine.Visible().Where(go => go.name == name).Skip(n - 1).FirstOrDefault();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                Engine.Point(words.Length > 1 ? Visible(words[1], words.Length > 2 ? int.Parse(words[2]) : 1) : null);
                Engine.Hold(KeyCode.Mouse0);
                Engine.Frame();
                Engine.Release(KeyCode.Mouse0);
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Engine.Hold(key);
                Engine.Run(words.Length > 2 ? Number(words[2]) : 0);
                Engine.Release(key);
                break;
            case "slide":
                Visible(words[1]).GetComponent<Slider>().value = Number(words[2]);
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            case "show":
                Console.Write(Engine.Screen());
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }
}
