// Stand-in for the Unity engine (not Unity's code): time, input, scenes, resources, JSON, the
// application and the log, each as plain as src/ needs it. The host sets the input for each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        static double time;
        public static float timeScale = 1;
        public const float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        internal static double now => time;

        internal static void Advance()
        {
            deltaTime = fixedDeltaTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { LeftControl }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>(), down = new HashSet<string>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host: what is held from the next frame on, until the next call.</summary>
        public static void Hold(IEnumerable<string> buttons = null, IEnumerable<KeyCode> keysHeld = null, float horizontal = 0, float vertical = 0)
        {
            held = new HashSet<string>(buttons ?? Enumerable.Empty<string>());
            keys = new HashSet<KeyCode>(keysHeld ?? Enumerable.Empty<KeyCode>());
            axes["Horizontal"] = horizontal;
            axes["Vertical"] = vertical;
        }

        internal static void BeginFrame() => down = new HashSet<string>(held.Except(before));
        internal static void EndFrame() => before = new HashSet<string>(held);

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        /// <summary>True only in the first frame the button is held.</summary>
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool anyKey => held.Count > 0 || keys.Count > 0 || axes.Values.Any(v => v != 0);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    public static class Application
    {
        /// <summary>Where the save goes; the host may point it elsewhere.</summary>
        static string dataPath = Path.Combine(Path.GetTempPath(), "platformer");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
        internal static bool quit;

        /// <summary>True once the game has asked to quit; the host stops stepping.</summary>
        public static bool hasQuit => quit;

        public static void Quit() => quit = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host: registers an asset under a name; a GameObject becomes a prefab.</summary>
        public static void Register(string name, Object asset)
        {
            if (asset is GameObject g) Engine.Prefab(g);
            assets[name] = asset;
        }

        /// <summary>A registered asset, else a text file under Resources/ beside the program (any extension).</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object found)) return found;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }
    }

    /// <summary>Unity's JSON rules handed on to Newtonsoft.Json: public and [SerializeField] fields only.</summary>
    public static class JsonUtility
    {
        class Fields : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var list = new List<JsonProperty>();
                foreach (FieldInfo f in Engine.SerializedFields(type))
                {
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = p.Writable = true;
                    list.Add(p);
                }
                return list;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json)
        {
            try { return JsonConvert.DeserializeObject<T>(json, settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.sceneCount;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => UnityEngine.Input.GetButton(name);
    }
}
