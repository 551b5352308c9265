// Stand-in for Unity's engine: the player loop around the scripts. It builds scenes, sends the life
// cycle messages, runs Invoke and coroutines on scaled time, steps the 2D overlap physics and
// destroys objects at the end of the frame. The example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
        static int frame, pendingScene = -1;

        internal sealed class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public float due;
            public readonly float rate;
            public Pending(MonoBehaviour owner, string method, float due, float rate)
            {
                this.owner = owner; this.method = method; this.due = due; this.rate = rate;
            }
        }

        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool quit { get; internal set; }
        /// <summary>Every live object, in the order made: scene objects, their children and prefabs.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void AddScene(string name, Action build) => SceneManager.scenes.Add((name, build));

        /// <summary>Marks an object made by a scene as a prefab asset: no life cycle, not found, only copied.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void SetPointer(float x, float y, bool held)
        {
            Input.pointer = new Vector3(x, y, 0);
            Input.held = held;
        }

        public static void PressKey(KeyCode key) => Input.down.Add(key);

        /// <summary>PlayerPrefs are read from and written to this file.</summary>
        public static void UsePrefsFile(string path) => PlayerPrefs.Load(path);

        /// <summary>Destroys everything and forgets the scenes, time, input, screen and PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); colliders.Clear(); destroyQueue.Clear();
            invokes.Clear(); coroutines.Clear(); touching.Clear(); SceneManager.scenes.Clear();
            SceneManager.active = -1; pendingScene = -1; frame = 0; quit = false; building = false;
            Time.timeScale = 1; Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Input.pointer = Vector3.zero; Input.held = false; Input.down.Clear();
            Screen.width = 1080; Screen.height = 1920;
            PlayerPrefs.Load(null);
        }

        /// <summary>Loads a scene at once; the scripts' LoadScene waits for the end of the frame.</summary>
        public static void Load(int index)
        {
            Scene old = SceneManager.GetActiveScene();
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Compact();
            SceneManager.active = index;
            building = true;
            try { SceneManager.scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) AwakenObject(go);
            SceneManager.Loaded(old);
        }

        internal static void LoadAtEndOfFrame(int index) => pendingScene = index;

        public static void Run(float seconds, float step = 1f / 60)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0 && !quit; i--) Step(step);
        }

        public static void Step(float step = 1f / 60)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
                if (Live(b) && !b.started) { b.started = true; Call(b, "Start", null); }
            // Physics runs once per host step here, not on Unity's fixed timestep, so overlap
            // messages depend on the step size passed to Step or Run.
            if (Time.timeScale > 0) Physics();
            foreach (MonoBehaviour b in list)
                if (Live(b)) Call(b, "Update", null);
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour b in list)
                if (Live(b)) Call(b, "LateUpdate", null);
            Input.down.Clear();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Compact();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        static bool Live(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            invokes.RemoveAll(p => p.owner.destroyed);
        }

        static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (p.owner.destroyed || Time.time < p.due || !invokes.Contains(p)) continue;
                if (p.rate < 0) invokes.Remove(p);
                else p.due += p.rate;
                Call(p.owner, p.method, null);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !c.owner.destroyed && c.resumeAt >= 0 && Time.time >= c.resumeAt && c.frame != frame) Resume(c);
        }

        internal static void Resume(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext()) { c.done = true; return; }
            // Any yield other than WaitForSeconds resumes on the next frame here, even a yielded
            // Coroutine, which in Unity makes the caller wait until that inner coroutine has
            // finished.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        // ---- objects and messages

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Collider2D col) colliders.Add(col);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b) || b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        static void AwakenObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (!go.destroyed && go.activeInHierarchy) Awaken(c);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (nowActive && !b.awoken) Awaken(b);
                else if (b.awoken && b.enabled && !b.destroyed) Call(b, nowActive ? "OnEnable" : "OnDisable", null);
                if (!nowActive) coroutines.ForEach(co => co.done |= co.owner == (object)b);
            }
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
            return list;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = Array.Find(t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly), x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the named method on one behaviour, if it has one; true when it did.</summary>
        internal static bool Call(Behaviour b, string name, object arg)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) received |= Call(b, name, arg);
            return received;
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)o;
            go.transform.parentTransform?.children.Remove(go.transform);
            foreach (GameObject g in Tree(go))
            {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
            }
        }

        // ---- Instantiate: copies the object, its children and components with their field values,
        // pointing references inside the original at the copy's own parts.

        internal static GameObject Clone(GameObject original, Vector3? position)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component from)
                    for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                            if (!f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            copy.name = original.name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (!building)
                foreach (GameObject go in Tree(copy))
                    if (go.activeInHierarchy) AwakenObject(go);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                Attach(go, c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentTransform = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---- 2D physics: boxes that overlap send trigger or collision messages to both objects.

        static void Physics()
        {
            List<Collider2D> live = colliders.FindAll(Touchable);
            List<Rect> boxes = live.ConvertAll(c => c.Box());
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && boxes[i].Overlaps(boxes[j])) now.Add((live[i], live[j]));
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(touching.FindAll(p => !p.Item1.destroyed && !p.Item2.destroyed));
            HashSet<(Collider2D, Collider2D)> after = new HashSet<(Collider2D, Collider2D)>(now);
            foreach ((Collider2D a, Collider2D b) in before)
                if (!after.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Both(a, b, "OnTriggerExit2D");
            touching = new List<(Collider2D, Collider2D)>();
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!Touchable(a) || !Touchable(b)) continue;
                touching.Add((a, b));
                bool entered = !before.Contains((a, b));
                if (a.isTrigger || b.isTrigger) Both(a, b, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D");
                else if (entered)
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
        }

        static bool Touchable(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        static void Both(Collider2D a, Collider2D b, string message)
        {
            Send(a.gameObject, message, b);
            if (!b.destroyed) Send(b.gameObject, message, a);
        }
    }
}
