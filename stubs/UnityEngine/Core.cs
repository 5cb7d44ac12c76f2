// Stand-in of the Unity engine's core (not Unity): objects, components, the hierarchy and Host,
// which does the engine's part for player/ (scenes, resources, frames, pointer and keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);

        public static void Destroy(Object obj)
        {
            // Delayed destruction is never carried out in edit mode.
            if (obj != null && Host.playing) Host.destroyQueue.Add(obj);
        }
        /// <summary>
        /// In this stub, neither DestroyImmediate nor Destroy calls OnDisable or OnDestroy on the
        /// destroyed behaviours. Unity calls both before the object goes.
        /// </summary>
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)memberwise.Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            Host.deferAwake++;
            GameObject root = Copy(source, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            if (parent != null) root.transform.SetParent(parent, worldPositionStays);
            foreach (Object o in map.Values.ToList())
                for (Type t = o.GetType(); o is Component && t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.FieldType.IsValueType && !f.IsInitOnly) f.SetValue(o, Remap(f.GetValue(o), map));
            Host.deferAwake--;
            Host.Wake(root);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                var copy = (Component)memberwise.Invoke(c, null);
                copy.awoken = copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
                Copy(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Events.UnityEventBase e) return e.Remap(map);
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, dontDestroy, active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live = Host.playing;
            if (live) Host.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, which calls OnEnable or OnDisable on the object's behaviours whenever it
        /// is activated or deactivated, this stub only wakes components that have not run Awake
        /// yet, and deactivation calls nothing.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && Host.deferAwake == 0) Host.Wake(this);
        }

        /// <summary>
        /// In this stub, GetComponent&lt;Transform&gt;() gives null, because the transform is kept
        /// apart from the components list. Unity returns the object's Transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!activeInHierarchy && !includeInactive) return default;
            foreach (T c in components.OfType<T>()) return c;
            foreach (Transform child in transform)
            {
                T c = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (c != null) return c;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Host.deferAwake == 0 && live && activeInHierarchy) Host.Awake(c);
            return c;
        }

        public void SendMessage(string methodName) => Host.Send(this, methodName, new object[0], true);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, new[] { value }, true);

        public static GameObject Find(string name) => Host.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub, enabled is a plain field, so changing it calls neither OnEnable nor
        /// OnDisable, as Unity does when a behaviour's enabled property changes.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine { }
    public class WaitForEndOfFrame { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => Host.StartRoutine(this, (IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
        public Coroutine StartCoroutine(string methodName, object value) => Host.StartRoutine(this, (IEnumerator)Host.Method(GetType(), methodName, 1).Invoke(this, new[] { value }));
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        internal N.Quaternion localRotation { get; set; } = N.Quaternion.Identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform() { }
        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        N.Matrix4x4 World => N.Matrix4x4.CreateScale(localScale.N) * N.Matrix4x4.CreateFromQuaternion(localRotation) * N.Matrix4x4.CreateTranslation(localPosition.N)
            * (parentTransform == null ? N.Matrix4x4.Identity : parentTransform.World);
        internal N.Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : N.Quaternion.Inverse(parentTransform.rotation) * value;
        }
        internal N.Matrix4x4 worldToLocal { get { N.Matrix4x4.Invert(World, out N.Matrix4x4 inverse); return inverse; } }

        public Vector3 position
        {
            get => new Vector3(World.Translation);
            set => localPosition = parentTransform == null ? value : new Vector3(N.Vector3.Transform(value.N, parentTransform.worldToLocal));
        }

        public Vector3 eulerAngles
        {
            get
            {
                N.Quaternion q = rotation;
                float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1f, 1f));
                float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
            set => rotation = Euler(value);
        }

        static float Degrees(float radians)
        {
            float d = MathF.Round(radians * Mathf.Rad2Deg * 1e4f) / 1e4f % 360f;
            return d < 0 ? d + 360f : d;
        }
        static N.Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Euler(new Vector3(xAngle, yAngle, zAngle));

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            N.Quaternion worldRotation = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal void Attach(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (gameObject.live) Host.roots.Add(gameObject);
        }

        List<Transform> Siblings => parentTransform?.children ?? (gameObject.live ? Host.roots.Select(g => g.transform).ToList() : new List<Transform> { this });
        public int GetSiblingIndex() => Siblings.IndexOf(this);
        /// <summary>
        /// For an object with no parent, this stub returns without reordering. Unity also moves
        /// root objects within their scene's root order.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    /// <summary>
    /// The engine's own loop, for player/ (not a Unity class): assets and scenes registered by the
    /// start, one fixed-step frame at a time, the pointer and keys, and what is printed.
    /// </summary>
    public static class Host
    {
        public static bool playing;
        public static bool quit;
        public static Action<string> Output = Console.WriteLine;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        public static GameObject pointerOver;
        public static bool pointerDown;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int deferAwake, frame;
        internal static float time;
        internal static string nextScene;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static GameObject lastHit, downHit;
        static bool wasDown;

        public static void Print(string line) => Output(line);

        public static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            destroyQueue.Clear(); invokes.Clear(); routines.Clear(); endOfFrame.Clear(); keys.Clear(); resources.Clear();
            nextScene = null; pointerOver = lastHit = downHit = null; pointerDown = wasDown = quit = false;
            time = 0; frame = 0;
            Random.random = new System.Random(1);
        }

        public static void Key(KeyCode key) => keys.Add(key);

        /// <summary>Taps a Button or flips a Toggle as the UI's input module does; false when it takes no click.</summary>
        public static bool Click(GameObject target)
        {
            var control = target.GetComponent<UI.Selectable>();
            if (control == null || !control.interactable || !target.activeInHierarchy) return false;
            EventSystems.EventSystem.current?.SetSelectedGameObject(target);
            control.Press();
            return true;
        }

        public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(Tree);
        static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        public static int scenesLoaded { get; private set; }

        public static void LoadScene(string scene)
        {
            scenesLoaded++;
            foreach (GameObject root in roots.ToList())
                if (!root.dontDestroy) DestroyNow(root);
            Print("scene: " + scene);
            deferAwake++;
            scenes[scene]();
            deferAwake--;
            foreach (GameObject root in roots.ToList()) Wake(root);
        }

        public static void Frame(Action input = null)
        {
            frame++;
            time += Time.deltaTime;
            List<MonoBehaviour> unstarted;
            while ((unstarted = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in unstarted)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            Pointer();
            input?.Invoke();
            foreach (MonoBehaviour b in Behaviours().ToList())
                if (b.started && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update", null);
            foreach (var due in invokes.Where(i => i.time <= time + 1e-4f).ToList())
            {
                invokes.Remove(due);
                if (due.owner != null) Call(due.owner, due.method, null);
            }
            Resume(r => !(r.routine.Current is WaitForEndOfFrame) && r.frame < frame);
            Resume(r => r.routine.Current is WaitForEndOfFrame);
            foreach (Action a in endOfFrame.ToList()) a();
            endOfFrame.Clear();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            keys.Clear();
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                LoadScene(scene);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList());

        static void Pointer()
        {
            GameObject hit = pointerOver != null && pointerOver.activeInHierarchy && pointerOver.GetComponent<Collider>() != null ? pointerOver : null;
            if (pointerDown && !wasDown)
            {
                // A press that reaches no UI control clears the UI's selection.
                EventSystems.EventSystem.current?.SetSelectedGameObject(null);
                downHit = hit;
                if (hit != null) Send(hit, "OnMouseDown", new object[0], false);
            }
            else if (!pointerDown && wasDown && downHit != null)
            {
                Send(downHit, "OnMouseUp", new object[0], false);
                downHit = null;
            }
            if (hit != lastHit)
            {
                if (lastHit != null) Send(lastHit, "OnMouseExit", new object[0], false);
                if (hit != null) Send(hit, "OnMouseEnter", new object[0], false);
            }
            if (hit != null) Send(hit, "OnMouseOver", new object[0], false);
            lastHit = hit;
            wasDown = pointerDown;
        }

        internal static void Wake(GameObject go)
        {
            if (!go.live || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || !(c is MonoBehaviour)) return;
            c.awoken = true;
            Call(c, "Awake", null);
        }

        internal static MethodInfo Method(Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name, arguments), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= arguments).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name, arguments)] = found;
        }

        static bool Call(Component c, string name, object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args?.Length ?? 0);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Print("exception: " + e.InnerException);
            }
            return true;
        }

        internal static void Send(GameObject go, string method, object[] args, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                received |= Call(b, method, args);
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine)) routines.Add((owner, routine, frame));
            return new Coroutine();
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Print("exception: " + e);
                return false;
            }
        }

        static void Resume(Func<(MonoBehaviour owner, IEnumerator routine, int frame), bool> ready)
        {
            foreach (var r in routines.Where(ready).ToList())
            {
                routines.Remove(r);
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) continue;
                if (Step(r.routine)) routines.Add((r.owner, r.routine, frame));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                go.transform.Attach(null);
                roots.Remove(go);
                foreach (GameObject g in Tree(go).ToList())
                {
                    g.destroyed = g.transform.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
            routines.RemoveAll(r => r.owner == null);
        }
    }

    public static class Time
    {
        /// <summary>One fixed step a frame, 16 frames a second, so that runs repeat exactly.</summary>
        public static float deltaTime => 0.0625f;
    }

    public enum KeyCode { None = 0, Escape = 27, S = 115 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("log: " + message);
        public static void LogError(object message) => Host.Print("error: " + message);
    }

    public static class Application
    {
        public static string identifier => "com.example.colorbynumber";
        /// <summary>PERSISTENT_DATA_PATH, or ./Data; made when it is missing, as the device has it.</summary>
        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "Data")).FullName;
        /// <summary>
        /// In this stub, OpenURL only prints the address. Unity opens it in the device's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Host.Print("open url: " + url);
        /// <summary>
        /// In this stub, Quit only prints and raises Host.quit for the caller's loop to see. Unity
        /// ends the player.
        /// </summary>
        public static void Quit()
        {
            Host.Print("quit");
            Host.quit = true;
        }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) =>
            Host.resources.TryGetValue(path, out Object found) && systemTypeInstance.IsInstanceOfType(found) ? found : null;
    }

    public static class Screen
    {
        /// <summary>
        /// In this stub, width and height are fixed numbers. Unity reports the current size of the
        /// screen or window in pixels.
        /// </summary>
        public static int width => 480;
        public static int height => 800;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;
    }
}
