// Stand-in for the Unity engine (not Unity's code): the player loop that runs a scene, time,
// PlayerPrefs kept in a file, random numbers, the log and quitting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// What Unity's player does with a loaded scene. The host that builds the scene (the start, the
    /// tests) wires the fields first, then calls Play and runs Frames.
    /// </summary>
    public static class Engine
    {
        public const float FrameSeconds = 1.0f / 60;
        public static bool QuitRequested;
        internal static bool playing;
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>Drops the scene and starts time again.</summary>
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            invokes.Clear();
            playing = QuitRequested = false;
            Time.timeScale = 1;
            Time.time = 0;
        }

        /// <summary>The scene starts: Awake then OnEnable on the scripts of every active object.</summary>
        public static void Play()
        {
            playing = true;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Wake(g);
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                b.Call("Awake");
            }
            if (b.enabled) b.Call("OnEnable");
        }

        /// <summary>
        /// One frame: due Invokes, then Update, with Start before a script's first Update. Scripts
        /// added during the frame start at its end, before anything can touch them.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.target.gameObject.destroyed) i.target.Call(i.method);
            }
            StartNew();
            foreach (MonoBehaviour b in Running())
                if (b.started && Live(b)) b.Call("Update");
            StartNew();
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in Running())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
        }

        static List<MonoBehaviour> Running()
        {
            return GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live).ToList();
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
    }

    /// <summary>Int preferences, written through to a file so that the next start finds them.</summary>
    public static class PlayerPrefs
    {
        private static string filePath = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        /// <summary>Where they are kept (stand-in only): the tests keep their own.</summary>
        public static string FilePath
        {
            get { return filePath; }
            set { filePath = value; prefs = null; }
        }

        private static Dictionary<string, int> Prefs
        {
            get
            {
                return prefs ??= File.Exists(filePath)
                    ? File.ReadAllLines(filePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key)
        {
            return Prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(filePath, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
