// Stand-in for the Unity engine: time, input, logging, settings, resources, layers, 2D physics and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, S, W, Space, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);

        /// <summary>-1, 0 or 1 from the arrow keys (or A/D, W/S).</summary>
        public static float GetAxis(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            bool plus = GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) || GetKey(horizontal ? KeyCode.D : KeyCode.W);
            bool minus = GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) || GetKey(horizontal ? KeyCode.A : KeyCode.S);
            return (plus ? 1 : 0) - (minus ? 1 : 0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quitRequested = true;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    /// <summary>Kept in a plain key=value file, read at first use and written on each set.</summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        /// <summary>The file the settings live in; naming another one reads it afresh.</summary>
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue) => int.TryParse(GetString(key, null), out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>A Sprite named after the file when Resources/&lt;path&gt;.png lies beside the program, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            systemTypeInstance == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
                ? new Sprite { name = Path.GetFileName(path) } : null;
    }

    public struct LayerMask
    {
        static List<string> layers;
        int mask;

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int m) => new LayerMask { mask = m };

        /// <summary>The layer's index in the TagManager settings beside the program; -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith("-"))
                .Select(l => l.Trim().TrimStart('-').Trim()).ToList();
            return layers.IndexOf(layerName);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A circle about the object's position.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => Vector3.Distance(c.transform.position, point) <= radius + c.radius).ToArray();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
