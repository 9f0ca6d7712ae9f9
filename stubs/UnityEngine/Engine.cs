// Stand-in for Unity's engine core: objects, components, transforms, the frame loop, coroutines and
// scene loading, run headless by the host in example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Transform parent = null) => Engine.Clone(original, parent);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copy = Engine.Clone(original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        /// <summary>
        /// Only GameObjects are removed when their time comes. Unity also destroys a component
        /// passed here; a component given to this stub is left in place.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Sync(this);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Unity runs Awake and OnEnable at once on an active object. Here a component added
            // this way, or made by Instantiate, wakes only on the next Engine.Frame.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public UnityEngine.SceneManagement.Scene scene => new UnityEngine.SceneManagement.Scene { isLoaded = !Engine.unloading };
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set { on = value; Engine.Sync(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;
        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine; as in Unity,
        /// the routine runs to its first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => new Coroutine { owner = this, routine = routine }.Step();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform p;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => p;
            // Keeps world position and rotation but not scale, unlike Unity, which also keeps
            // world scale when the parent changes.
            set
            {
                var (pos, rot) = (position, rotation);
                Attach(value);
                position = pos;
                rotation = rot;
            }
        }
        internal void Attach(Transform value)
        {
            p?.children.Remove(this);
            p = value;
            p?.children.Add(this);
        }
        public Transform GetChild(int index) => children[index];
        internal Vector3 lossyScale => p is null ? localScale : Vector3.Scale(p.lossyScale, localScale);
        public Vector3 position
        {
            get => p is null ? localPosition : p.position + p.rotation * Vector3.Scale(p.lossyScale, localPosition);
            set
            {
                if (p is null) { localPosition = value; return; }
                var s = p.lossyScale;
                var v = Quaternion.Inverse(p.rotation) * (value - p.position);
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get => p is null ? localRotation : p.rotation * localRotation;
            set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame { }

    class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal bool endOfFrame;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e) { Engine.Log(e, owner, "coroutine"); return; }
            var wait = routine.Current as WaitForSeconds;
            endOfFrame = routine.Current is WaitForEndOfFrame;
            until = Engine.time + (wait != null ? wait.seconds : endOfFrame ? 0 : Time.deltaTime / 2);
            Engine.coroutines.Add(this);
        }
    }

    // The host's side of the engine: the frame loop, lifecycle messages and the build list of scenes.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<Action> scenes = new List<Action>();
        internal static List<(Object obj, double time)> destroys = new List<(Object, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int sceneToLoad = -1;
        internal static bool unloading;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Log(Exception e, Component c, string message)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            Console.WriteLine($"{e.GetType().Name} in {c.GetType().Name}.{message} on {c.name}: {e.Message}");
        }

        // Calls a message by name, private ones too; an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            var key = (mb.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Log(e, mb, message); }
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject go) => go.components.OfType<MonoBehaviour>();

        // OnEnable and OnDisable as awakened scripts become active-and-enabled or stop.
        internal static void Sync(GameObject go)
        {
            foreach (var mb in Scripts(go).ToArray())
            {
                bool want = go.activeInHierarchy && mb.on && !go.destroyed;
                if (!mb.awake || want == mb.live) continue;
                mb.live = want;
                Send(mb, want ? "OnEnable" : "OnDisable");
            }
            foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (var go in objects.ToArray())
                foreach (var mb in Scripts(go).ToArray())
                    if (!mb.awake && go.activeInHierarchy && !go.destroyed)
                    {
                        mb.awake = true;
                        Send(mb, "Awake");
                        Sync(go);
                    }
            var scripts = objects.SelectMany(Scripts).ToArray();
            foreach (var mb in scripts)
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // Runs once per frame here, whereas Unity runs FixedUpdate at its own fixed rate, zero
            // or more times a frame.
            Call(scripts, "FixedUpdate");
            Physics.Step();
            Call(scripts, "Update");
            RunCoroutines(false);
            Call(scripts, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroys.ToArray())
                if (d.time <= time + 1e-6)
                {
                    destroys.Remove(d);
                    if (d.obj is GameObject go) Kill(go);
                }
            if (sceneToLoad >= 0) LoadScene();
        }

        static void Call(MonoBehaviour[] scripts, string message)
        {
            foreach (var mb in scripts)
                if (mb.live && mb.started && !mb.gameObject.destroyed) Send(mb, message);
        }

        // Coroutines are dropped when their object is deactivated or destroyed.
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                var go = c.owner.gameObject;
                if (go.destroyed || !go.activeInHierarchy) coroutines.Remove(c);
                else if (c.endOfFrame == endOfFrame && c.until <= time + 1e-6)
                {
                    coroutines.Remove(c);
                    c.Step();
                }
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
            go.destroyed = true;
            Sync(go);
            foreach (var mb in Scripts(go).ToArray())
                if (mb.awake) Send(mb, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            go.transform.Attach(null);
            objects.Remove(go);
        }

        // Every object is destroyed while its scene reads as not loaded; what they make meanwhile is
        // left in the new scene, as in Unity. Then the scene's builder runs.
        static void LoadScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            unloading = true;
            foreach (var go in objects.Where(o => o.transform.parent is null).ToArray()) Kill(go);
            unloading = false;
            coroutines.Clear();
            destroys.Clear();
            Console.WriteLine("Loaded scene " + index);
            scenes[index]();
        }

        // Copies an object and its children with every field of every component; references into the
        // copied hierarchy, in arrays too, point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(original, parent, map);
            root.name = original.name + "(Clone)";
            // The clone's root is always made active, unlike Unity, where the copy of an inactive
            // object stays inactive.
            root.SetActive(true);
            foreach (var (from, to) in map)
                if (from is Component c && !(c is Transform)) CopyFields(c, (Component)to, map);
            return root;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, layer = o.layer };
            g.SetActive(o.activeSelf);
            map[o] = g;
            g.transform.Attach(parent);
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            map[o.transform] = g.transform;
            foreach (var c in o.components.Skip(1)) map[c] = g.AddComponent(c.GetType());
            foreach (var child in o.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Map(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).on = b.on;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (!(value is Object[] array)) return value;
            var result = (Object[])array.Clone();
            for (int i = 0; i < result.Length; i++) result[i] = (Object)Map(result[i], map);
            return result;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds every frame, unlike Unity, where deltaTime follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)Engine.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame, as Unity does.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }

    public struct Scene
    {
        public bool isLoaded;
    }
}
