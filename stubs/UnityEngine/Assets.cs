// Stand-in for UnityEngine's assets and their loading: TextAsset, Texture, AudioClip, AudioSource, Resources, Application (engine stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; Unity takes the length from the clip's audio data.
        /// </summary>
        public float length { get; internal set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        // A clip that does not loop stops after its length of game time.
        public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time;
        }

        public void Stop() { playing = false; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        // JsonData/x and ObjectPools: a TextAsset from the file; TexturePools/x: a blank Texture;
        // Musics/x: a blank AudioClip; ObjectPools/<...>/<Name>: a prefab holding the script named Name.
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found) && found) return found;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (path.StartsWith("ObjectPools/")) asset = MakePrefab(last);
            else if (path.StartsWith("TexturePools/")) asset = new Texture { name = last };
            else if (path.StartsWith("Musics/")) asset = new AudioClip { name = last };
            else asset = LoadText(path, last);
            if (asset != null) cache[path] = asset;
            return asset;
        }

        static TextAsset LoadText(string path, string last)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, last + ".*").OrderBy(f => f).FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = last };
        }

        static GameObject MakePrefab(string typeName)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) Debug.LogWarning("Resources: no script named " + typeName + "; the prefab is an empty object");
            return Engine.MakeTemplate(typeName, type);
        }

        // The host registers what a prefab file holds beyond blank placeholders (shaped before it is filled).
        public static Action<GameObject> prefabBuilder;

        /// <summary>
        /// Does nothing here; in Unity this frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static void UnloadUnusedAssets() { }

        internal static void Reset() => cache.Clear();
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Spanish, Unknown }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Assets";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string loadedLevelName { get; internal set; } = "";

        // The host registers how each scene is built.
        public static Action<string> levelBuilder;

        // Done at the end of the current frame (at once when called outside a frame).
        public static void LoadLevel(string name) => Engine.RequestLoad(name);

        /// <summary>
        /// Only logs here; Unity opens the address in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }
}
