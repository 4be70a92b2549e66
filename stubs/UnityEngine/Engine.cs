// Stand-in for the Unity engine's player loop: the host places the scene with Load and calls Frame
// 60 times a game second. Awake/OnEnable run when an object first becomes active, Start before its
// first Update, then each frame OnMouseDown, Update, coroutines, Invoke calls and OnGUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal float m_wakeAt;
        internal int m_frame;
        internal string m_method;
    }

    public sealed class WaitForSeconds
    {
        internal float m_seconds;
        public WaitForSeconds(float _seconds) { m_seconds = _seconds; }
    }

    public static class Engine
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Coroutine> s_routines = new List<Coroutine>();
        private static readonly List<Coroutine> s_invokes = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>Where log, sound, url, plugin and dialog lines go.</summary>
        public static TextWriter Out = Console.Out;
        public static bool HasQuit { get; private set; }

        public static void Print(string _line) { Out.WriteLine(_line); }

        /// <summary>Unloads everything, as a new run of the program would start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) Remove(go);
            s_routines.Clear();
            s_invokes.Clear();
            Time.frameCount = 0;
            Input.SetMouse(Vector3.zero, false);
            Input.EndFrame();
            PlayerPrefs.Reload();
            Resources.Clear();
            HasQuit = false;
        }

        /// <summary>Places objects built by the host into the scene, as a scene file would.</summary>
        public static void Load(params GameObject[] _roots)
        {
            foreach (GameObject go in _roots) Place(go);
            foreach (GameObject go in _roots) Activated(go);
        }

        private static void Place(GameObject _go)
        {
            _go.m_live = true;
            s_objects.Add(_go);
            foreach (Transform child in _go.transform.m_children) Place(child.gameObject);
        }

        internal static void Activated(GameObject _go)
        {
            if (!_go.m_live || !_go.activeInHierarchy) return;
            foreach (Component c in _go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (!mb.m_awoken)
                {
                    mb.m_awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (Transform child in _go.transform.m_children.ToArray()) Activated(child.gameObject);
        }

        internal static void Remove(GameObject _go)
        {
            foreach (Transform child in _go.transform.m_children.ToArray()) Remove(child.gameObject);
            _go.transform.SetParent(null);
            _go.m_destroyed = true;
            foreach (Component c in _go.m_components) c.m_destroyed = true;
            s_objects.Remove(_go);
        }

        internal static GameObject Copy(GameObject _original, Vector3 _position, Quaternion _rotation)
        {
            GameObject go = Copy(_original);
            go.transform.position = _position;
            go.transform.rotation = _rotation;
            return go;
        }

        /// <summary>
        /// Deep copy of the object and its children, placed in the scene; references inside the
        /// copied tree point at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject _original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject go = CopyTree(_original, map);
            go.name = _original.name + "(Clone)";
            foreach (Object copy in map.Values)
            {
                for (Type t = copy.GetType(); copy is Component && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(copy) is Object v && map.TryGetValue(v, out Object nv))
                            f.SetValue(copy, nv);
                    }
                }
            }
            Place(go);
            Activated(go);
            return go;
        }

        private static GameObject CopyTree(GameObject _original, Dictionary<Object, Object> _map)
        {
            GameObject go = new GameObject { name = _original.name, tag = _original.tag, layer = _original.layer, m_activeSelf = _original.m_activeSelf };
            _map[_original] = go;
            foreach (Component c in _original.m_components)
            {
                Component copy = (Component)c.ShallowCopy();
                if (copy is MonoBehaviour mb) mb.m_awoken = mb.m_started = false;
                if (copy is Transform t)
                {
                    t.m_parent = null;
                    t.m_children = new List<Transform>();
                }
                _map[c] = copy;
                go.Attach(copy);
            }
            foreach (Transform child in _original.transform.m_children)
                CopyTree(child.gameObject, _map).transform.SetParent(go.transform);
            return go;
        }

        internal static Coroutine StartRoutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            Coroutine co = new Coroutine { m_owner = _owner, m_routine = _routine };
            if (Step(co)) s_routines.Add(co);
            return co;
        }

        private static bool Step(Coroutine _co)
        {
            if (!_co.m_routine.MoveNext()) return false;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
            // nested coroutine or IEnumerator, resumes the coroutine on the next frame. Unity
            // instead waits for a yielded coroutine to finish.
            WaitForSeconds wait = _co.m_routine.Current as WaitForSeconds;
            _co.m_wakeAt = Time.time + (wait == null ? 0f : wait.m_seconds);
            _co.m_frame = Time.frameCount;
            return true;
        }

        internal static void Schedule(MonoBehaviour _owner, string _methodName, float _delay)
        {
            s_invokes.Add(new Coroutine { m_owner = _owner, m_wakeAt = Time.time + _delay, m_method = _methodName });
        }

        private static MethodInfo FindMethod(Type _type, string _name, int _paramCount)
        {
            string key = _type.FullName + "." + _name + "/" + _paramCount;
            if (!s_methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = _type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == _name && m.GetParameters().Length == _paramCount) found = m;
                }
                s_methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls the method of that name and argument count, if the behaviour has one.</summary>
        internal static bool Call(MonoBehaviour _mb, string _name, params object[] _args)
        {
            MethodInfo m = FindMethod(_mb.GetType(), _name, _args.Length);
            if (m == null) return false;
            m.Invoke(_mb, BindingFlags.DoNotWrapExceptions, null, _args, null);
            return true;
        }

        /// <summary>The components of that type on the active objects of the scene.</summary>
        internal static IEnumerable<T> Find<T>() where T : Component
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (c is T t) yield return t;
            }
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in Find<MonoBehaviour>())
                if (mb.m_awoken && mb.enabled) list.Add(mb);
            return list;
        }

        private static bool Alive(MonoBehaviour _mb)
        {
            return !_mb.m_destroyed && !_mb.gameObject.m_destroyed && _mb.gameObject.activeInHierarchy;
        }

        /// <summary>One frame of the player loop; Time advances by Time.deltaTime after it.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.m_started || !Alive(mb)) continue;
                mb.m_started = true;
                Call(mb, "Start");
            }
            if (Input.GetMouseButtonDown(0) && Camera.main != null)
            {
                Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (hit != null)
                    foreach (Component c in hit.gameObject.m_components.ToArray())
                        if (c is MonoBehaviour mb) Call(mb, "OnMouseDown");
            }
            foreach (MonoBehaviour mb in Running())
                if (mb.m_started && Alive(mb) && !HasQuit) Call(mb, "Update");
            foreach (Coroutine co in s_routines.ToArray())
            {
                if (!Alive(co.m_owner)) s_routines.Remove(co);
                else if (co.m_frame < Time.frameCount && Time.time >= co.m_wakeAt && !Step(co)) s_routines.Remove(co);
            }
            foreach (Coroutine inv in s_invokes.ToArray())
            {
                if (Time.time < inv.m_wakeAt) continue;
                s_invokes.Remove(inv);
                if (!inv.m_owner.m_destroyed) Call(inv.m_owner, inv.m_method);
            }
            GUI.BeginFrame();
            foreach (MonoBehaviour mb in Running())
                if (mb.m_started && Alive(mb)) Call(mb, "OnGUI");
            Input.EndFrame();
            Time.frameCount++;
        }

        /// <summary>Runs frames for that much game time, stopping early when the application quits.</summary>
        public static void Run(float _seconds)
        {
            int frames = (int)Math.Round(_seconds / Time.deltaTime);
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        /// <summary>The application sent to the background (true) and back (false).</summary>
        public static void Pause(bool _isPause)
        {
            foreach (MonoBehaviour mb in Running()) Call(mb, "OnApplicationPause", _isPause);
        }

        internal static void Quit()
        {
            PlayerPrefs.Save();
            HasQuit = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, where it is the measured length of the
        /// previous frame; Time.time follows as frameCount times deltaTime, so after 90 frames it
        /// reads 1.5.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static int frameCount { get; internal set; }
        public static float time { get { return frameCount * deltaTime; } }
    }

    /// <summary>
    /// Only Escape exists here, unlike Unity's KeyCode, which names every key.
    /// </summary>
    public enum KeyCode { Escape }

    /// <summary>Mouse and keys as the host sets them for the next frames.</summary>
    public static class Input
    {
        private static bool s_mouse;
        private static bool s_mousePrev;
        private static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(Vector3 _screenPosition, bool _pressed)
        {
            mousePosition = _screenPosition;
            s_mouse = _pressed;
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode _key) { s_keysDown.Add(_key); }

        public static bool GetMouseButton(int _button) { return _button == 0 && s_mouse; }
        public static bool GetMouseButtonDown(int _button) { return _button == 0 && s_mouse && !s_mousePrev; }
        public static bool GetKeyDown(KeyCode _key) { return s_keysDown.Contains(_key); }

        internal static void EndFrame()
        {
            s_mousePrev = s_mouse;
            s_keysDown.Clear();
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

    public static class Application
    {
        /// <summary>
        /// These are settable here so the host can choose them; in Unity, platform, identifier and
        /// systemLanguage are read-only and report the running device and build.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string identifier { get; set; } = string.Empty;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static void OpenURL(string _url) { Engine.Print("open url: " + _url); }

        /// <summary>Writes PlayerPrefs and ends the run.</summary>
        public static void Quit() { Engine.Quit(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 pixels, unlike Unity, which reports the size of the actual display
        /// or window; Camera's screen-to-world mapping uses these numbers.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Debug
    {
        public static void Log(object _message) { Engine.Print("log: " + _message); }
        /// <summary>
        /// Warnings and errors print with the same "log: " prefix as plain messages, unlike Unity,
        /// which marks each with its own log type.
        /// </summary>
        public static void LogWarning(object _message) { Log(_message); }
        public static void LogError(object _message) { Log(_message); }
    }

    /// <summary>
    /// Kept in a plain text file (one "key TAB value" line each) in the working directory, read at
    /// first use and written when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath = "playerprefs.txt";
        private static Dictionary<string, string> s_values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return s_values;
            }
        }

        public static int GetInt(string _key, int _defaultValue = 0)
        {
            return Values.TryGetValue(_key, out string v) && int.TryParse(v, out int i) ? i : _defaultValue;
        }

        public static void SetInt(string _key, int _value) { Values[_key] = _value.ToString(); }

        public static string GetString(string _key, string _defaultValue = "")
        {
            return Values.TryGetValue(_key, out string v) ? v : _defaultValue;
        }

        public static void SetString(string _key, string _value) { Values[_key] = _value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reload() { s_values = null; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string _text) { text = _text; }
        public string text { get; private set; }
    }

    /// <summary>Assets the host registers, else Resources/&lt;name&gt;.txt beside the program as a TextAsset.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static void Register(string _path, Object _asset) { s_assets[_path] = _asset; }

        internal static void Clear() { s_assets.Clear(); }

        public static Object Load(string _path)
        {
            if (s_assets.TryGetValue(_path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = _path } : null;
        }

        public static T Load<T>(string _path) where T : Object { return Load(_path) as T; }
    }
}
