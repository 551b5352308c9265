// Stand-in for Unity's engine: objects, game objects, components and transforms, written from what
// the game's scripts call. Host.cs runs their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Unity honours DontDestroyOnLoad only for a root object or a component on one, and
            // warns otherwise; here the root of whatever is passed is kept.
            go.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// Only a GameObject can be copied here: a component original throws InvalidCastException,
        /// where Unity copies its object and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Host.Clone((GameObject)(Object)original, position);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, prefab;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && !prefab && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> tree = Host.Tree(this);
            List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
            active = value;
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy) Host.ActiveChanged(tree[i], !before[i]);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Host.Attach(this, c);
            if (!Host.building && activeInHierarchy) Host.Awaken(c);
            return c;
        }

        /// <summary>
        /// Only an exact name matches here; Unity's Find also takes a path through the hierarchy,
        /// with names separated by slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.Find(go => go.name == name && go.activeInHierarchy);

        public void SendMessage(string methodName, object value = null)
        {
            if (!Host.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        [NonSerialized] internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && owner.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled => isEnabled && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time, -1));

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time, repeatRate));

        public void CancelInvoke() => Host.invokes.RemoveAll(p => p.owner == (object)this);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            Host.Resume(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
            => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public class Transform : Component
    {
        Vector3 local;
        Vector3 scale = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

        public Vector3 position
        {
            // World position comes from the parents' positions and scales only, since the stub has
            // no rotation, unlike Unity.
            get => parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local);
            set
            {
                if (parentTransform == null) { local = value; return; }
                Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
                local = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasActive = owner.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
            if (wasActive != owner.activeInHierarchy)
                foreach (GameObject go in Host.Tree(owner)) Host.ActiveChanged(go, !wasActive);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform has no parentTransform and throws here, where Unity reorders the
            // scene's root objects.
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }
    }
}
