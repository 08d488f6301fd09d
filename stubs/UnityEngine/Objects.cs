// Stand-in for the Unity engine: objects, components and behaviours, written from the game's
// calls. Not the engine's code; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return aLive == bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equals compares references only, so a destroyed object never equals null through it,
        /// unlike Unity's Equals, which gives the same answer as ==.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// The rotation argument is ignored, and only a GameObject original is cloned here: any
        /// other original reaches Engine.Clone as null. Unity applies the rotation and clones
        /// components as well.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original as GameObject, position) as T;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.RootOf(target as GameObject ?? ((Component)target).gameObject).keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true;
        internal bool isPrefab;
        internal bool keep;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return activeField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeField || destroyed || isPrefab) return false;
                Transform p = transform.parent;
                return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeField == value) return;
            List<GameObject> before = Engine.ActiveTree(this);
            activeField = value;
            Engine.ActivationChanged(this, before);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                Transform old = transform;
                t.position = old.position;
                t.parentField = old.parentField;
                t.children.AddRange(old.children);
                foreach (Transform child in t.children) child.parentField = t;
                if (old.parentField) old.parentField.children[old.parentField.children.IndexOf(old)] = t;
                t.gameObjectField = this;
                components[0] = t;
                return t;
            }
            Attach(c);
            Engine.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
        }

        /// <summary>
        /// Only an exact name is matched here; Unity's Find also takes a path through parents
        /// separated by '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject { get { return gameObjectField; } }
        public Transform transform { get { return gameObjectField.transform; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }
        public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }

        public T GetComponent<T>()
        {
            return gameObjectField.GetComponent<T>();
        }

        // Copies engine state on Instantiate; map points references at the copies.
        internal virtual void CopyFrom(Component source, Func<object, object> map) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            enabled = ((Behaviour)source).enabled;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, Engine.Named(this, methodName), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, time, repeatRate);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// position is a plain field here, so moving a parent leaves its children where they were,
        /// unlike Unity, where position is world space derived from the parent chain.
        /// </summary>
        public Vector3 position;
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentField) parentField.children.Remove(this);
            parentField = newParent;
            if (newParent) newParent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
