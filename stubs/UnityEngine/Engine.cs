// Stand-in for the Unity engine's player loop. Not part of Unity's API: the one class that
// drives the stand-in (frames, scene table, keys, the next ad result). It runs the game's
// behaviours by their message names, as the engine does; it renders and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances time by a fixed 0.02 seconds, unlike Unity, where the frame time
        /// varies with how fast the game runs.
        /// </summary>
        public const float FrameTime = 0.02f;

        // Scene builders by name, as the engine's build settings would list the scenes.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static string ActiveScene = "";
        public static bool QuitRequested;
        public static ShowResult? NextAdResult;
        public static Action<string> SceneLoaded;
        static int frames;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<string> pendingKeys = new HashSet<string>();
        internal static HashSet<string> keysDown = new HashSet<string>();
        static string pendingScene;
        static int deferAwake;
        static double time, unscaledTime;

        class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public int wakeFrame;
            public Routine waitFor;
            public bool done;
            public string name;
        }

        class Timer
        {
            public double at;
            public bool unscaled;
            public float repeat;
            public Action act;
            public Object owner;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // Every object in the scene, inactive ones included, in the order they were made.
        public static GameObject[] Objects
        {
            get { return objects.Where(go => !go.isPrefab).ToArray(); }
        }

        // Keeps a made object out of the scene as a prefab: Find and the loop never see it.
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void PressKey(string key)
        {
            pendingKeys.Add(key.ToLowerInvariant());
        }

        public static void Frame()
        {
            frames++;
            keysDown = pendingKeys;
            pendingKeys = new HashSet<string>();
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += FrameTime;
            Time.time = (float)time;

            RunStarts();
            // FixedUpdate runs exactly once per frame here, even when Time.timeScale is 0. Unity
            // runs it on its own fixed timestep, sometimes several times or not at all in a frame,
            // and stops calling it at a time scale of 0.
            Broadcast("FixedUpdate");
            RunStarts();
            Triggers();
            RunStarts();
            Broadcast("Update");
            RunRoutines();
            RunTimers();
            FlushDestroys();
            keysDown.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            toDestroy.Clear();
            routines.Clear();
            timers.Clear();
            contacts.Clear();
            pendingKeys.Clear();
            keysDown.Clear();
            PlayerPrefs.DeleteAll();
            pendingScene = null;
            deferAwake = 0;
            time = unscaledTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            frames = 0;
            QuitRequested = false;
            NextAdResult = null;
            ActiveScene = "";
        }

        static bool Known(string name)
        {
            if (Scenes.ContainsKey(name)) return true;
            Debug.LogError("No scene named '" + name + "' is in the scene table");
            return false;
        }

        internal static void RequestLoad(string name)
        {
            if (Known(name)) pendingScene = name;
        }

        public static void LoadScene(string name)
        {
            if (!Known(name)) return;
            contacts.RemoveWhere(pair => !RootOf(pair.Item1.gameObject).keep || !RootOf(pair.Item2.gameObject).keep);
            foreach (GameObject go in objects.ToArray())
                if (!RootOf(go).keep) DestroyNow(go);
            ActiveScene = Scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (SceneLoaded != null) SceneLoaded(ActiveScene);
            int first = objects.Count;
            deferAwake++;
            Scenes[name]();
            deferAwake--;
            List<GameObject> made = objects.Skip(first).ToList();
            foreach (GameObject go in made) if (go.activeInHierarchy) Activated(go);
        }

        internal static GameObject RootOf(GameObject go)
        {
            while (go.transform.parentField) go = go.transform.parentField.gameObject;
            return go;
        }

        internal static GameObject Clone(GameObject source, Vector3 position)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            deferAwake++;
            GameObject root = CloneTree(source, null, map, position - source.transform.position);
            Func<object, object> mapValue = null;
            mapValue = v => MapValue(v, map, mapValue);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component) CopyComponent((Component)pair.Key, (Component)pair.Value, mapValue);
            deferAwake--;
            foreach (GameObject go in ActiveTree(root)) Activated(go);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, Vector3 offset)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeField = source.activeField;
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            map[source.transform] = go.transform;
            go.transform.position = source.transform.position + offset;
            if (parent) go.transform.SetParent(parent);
            foreach (Component c in source.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, go.transform, map, offset);
            return go;
        }

        static void CopyComponent(Component source, Component target, Func<object, object> map)
        {
            target.CopyFrom(source, map);
            // Only public fields are copied, and plain objects other than arrays and generic lists
            // keep the same reference. Unity's Instantiate also copies private fields marked
            // SerializeField and gives fields of serializable plain classes their own copies.
            for (Type t = source.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    f.SetValue(target, map(f.GetValue(source)));
        }

        static object MapValue(object value, Dictionary<object, object> map, Func<object, object> mapValue)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(mapValue(array.GetValue(i)), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(mapValue(item));
                return copy;
            }
            return value;
        }

        internal static void Added(Component c)
        {
            if (deferAwake == 0 && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour b) Awake(b);
            if (c is Animator a) a.Restart();
        }

        internal static List<GameObject> ActiveTree(GameObject go)
        {
            var list = new List<GameObject>();
            if (go.activeInHierarchy) list.Add(go);
            foreach (Transform child in go.transform.children) list.AddRange(ActiveTree(child.gameObject));
            return list;
        }

        internal static void ActivationChanged(GameObject go, List<GameObject> before)
        {
            List<GameObject> after = ActiveTree(go);
            foreach (GameObject g in before) if (!after.Contains(g)) Deactivated(g);
            if (deferAwake > 0) return;
            foreach (GameObject g in after) if (!before.Contains(g)) Activated(g);
        }

        static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Wake(c);
        }

        static void Deactivated(GameObject go)
        {
            foreach (Routine r in routines) if (r.owner.gameObject == go) r.done = true;
            foreach ((Collider2D, Collider2D) pair in contacts.ToArray())
            {
                if (pair.Item1.gameObject == go || pair.Item2.gameObject == go)
                {
                    contacts.Remove(pair);
                    if (pair.Item1.gameObject != go) Send(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
                    if (pair.Item2.gameObject != go) Send(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
                }
            }
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static void RunStarts()
        {
            Broadcast(null);
        }

        // Each active behaviour gets Awake and Start first if it has not had them, then message.
        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || !b.enabled || !go.activeInHierarchy) continue;
                    Awake(b);
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    if (message != null && go.activeInHierarchy) Call(b, message);
                }
            }
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.enabled && go.activeInHierarchy) Call(b, message, arg);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            methods[(type, name)] = m;
            return m;
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            try
            {
                object result = m.Invoke(b, pass);
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + b.GetType().Name + "." + name + ")");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Cannot start a coroutine on '" + owner.name + "': the object is inactive");
                return null;
            }
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Advance(r);
            return r;
        }

        // Ends the owner's routines; with a name, only those started under that name.
        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && (name == null || r.name == name)) r.done = true;
        }

        internal static IEnumerator Named(MonoBehaviour owner, string name)
        {
            return (IEnumerator)Find(owner.GetType(), name).Invoke(owner, null);
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + r.owner.GetType().Name + " coroutine)");
                more = false;
            }
            if (!more)
            {
                r.done = true;
                return;
            }
            object current = r.body.Current;
            r.waitFor = current as Routine;
            if (current is WaitForSeconds wait)
            {
                r.wakeFrame = -1;
                r.wakeAt = time + wait.seconds;
            }
            else
            {
                r.wakeFrame = frames + 1;
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                bool ready = r.waitFor != null ? r.waitFor.done
                    : r.wakeFrame >= 0 ? frames >= r.wakeFrame : time + 1e-6 >= r.wakeAt;
                if (ready) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void Schedule(MonoBehaviour b, string method, float delay, float repeat)
        {
            timers.Add(new Timer { at = time + delay, repeat = repeat, owner = b, act = () => Call(b, method) });
        }

        internal static void After(Object owner, float delay, bool unscaled, Action act)
        {
            timers.Add(new Timer { at = (unscaled ? unscaledTime : time) + delay, unscaled = unscaled, owner = owner, act = act });
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.owner is Object o && o.destroyed || t.owner is Component c && c.gameObject.destroyed)
                {
                    timers.Remove(t);
                    continue;
                }
                if ((t.unscaled ? unscaledTime : time) + 1e-6 < t.at) continue;
                if (t.repeat > 0) t.at += t.repeat;
                else timers.Remove(t);
                t.act();
            }
        }

        /// <summary>
        /// Any two overlapping enabled colliders on different objects get OnTriggerEnter2D and
        /// OnTriggerExit2D here. Unity sends trigger messages only when one of the two has a
        /// Rigidbody2D and one collider has isTrigger set.
        /// </summary>
        static void Triggers()
        {
            foreach ((Collider2D a, Collider2D b) in contacts.ToArray())
            {
                if (Overlap(a, b)) continue;
                contacts.Remove((a, b));
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            List<Collider2D> live = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || contacts.Contains((a, b)) || !Overlap(a, b)) continue;
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    contacts.Add((a, b));
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
        }

        /// <summary>
        /// Overlap uses only box sizes centred on each object's position and ignores collider
        /// offset, scale and rotation, unlike Unity's physics.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 sa = ((BoxCollider2D)a).size, sb = ((BoxCollider2D)b).size;
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (sa.x + sb.x) / 2 && Math.Abs(pa.y - pb.y) < (sa.y + sb.y) / 2;
        }

        internal static void Destroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            foreach (Object obj in toDestroy.ToArray())
                if (obj) DestroyNow(obj as GameObject ?? ((Component)obj).gameObject);
            toDestroy.Clear();
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject g in ActiveTree(go)) Deactivated(g);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            if (go.transform.parentField) go.transform.parentField.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }
    }
}
