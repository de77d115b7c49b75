// Stand-in for the Unity engine's services: Application, Time, Input, GUI, PlayerPrefs,
// Resources, Debug, SystemInfo, Screen, and the coroutine and asset types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal object Wait;
        internal float ResumeAt;
        internal int LastFrame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Routine = routine; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }

        public byte[] bytes { get; private set; }
        public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string loadedLevelName { get; internal set; } = "Menu";
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.QuitRequested = true;
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>Scenes are not written: the level loads empty, keeping what DontDestroyOnLoad kept.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            loadedLevelName = name;
            foreach (var go in Engine.SceneObjects().Where(g => g.transform.parent == null && !g.keep)) Engine.Destroy(go);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) { return Engine.clicks.Remove(text); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, while Unity stores
        /// PlayerPrefs on disk so that they survive a restart.
        /// </summary>
        private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return _ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { _ints[key] = value; }
        public static void DeleteAll() { _ints.Clear(); }
    }

    public static class Resources
    {
        /// <summary>Reads the file at that path, any extension, from the Resources folder beside the program.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This stub has a fixed default of 2048 that tests may set, where Unity reports the
        /// device's memory in megabytes.
        /// </summary>
        public static int systemMemorySize { get; set; } = 2048;
    }

    public static class Screen
    {
        /// <summary>
        /// This stub is fixed at 1280 unless set, where Unity gives the real screen or window width
        /// in pixels.
        /// </summary>
        public static int width { get; set; } = 1280;
    }
}
