// Stand-in for UnityEngine's PlayerPrefs: kept in a JSON file, written on every change (engine stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;

        // The file: the PLAYERPREFS environment variable, else playerprefs.json in the working directory.
        // Setting it reloads from that file.
        public static string path
        {
            // Unity's PlayerPrefs has no such property, and the platform chooses where it stores
            // its values.
            get { if (file == null) path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json"; return file; }
            set { file = value; Load(); }
        }

        static Dictionary<string, object> Values { get { if (values == null) _ = path; return values; } }

        static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }

        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
