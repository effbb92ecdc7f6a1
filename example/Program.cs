using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads MenuScene and plays it frame by frame on a script of input, one command a line,
/// from the file named as the argument or from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
        var tapped = new List<KeyCode>();
        var script = args.Length > 0 ? File.ReadLines(args[0]) : ReadInput();
        foreach (var line in script)
        {
            var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "frames":
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Step();
                        tapped.ForEach(Engine.Release);
                        tapped.Clear();
                        if (!Engine.quitRequested) continue;
                        Console.WriteLine("quit");
                        return;
                    }
                    break;
                case "hold": Engine.Hold(Key(words[1])); break;
                case "release": Engine.Release(Key(words[1])); break;
                case "tap": Engine.Hold(Key(words[1])); tapped.Add(Key(words[1])); break;
                case "click": Engine.Click(Scenes.Find(words[1])); break;
                case "down": Engine.PointerDown(Scenes.Find(words[1]), Point(words)); break;
                case "drag": Engine.Drag(Scenes.Find(words[1]), Point(words)); break;
                case "up": Engine.PointerUp(Scenes.Find(words[1]), Point(words)); break;
                case "load": SceneManager.LoadScene(words[1]); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
    }

    static IEnumerable<string> ReadInput()
    {
        for (string line; (line = Console.ReadLine()) != null;) yield return line;
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name);

    static Vector2 Point(string[] words) => new Vector2(float.Parse(words[2]), float.Parse(words[3]));

    static void Show()
    {
        Console.WriteLine($"{Engine.sceneName} frame {Engine.frameCount}");
        foreach (var root in Engine.roots.ToList()) Show(root.transform, 0);
    }

    static string Number(float value) => (Math.Round(value, 2) + 0.0).ToString("0.00");

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        var p = t.position;
        var line = $"{new string(' ', 2 * depth)}{t.name} ({Number(p.x)}, {Number(p.y)}, {Number(p.z)})";
        var text = t.GetComponent<Text>();
        if (text != null) line += $" \"{text.text}\"";
        var slider = t.GetComponent<Slider>();
        if (slider != null) line += $" value={Number(slider.value)}";
        var image = t.GetComponent<Image>();
        if (image != null) line += image.enabled ? (image.sprite != null ? " " + image.sprite.name : "") : " hidden";
        Console.WriteLine(line);
        foreach (var child in Engine.Children(t).ToList()) Show(child, depth + 1);
    }
}
