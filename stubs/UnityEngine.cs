// Stand-in for the Unity engine (namespace UnityEngine): only the members that the game's scripts
// and the example call. There is no renderer, physics, audio device or input here: Engine holds the
// loaded scene and runs the lifecycle, frames, Invoke and coroutines; the example builds the scenes,
// runs frames and hands in the physics contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool IsDestroyed { get { return destroyed; } }

        static bool IsNull(Object o) { return (object)o == null || o.IsDestroyed; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unlike Unity, which clones the whole hierarchy and remaps references into it, this stub
        /// copies only the source object's own components, not its children. The copies are
        /// memberwise, so their references into the source still point at the source.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.tag = source.tag;
            clone.activeSelf = source.activeSelf;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in source.components.Skip(1))
                clone.components.Add(c.CloneFor(clone));
            Engine.Activate(clone);
            return original is GameObject ? (T)(object)clone : (T)(object)clone.components[source.components.IndexOf((Component)(object)original)];
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, calls OnDisable and OnDestroy, and
        /// takes the children with it, this stub marks only this object destroyed, at once and with
        /// no callbacks.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            Engine.objects.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool awake;

        // A new object joins the loaded scene, as in the engine.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This stub calls OnEnable when an object becomes active, but it calls nothing when one is
        /// deactivated, where Unity calls OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
        }

        /// <summary>
        /// Unlike Unity, which calls Awake and OnEnable inside AddComponent on an active object,
        /// this stub only attaches the component. Awake waits for Engine.Activate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Unlike Unity, whose default skips inactive objects, this stub checks no active state.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            return Engine.objects.Where(g => g.transform.parent == transform)
                .Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Unlike Unity, which by default logs an error when no script has the method, this stub
        /// does nothing in that case.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            T own = GetComponent<T>();
            return own != null || transform.parent == null ? own : transform.parent.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            Behaviour b = (Behaviour)base.CloneFor(owner);
            b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // The method runs by name after the given seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, wait = time });
        }

        // Runs to the first yield at once, as the engine does.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
            if (Engine.Resume(r))
                Engine.routines.Add(r);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// This stub keeps positions apart from the parent: setting the parent moves nothing, and
        /// moving a parent does not carry its children, unlike Unity.
        /// </summary>
        public Transform parent;

        // Turns the position by angle degrees about the axis through point.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // This stub changes only the position, unlike Unity, which also turns the rotation.
            double a = angle * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            double kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
            double vx = position.x - point.x, vy = position.y - point.y, vz = position.z - point.z;
            double dot = (kx * vx + ky * vy + kz * vz) * (1 - cos);
            position = new Vector3(
                (float)(point.x + vx * cos + (ky * vz - kz * vy) * sin + kx * dot),
                (float)(point.y + vy * cos + (kz * vx - kx * vz) * sin + ky * dot),
                (float)(point.z + vz * cos + (kx * vy - ky * vx) * sin + kz * dot));
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(value, max)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept in one small file beside the running program, so that it persists between runs.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unlike Unity's platform store, this stub keeps tab-separated lines of type, key and
        /// value, and each Set or Delete rewrites the whole file at once.
        /// </summary>
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, object> values = Load();

        static Dictionary<string, object> Load()
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            if (File.Exists(file))
                foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                    read[f[1]] = f[0] == "i" ? int.Parse(f[2]) : f[0] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
            return read;
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    // No device: the level asked for is kept so that it can be shown.
    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    // No browser: the address is printed and kept.
    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Camera : Behaviour { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    // No device: Play only marks the system as playing.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // No device: a source plays until Pause; a one-shot is kept as its clip and plays for the clip's
    // length of scaled time.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float oneShotLeft;
        bool looping;

        public bool isPlaying { get { return enabled && (looping || oneShotLeft > 0); } }

        public void Play() { looping = true; }
        public void Pause() { looping = false; oneShotLeft = 0; }

        public void PlayOneShot(AudioClip clip)
        {
            this.clip = clip;
            oneShotLeft = clip.length;
        }

        void Update() { oneShotLeft -= Time.deltaTime; }
    }

    public class AudioListener : Behaviour { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class SplatPrototype
    {
        public Texture2D texture;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
        public SplatPrototype[] splatPrototypes;
        float[,,] alphamaps = new float[0, 0, 0];

        public int alphamapWidth { get { return alphamaps.GetLength(1); } }
        public int alphamapHeight { get { return alphamaps.GetLength(0); } }

        /// <summary>
        /// This stub ignores x and y and replaces the whole map, unlike Unity, which writes the
        /// given block at that offset.
        /// </summary>
        public void SetAlphamaps(int x, int y, float[,,] map) { alphamaps = map; }

        // The [height, width, layers] part of the splat map that starts at cell (x, y).
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            int layers = alphamaps.GetLength(2);
            float[,,] part = new float[height, width, layers];
            for (int row = 0; row < height; row++)
                for (int col = 0; col < width; col++)
                    for (int n = 0; n < layers; n++)
                        part[row, col, n] = alphamaps[y + row, x + col, n];
            return part;
        }
    }

    public class Terrain : Component
    {
        public TerrainData terrainData;

        public static Terrain activeTerrain
        {
            get { return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Terrain>()).FirstOrDefault(t => t != null); }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    // No renderer: the boxes drawn in the last frame are kept so that they can be shown.
    public static class GUI
    {
        public static readonly List<string> boxes = new List<string>();
        public static void Box(Rect position, string text) { boxes.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // The host's side of the engine: the example registers the scene builders, loads scenes, runs
    // frames and hands in contacts through it.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator steps;
            public float wait;
            public bool realtime;
        }

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading, inFrame;
        static string pendingScene;

        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => g.activeInHierarchy); } }

        // A prefab is a source for Instantiate, not a scene object: not found, not updated.
        public static void Prefab(GameObject go) { objects.Remove(go); }

        // Replaces the scene's objects with those of the named scene; a load asked for during a
        // frame happens at its end.
        public static void Load(string name)
        {
            // Outside a frame, this stub swaps scenes at once. The old objects get no OnDisable or
            // OnDestroy, unlike Unity.
            pendingScene = name;
            if (inFrame)
                return;
            pendingScene = null;
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects = new List<GameObject>();
            routines = new List<Routine>();
            sceneName = name;
            loading = true;
            scenes[name]();
            loading = false;
            for (int i = 0; i < objects.Count; i++)
                if (!objects[i].awake)
                    Activate(objects[i]);
        }

        // Awake once, then OnEnable, for an object that is active in the scene, and its children.
        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy || !objects.Contains(go))
                return;
            List<MonoBehaviour> behaviours = go.components.OfType<MonoBehaviour>().ToList();
            if (!go.awake)
            {
                go.awake = true;
                behaviours.ForEach(b => Call(b, "Awake"));
            }
            behaviours.Where(b => b.enabled).ToList().ForEach(b => Call(b, "OnEnable"));
            objects.Where(g => g.transform.parent == go.transform).ToList().ForEach(Activate);
        }

        static List<Behaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
        }

        // Still started, enabled and active when its turn comes in the frame.
        static bool Running(Behaviour b)
        {
            return b.started && b.enabled && !b.IsDestroyed && b.gameObject.activeInHierarchy;
        }

        // One frame of dt seconds of real time.
        public static void Step(float dt)
        {
            inFrame = true;
            Time.deltaTime = dt * Time.timeScale;
            foreach (Behaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in Live().Where(Running))
                Call(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                r.wait -= r.realtime ? dt : Time.deltaTime;
                if (r.owner.IsDestroyed)
                    routines.Remove(r);
                else if (r.wait <= 0 && r.method != null)
                {
                    routines.Remove(r);
                    Call(r.owner, r.method);
                }
                else if (r.wait <= 0 && !Resume(r))
                    routines.Remove(r);
            }
            GUI.boxes.Clear();
            foreach (Behaviour b in Live().Where(Running))
                Call(b, "OnGUI");
            inFrame = false;
            if (pendingScene != null)
                Load(pendingScene);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        internal static bool Resume(Routine r)
        {
            if (!r.steps.MoveNext())
                return false;
            r.realtime = r.steps.Current is WaitForSecondsRealtime;
            r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : r.steps.Current is WaitForSecondsRealtime rt ? rt.seconds : 0;
            return true;
        }

        // A trigger or collision message reaches the scripts of both objects only when both are
        // active and neither's collider is disabled.
        public static bool Contact(string message, GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled)
                return false;
            bool collision = message.StartsWith("OnCollision");
            a.SendMessage(message, collision ? new Collision { gameObject = b } : (object)cb);
            b.SendMessage(message, collision ? new Collision { gameObject = a } : (object)ca);
            return true;
        }

        // Calls a lifecycle or message method by name, private ones included; an exception is
        // logged and the frame goes on, as in the engine.
        internal static void Call(Behaviour b, string name, params object[] args)
        {
            string key = b.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || b.IsDestroyed)
                return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Exception in " + key + ": " + e.InnerException);
            }
        }
    }
}
