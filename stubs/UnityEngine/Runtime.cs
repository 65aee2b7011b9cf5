/*
 * Stand-in for the Unity engine's runtime services: Time, Input, Screen, Cursor, Application,
 * PlayerPrefs, Resources, WWW (http through HttpClient, file:// from disk or a registered stage
 * bundle), AssetBundle, QualitySettings, SystemInfo, RenderSettings, Debug and Gizmos. The values
 * a host gives (keys, platform, start parameters) are set through StandIn.EngineHost.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Space, C, F, P, R }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return EngineHost.keysHeld.Contains(key); }
        public static bool GetKey(string name) { return GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
        public static bool anyKey { get { return EngineHost.keysHeld.Count > 0; } }

        /// <summary>
        /// An axis the host has not set gives 0 here, where Unity reports an error for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return EngineHost.axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetMouseButton(int button) { return EngineHost.mouseHeld.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return EngineHost.mouseUp.Contains(button); }
        public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
        public static Vector3 acceleration { get { return EngineHost.acceleration; } }
        public static Touch[] touches { get { return EngineHost.touches.ToArray(); } }
        public static int touchCount { get { return EngineHost.touches.Count; } }
    }

    public static class Screen
    {
        public static int width { get { return EngineHost.screenWidth; } }
        public static int height { get { return EngineHost.screenHeight; } }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>The texture last set; null is the default cursor.</summary>
        public static Texture2D current { get; private set; }

        /// <summary>
        /// Only the texture is stored, and the hotspot and mode are ignored, unlike Unity, which
        /// applies them to the shown cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { current = texture; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage { English, French, German, Hungarian, Unknown }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        public static RuntimePlatform platform { get { return EngineHost.platform; } }
        public static bool isEditor { get { return EngineHost.isEditor; } }
        public static string srcValue { get { return EngineHost.srcValue; } }
        public static string dataPath { get { return EngineHost.dataPath; } }
        public static SystemLanguage systemLanguage { get { return EngineHost.systemLanguage; } }
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

        /// <summary>Replaces the scene with the registered one at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            EngineHost.levelsLoaded.Add(name);
            EngineHost.pendingLevel = name;
        }

        /// <summary>Adds the registered scene on the next frame.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            EngineHost.levelsLoaded.Add(name);
            AsyncOperation operation = new AsyncOperation();
            operation.load = () => EngineHost.BuildScene(name);
            EngineHost.pendingOperations.Add(operation);
            return operation;
        }

        public static void OpenURL(string url) { EngineHost.openedUrls.Add(url); }
    }

    /// <summary>Ints, floats and strings are kept apart: GetFloat does not read an int.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// The three tables live in memory for the process only, unlike Unity, which stores the
        /// prefs on disk.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static bool HasKey(string key) { return ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            ints.Remove(key);
            floats.Remove(key);
            strings.Remove(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
            strings.Clear();
        }

        static void Set<T>(Dictionary<string, T> table, string key, T value)
        {
            DeleteKey(key);
            table[key] = value;
        }

        static T Get<T>(Dictionary<string, T> table, string key, T defaultValue)
        {
            T value;
            return table.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(ints, key, value); }
        public static void SetFloat(string key, float value) { Set(floats, key, value); }
        public static void SetString(string key, string value) { Set(strings, key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(strings, key, defaultValue); }
    }

    public static class Resources
    {
        /// <summary>A picture file at that path under dataPath/Resources gives a Texture2D named after it.</summary>
        public static Object Load(string path)
        {
            // Any file with that name, whatever its extension, gives a blank 1x1 texture here,
            // where Unity loads the real asset of its own type.
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                Texture2D texture = new Texture2D(1, 1);
                texture.name = Path.GetFileNameWithoutExtension(file);
                return texture;
            }
            return null;
        }

        /// <summary>
        /// Nothing is freed here, and the operation is done at once.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset;

        /// <summary>
        /// The body is empty, so nothing is freed here, unlike Unity.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW : IDisposable
    {
        readonly Task<HttpResponseMessage> request;
        readonly Func<GameObject> bundle;
        internal float bundleProgress;
        byte[] body;
        string failure;
        bool finished;
        AssetBundle loadedBundle;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                // A new client per request takes up HttpClient.DefaultProxy (http_proxy) as it is now.
                request = new HttpClient().GetAsync(url);
                EngineHost.pendingRequests.Add(request);
                return;
            }
            string path = url.Substring(url.IndexOf("file://") < 0 ? 0 : url.IndexOf("file://") + 7);
            if (EngineHost.bundles.TryGetValue(Path.GetFileName(path), out bundle))
            {
                EngineHost.downloads.Add(this);
                return;
            }
            if (File.Exists(path)) body = File.ReadAllBytes(path);
            else failure = "Couldn't open file " + path;
            finished = true;
        }

        void Finish()
        {
            if (finished || request == null || !request.IsCompleted) return;
            finished = true;
            if (request.IsFaulted)
            {
                failure = request.Exception.GetBaseException().Message;
                return;
            }
            HttpResponseMessage response = request.Result;
            body = response.Content.ReadAsByteArrayAsync().Result;
            if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
        }

        public bool isDone
        {
            get
            {
                if (bundle != null) return bundleProgress >= 1f;
                Finish();
                return finished;
            }
        }

        public float progress { get { return bundle != null ? Math.Min(bundleProgress, 1f) : (isDone ? 1f : 0f); } }

        public string error { get { return isDone ? failure : null; } }

        public byte[] bytes { get { return isDone ? body : null; } }

        public string text { get { return isDone && body != null ? System.Text.Encoding.UTF8.GetString(body) : string.Empty; } }

        /// <summary>
        /// The result is always a blank 1x1 texture named after the url, not the decoded image
        /// Unity gives.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (!isDone || failure != null || body == null || body.Length == 0) return null;
                Texture2D result = new Texture2D(1, 1);
                result.name = Path.GetFileNameWithoutExtension(url);
                return result;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (loadedBundle == null && bundle != null && isDone)
                {
                    loadedBundle = new AssetBundle();
                    loadedBundle.mainAsset = EngineHost.BuildAsset(bundle);
                }
                return loadedBundle;
            }
        }

        /// <summary>
        /// An empty clip named after the url comes back at once, whether or not the download has
        /// finished.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = Path.GetFileNameWithoutExtension(url);
            return clip;
        }

        public void Dispose() { }
    }

    public static class QualitySettings
    {
        public static string[] names = new string[] { "TWM Mobile", "TWM Rallye" };
        public static int level;

        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The name is fixed here, where Unity reports the real device.
        /// </summary>
        public static string deviceModel { get { return "StandIn"; } }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static float flareStrength;
        public static Color fogColor;
        public static float fogDensity;
        public static float fogEndDistance;
        public static float fogStartDistance;
        public static float haloStrength;
        public static Material skybox;
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Write("", message); }
        public static void LogWarning(object message) { EngineHost.Write("Warning: ", message); }
        public static void LogError(object message) { EngineHost.Write("Error: ", message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
