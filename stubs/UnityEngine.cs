// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement).
// The engine cannot be had here and is not rebuilt: this holds only the members the game's scripts call, with the
// engine's rules for messages, scenes, cloning, coroutines and saving, on simulated time. Nothing is drawn, played
// or simulated: renderer, audio and physics parts keep what they are given. Engine lets the example drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

#pragma warning disable CS0660, CS0661 // Object keeps reference equality in collections, as Unity's does.
namespace UnityEngine
{
    /// <summary>Plays the engine's part: frames, the scenes it can load, released keys and quitting.</summary>
    public static class Engine
    {
        /// <summary>Real seconds each frame adds; game time adds Step × Time.timeScale.</summary>
        public const double Step = 0.02;
        internal static readonly List<GameObject> roots = new();
        internal static readonly Dictionary<string, Action> scenes = new();
        internal static readonly List<Routine> routines = new();
        internal static int building, frame;
        internal static double time, realtime;
        internal static string pendingScene;
        internal static KeyCode? pendingKey, keyUp;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new();

        public static IReadOnlyList<GameObject> Roots => roots;
        public static bool HasQuit { get; internal set; }
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void ReleaseKey(KeyCode key) => pendingKey = key;

        public static void Frame()
        {
            frame++;
            realtime += Step;
            time += Step * Time.timeScale;
            keyUp = pendingKey;
            pendingKey = null;
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
            var all = roots.ToArray().SelectMany(r => r.GetComponentsInChildren()).OfType<MonoBehaviour>().ToArray();
            foreach (var m in all.Where(m => m.live && !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (var m in all.Where(m => m.live && m.started))
            {
                Send(m, "Update");
            }
            foreach (var r in routines.ToArray().Where(routines.Contains))
            {
                r.Tick();
            }
            keyUp = null;
        }

        /// <summary>Forgets every object, scene, coroutine and listener, and rereads PlayerPrefs from its file.</summary>
        public static void Reset()
        {
            foreach (var c in roots.SelectMany(r => r.GetComponentsInChildren()))
            {
                c.destroyed = c.gameObject.destroyed = true;
            }
            roots.Clear();
            scenes.Clear();
            routines.Clear();
            frame = 0;
            time = realtime = 0;
            pendingScene = null;
            pendingKey = keyUp = null;
            HasQuit = false;
            Time.timeScale = 1;
            SceneManager.Clear();
            PlayerPrefs.prefs = null;
            Random.rng = new System.Random(0);
        }

        static void Load(string name)
        {
            foreach (var go in roots.Where(r => !r.keep).ToArray())
            {
                Kill(go);
            }
            building++;
            try { scenes[name](); }
            finally { building--; }
            foreach (var go in roots.ToArray())
            {
                Refresh(go);
            }
            SceneManager.Loaded(name);
        }

        /// <summary>Calls the message on the most-derived declaration of a method of that name, private ones included.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            if (c is not MonoBehaviour m || c.destroyed)
            {
                return;
            }
            if (!messages.TryGetValue((c.GetType(), name), out var method))
            {
                for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                }
                messages[(c.GetType(), name)] = method;
            }
            if (method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
            {
                m.StartCoroutine(routine);
            }
        }

        /// <summary>Brings a component up to date: Awake once it is active in the hierarchy, then OnEnable or OnDisable.</summary>
        internal static void Wake(Component c)
        {
            if (building > 0 || c.destroyed)
            {
                return;
            }
            var active = c.gameObject.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            var live = active && c.awoken && !c.destroyed && (c is not Behaviour b || b.enabled);
            if (live != c.live)
            {
                c.live = live;
                Send(c, live ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                routines.RemoveAll(r => r.owner == c);
            }
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                Wake(c);
            }
            foreach (var t in go.transform.children.ToArray())
            {
                Refresh(t.gameObject);
            }
        }

        internal static void Kill(Component c)
        {
            if (c.live)
            {
                c.live = false;
                Send(c, "OnDisable");
            }
            if (c.awoken)
            {
                Send(c, "OnDestroy");
            }
            c.destroyed = true;
            routines.RemoveAll(r => r.owner == c);
        }

        internal static void Kill(GameObject go)
        {
            foreach (var t in go.transform.children.ToArray())
            {
                Kill(t.gameObject);
            }
            foreach (var c in go.components)
            {
                Kill(c);
            }
            go.destroyed = true;
            go.transform.Detach();
        }

        /// <summary>Copies a hierarchy; map takes each original object, transform and component to its copy.</summary>
        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.activeSelf = original.activeSelf;
            go.transform.position = original.transform.position;
            go.transform.localScale = original.transform.localScale;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Skip(1))
            {
                map[c] = go.Add(c.GetType());
            }
            foreach (var t in original.transform.children)
            {
                Clone(t.gameObject, map).transform.SetParent(go.transform);
            }
            return go;
        }

