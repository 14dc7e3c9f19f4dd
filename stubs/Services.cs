// Stand-in for the Unity engine's services: Time, Input, Resources, PlayerPrefs, Debug and the IMGUI
// button; and for Social, whose leaderboard is the Play Games service's (a sign-in service, not
// rebuilt): it keeps the best score of each board while the program runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow
    }

    /// <summary>
    /// What the host holds: keys, and a finger at a screen point as mouse button 0.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Vector3? touch;

        public static Vector3 mousePosition => touch ?? Vector3.zero;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && touch.HasValue;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// True in the frame in which the host clicks this label.
        /// </summary>
        public static bool Button(string text)
        {
            if (text != Engine.clickedLabel)
            {
                return false;
            }
            Engine.labelDrawn = true;
            return true;
        }
    }

    /// <summary>
    /// Ints kept in a plain file beside the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>
    /// Loads Resources/PATH.json beside the program into the ScriptableObject type named like the
    /// file, as JsonUtility fills public and [SerializeField] fields; enums are numbers and a clip is
    /// the name of a blank clip.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                string typeName = Path.GetFileName(path);
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"));
                asset = (Object)Read(type, JsonDocument.Parse(json).RootElement);
                asset.name = typeName;
                assets[path] = asset;
            }
            return asset;
        }

        static object Read(Type type, JsonElement json)
        {
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(json.GetString());
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, json.GetInt32());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(json.GetDouble(), type);
            }
            if (type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray())
                {
                    list.Add(Read(type.GetGenericArguments()[0], item));
                }
                return list;
            }
            object obj = Activator.CreateInstance(type, true);
            foreach (FieldInfo field in Engine.SerializedFields(type))
            {
                if (json.TryGetProperty(field.Name, out JsonElement value))
                {
                    field.SetValue(obj, Read(field.FieldType, value));
                }
            }
            Engine.InitSerialized(obj);
            return obj;
        }
    }

    public static class Social
    {
        internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out long best) || score > best)
            {
                boards[board] = score;
            }
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log(boards.Count == 0 ? "Leaderboard: no scores yet" : string.Join("\n", boards.Select(b => "Leaderboard " + b.Key + ": best score " + b.Value)));
        }
    }
}
