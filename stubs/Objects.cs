// A stand-in for the Unity engine, not the engine itself: objects, components and the transform
// hierarchy, with only the members that src/ calls and the host's AddComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed or missing object is false, and equal to null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool x = a, y = b;
            return x && y ? ReferenceEquals(a, b) : x == y;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // Goes at the end of the frame.
        public static void Destroy(Object o) => Engine.destroyQueue.Add(o);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.holder.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
            else Engine.Deactivated(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string t) => tag == t;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string t) => Engine.objects.FirstOrDefault(o => o.tag == t && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject holder;
        // A destroyed component throws when it is used again.
        public GameObject gameObject
        {
            // Unity throws MissingReferenceException here rather than InvalidOperationException.
            get => destroyed ? throw new InvalidOperationException($"The {GetType().Name} has been destroyed but is still used.") : holder;
            internal set => holder = value;
        }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string method) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(method, Engine.AnyMember).Invoke(this, null));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        // Setting the parent keeps the child where it is in the world.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        internal Vector3 lossyScale => parentTransform is null ? localScale
            : new Vector3(parentTransform.lossyScale.x * localScale.x, parentTransform.lossyScale.y * localScale.y, 1);

        // A child's offset follows its parent's scale, so it flips with a negative x scale.
        public Vector3 position
        {
            get
            {
                if (parentTransform is null) return localPosition;
                var s = parentTransform.lossyScale;
                // There is no rotation, so a child's position follows only the parent's position
                // and scale. In Unity a child also turns with its parent.
                return parentTransform.position + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z);
            }
            set
            {
                if (parentTransform is null) { localPosition = value; return; }
                var s = parentTransform.lossyScale;
                var d = value - parentTransform.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z);
            }
        }
    }
}