        /// <summary>Copies fields; references into the copied hierarchy point at the copies; runtime listeners are not copied.</summary>
        internal static void CopyFields(Dictionary<Object, Object> map)
        {
            object Remap(object v)
            {
                switch (v)
                {
                    case Object o:
                        return map.TryGetValue(o, out var copy) ? copy : o;
                    case Object[] array:
                        var copies = (Object[])array.Clone();
                        for (int i = 0; i < copies.Length; i++)
                        {
                            copies[i] = (Object)Remap(copies[i]);
                        }
                        return copies;
                    case UnityEvent:
                        return new UnityEvent();
                    default:
                        return v;
                }
            }
            foreach (var (from, to) in map.Where(p => p.Key is Component && p.Key is not Transform))
            {
                for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(to, Remap(f.GetValue(from)));
                    }
                }
            }
        }

        /// <summary>The engine serializes public and [SerializeField] fields that are not [NonSerialized].</summary>
        internal static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute));

        /// <summary>As the engine's serializer does, gives empty serialized arrays, lists, events and [Serializable] classes.</summary>
        internal static void InitFields(object o)
        {
            foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var t = f.FieldType;
                if (f.GetValue(o) != null || !Serialized(f))
                {
                    continue;
                }
                if (t.IsArray)
                {
                    f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t == typeof(UnityEvent) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null && !t.IsSubclassOf(typeof(Object)))
                {
                    var v = Activator.CreateInstance(t);
                    InitFields(v);
                    f.SetValue(o, v);
                }
            }
        }

        internal sealed class Routine
        {
            internal readonly MonoBehaviour owner;
            readonly IEnumerator body;
            int yieldFrame;
            double until = -1;
            bool real;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
                routines.Add(this);
                Resume();
            }

            internal void Tick()
            {
                if (until < 0 ? frame > yieldFrame : (real ? realtime : time) >= until - 1e-9)
                {
                    Resume();
                }
            }

            void Resume()
            {
                if (!body.MoveNext())
                {
                    routines.Remove(this);
                    return;
                }
                yieldFrame = frame;
                (until, real) = body.Current switch
                {
                    WaitForSeconds w => (time + w.seconds, false),
                    WaitForSecondsRealtime w => (realtime + w.seconds, true),
                    _ => (-1d, false),
                };
            }
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.building++;
            var copy = Engine.Clone(original as GameObject ?? (original as Component).gameObject, map);
            Engine.building--;
            copy.name += "(Clone)";
            // Every instance field of each copied component is copied here, private and
            // unserialized ones too. Unity's Instantiate copies only serialized data and leaves
            // the rest at defaults.
            Engine.CopyFields(map);
            Engine.Refresh(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Destroy acts at once here and removes a component from its object immediately. In Unity,
        /// destruction is delayed until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                Engine.Kill(go);
            }
            else if (obj is Component c && !c.destroyed)
            {
                Engine.Kill(c);
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? (target as Component).gameObject).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool keep;
        /// <summary>
        /// Any string can be set as a tag in this stub. Unity throws when a tag is not defined in
        /// its tag manager.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.roots.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(r.m_Type0.IsInstanceOfType))
                {
                    AddComponent(r.m_Type0);
                }
            }
            var c = Add(type);
            Engine.Wake(c);
            return c;
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Engine.InitFields(c);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>This object first, then its children depth first, inactive ones too.</summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren().OfType<T>().FirstOrDefault();
        /// <summary>
        /// Unity's GetComponentInChildren without includeInactive skips inactive objects. The
        /// public method above, built on this, does not skip them.
        /// </summary>
        internal IEnumerable<Component> GetComponentsInChildren() =>
            components.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.GetComponentsInChildren()));

        /// <summary>Calls the named method, with one argument, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method name that no component has is ignored here. Unity's default SendMessage
            // logs an error when no receiver exists.
            foreach (var c in components.ToArray())
            {
                Engine.Send(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => destroyed ? throw new MissingReferenceException($"The {GetType().Name} has been destroyed") : gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        /// <summary>
        /// Position is a plain field. Moving a parent does not move its children, unlike Unity's
        /// world position, which follows the parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        public Transform root => parent is null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            Detach();
            parent = p;
            if (p is null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            Engine.Refresh(gameObject);
        }

        internal void Detach()
        {
            if (parent is null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                Engine.Wake(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield at once; ends when this object is destroyed or deactivated.</summary>
        public void StartCoroutine(IEnumerator routine) => new Engine.Routine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float realtimeSinceStartup => (float)Engine.realtime;
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Quit only sets HasQuit, which ends the example's loop. Unity's Quit ends the player and
        /// is ignored in the editor.
        /// </summary>
        public static void Quit() => Engine.HasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        /// <summary>True during the one frame after the key was released.</summary>
        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public static class Random
    {
        internal static System.Random rng = new(0);
        /// <summary>Leaves out max.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>Includes max.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(int.MaxValue) / (double)(int.MaxValue - 1));
    }

    /// <summary>Kept in a file in the working directory, so what is saved lasts to the next run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Here only Save writes the file. Unity keeps prefs in platform storage and also writes
        /// them when the application quits.
        /// </summary>
        const string FileName = "PlayerPrefs.json";
        internal static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FileName))
            : new();

        public static string GetString(string key) => Prefs.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => File.WriteAllText(FileName, JsonConvert.SerializeObject(Prefs));
    }

    /// <summary>Public and [SerializeField] fields only; never properties, events, static or [NonSerialized] fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new()
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        /// <summary>Leaves the object as it is when json is empty.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json))
            {
                JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            }
        }

        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(Engine.Serialized)
                    .ToList<MemberInfo>();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 one => new(1, 1, 1);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[0];
        public Material material = new();
        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, value);
        }
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        public Vector3 GetPosition(int index) => points[index];
    }

    /// <summary>Keeps the calls it was given, in order.</summary>
    public class Animation : Behaviour
    {
        public readonly List<string> calls = new();
        /// <summary>
        /// Play records the call and always returns true. Unity's Play returns false when there is
        /// no clip to play.
        /// </summary>
        public bool Play() => Add("Play");
        public bool Play(string animation) => Add($"Play({animation})");
        bool Add(string call)
        {
            calls.Add(call);
            return true;
        }
    }

    /// <summary>Keeps the calls it was given, in order.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> calls = new();
        public void SetTrigger(string name) => calls.Add($"SetTrigger({name})");
        public void SetBool(string name, bool value) => calls.Add($"SetBool({name}, {value})");
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) => menuItem = itemName;
    }

    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads before the next frame; an unregistered name is an error.</summary>
        public static void LoadScene(string sceneName)
        {
            // An unknown scene throws here. Unity instead logs an error for a scene that is not in
            // the build.
            if (!Engine.scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException($"Scene '{sceneName}' is not registered");
            }
            Engine.pendingScene = sceneName;
        }

        internal static void Loaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        internal static void Clear() => sceneLoaded = null;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new();
    }
}
