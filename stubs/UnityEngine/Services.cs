// Stand-in for Unity's static services (log, random, time, input, screen, application, saved settings,
// resources, scenes): only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }

        public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>As Unity's: the upper bound is excluded, and reversed or equal bounds never throw.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return random.Next(min, max);
            return min > max ? random.Next(max + 1, min + 1) : min;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? pressed;

        /// <summary>Set by the start, which stands in for the pointer.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>The start presses a key: GetKeyDown sees it in the next frame only.</summary>
        public static void PressKey(KeyCode key) { pressed = key; }

        public static bool GetKeyDown(KeyCode key) { return pressed == key; }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardGame");

        /// <summary>A folder on this machine; tests point it at a temporary one.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set { path = value; }
        }

        public static void Quit() { Engine.Quit = true; }
    }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath, so they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs;
        static string file;

        static Dictionary<string, int> Prefs()
        {
            string current = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (current != file)
            {
                file = current;
                prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
            }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs().TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value)
        {
            Prefs()[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll()
        {
            Prefs().Clear();
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    /// <summary>Text reads Resources/PATH.json beside the build; sprites and clips are blank placeholders named by
    /// their path (no art is shipped); a GameObject is a prefab that the start registered.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"))) as T;
            }
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab = new GameObject(Path.GetFileName(path)) { prefab = Engine.prefabs[path] };
                Engine.roots.Remove(prefab);
                return prefab as T;
            }
            T placeholder = (T)Activator.CreateInstance(typeof(T));
            placeholder.name = path;
            return placeholder;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The named scene replaces the current one at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { Engine.nextScene = sceneName; }
    }
}
