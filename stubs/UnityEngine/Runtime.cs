/*
 * Stand-in for the Unity engine's services (UnityEngine): scenes, time and input, the animator,
 * touch ray casts, PlayerPrefs kept in a file in the data folder (setting GAME_DATA), data files
 * under Resources, WWW requests sent over real HTTP (setting GAME_SERVER points the scripts' server
 * address at this machine), audio that plays nothing, and the value types that the scripts use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        /// <summary>Set by Quit; the start stops reading commands then.</summary>
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// This stub always reports Android, whatever machine it runs on; Unity reports the
        /// platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                return Path.GetFullPath(string.IsNullOrEmpty(dir) ? "data" : dir);
            }
        }
        /// <summary>
        /// In Unity, Quit ends the player. This stub only saves PlayerPrefs, sets quitRequested and
        /// prints a line, and the process keeps running.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); quitRequested = true; Console.WriteLine("Application.Quit"); }
        /// <summary>
        /// Prints the URL instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Data
        {
            get { return data ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
        }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static string GetString(string key) { return Data.TryGetValue(key, out var v) ? v : ""; }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(Data));
        }
        internal static void Reload() { data = null; }
    }

    public static class Resources
    {
        /// <summary>Reads a data file copied beside the program under Resources/.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only text is read here, so any T that a TextAsset can't be cast to gives null. Unity
            // also loads sprites, textures and other asset types.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
        }
        /// <summary>
        /// Unloads nothing and returns an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class CanvasRenderer : Component { }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: it keeps whether it plays and whether it is muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>A tap or a key press that the start injects lasts one frame.</summary>
    public static class Input
    {
        static bool tapped;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) { return tapped && button == 0; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static void Tap(Vector3 at) { mousePosition = at; tapped = true; }
        public static void Press(KeyCode key) { keys.Add(key); }
        internal static void Clear() { tapped = false; keys.Clear(); }
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Never null in this stub; Unity gives null when no camera is tagged MainCamera.
        /// </summary>
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// The ray starts at the screen point itself and points along +z. Unity projects the point
        /// through the camera into world space.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public static class Physics
    {
        /// <summary>Hits the first active collider whose box holds the ray's origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            // Unity casts along the direction and returns the nearest hit. This stub ignores the
            // direction and z, and it takes the first collider, in object order, whose box holds
            // the origin in x and y.
            hit = new RaycastHit();
            foreach (var go in Engine.objects.Where(o => o.activeInHierarchy))
                foreach (var c in go.components.OfType<Collider>())
                {
                    Vector3 p = c.transform.position;
                    if (Math.Abs(origin.x - p.x) <= c.size.x / 2 && Math.Abs(origin.y - p.y) <= c.size.y / 2)
                    {
                        hit.collider = c;
                        return true;
                    }
                }
            return false;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>
    /// Plays named states of a length. A state's events send a method's name to the object's scripts
    /// at their time; a state that ends without looping goes back to the first state added.
    /// </summary>
    public class Animator : Behaviour
    {
        class State { public string name; public float length; public bool loop; public (float at, string method)[] events; }
        readonly List<State> states = new List<State>();
        State current;
        float time;
        int version;
        public float speed = 1f;

        public void AddState(string name, float length, bool loop, params (float at, string method)[] events)
        {
            states.Add(new State { name = name, length = length, loop = loop, events = events });
            current ??= states[0];
        }

        public void SetTrigger(string name)
        {
            State s = states.Find(x => x.name == name);
            if (s != null) Play(s);
        }

        void Play(State s) { current = s; time = 0; version++; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(current?.name); }
        /// <summary>The state playing, which the start shows.</summary>
        public string state { get { return current?.name; } }

        internal void Step(float deltaTime)
        {
            if (current == null) return;
            float from = time;
            time += deltaTime * speed;
            int v = version;
            foreach (var e in current.events)
                if (e.at > from && e.at <= time)
                {
                    gameObject.SendMessage(e.method);
                    if (v != version || destroyed) return;
                }
            if (time >= current.length)
            {
                if (current.loop) time -= current.length;
                else Play(states[0]);
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    /// <summary>
    /// Sends its request when made and waits for the answer (10 s at most): a POST with a form, a GET
    /// without. GAME_SERVER, when set, replaces the scheme and host of the URL.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] bytes = new byte[0];
        public string text { get; private set; } = "";
        public string error { get; private set; }
        /// <summary>
        /// Always true, because the constructor blocks until the answer or an error arrives;
        /// Unity's WWW runs in the background and finishes later.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (!string.IsNullOrEmpty(server)) url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                HttpResponseMessage answer = form == null ? http.GetAsync(url).Result
                    : http.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                bytes = answer.Content.ReadAsByteArrayAsync().Result;
                if (answer.IsSuccessStatusCode) text = Encoding.UTF8.GetString(bytes);
                else error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        /// <summary>A PNG's size, read from its header; 8 x 8 for anything else, as the engine does.</summary>
        public Texture2D texture
        {
            get
            {
                bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                return png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
            }
        }

        int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

        public void Dispose() { }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loads a scene at the end of the frame with the builder that the start registered for it.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;
        static string active;
        static AsyncOperation operation;

        public static void Register(string name, Action builder) { builders[name] = builder; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return operation = new AsyncOperation();
        }

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (var go in Engine.objects.ToList())
                if (go.transform.parent == null && !go.kept) Object.Destroy(go);
            active = name;
            Engine.Build(builders[name]);
            operation.isDone = true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
