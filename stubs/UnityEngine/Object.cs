// Stand-in for the Unity 4 engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // The components of that type on active objects, in the order the objects were made.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed) continue;
                foreach (Component c in go.components)
                {
                    if (c is T && !c.destroyed) found.Add((T)c);
                }
            }
            return found.ToArray();
        }

        // As in the engine, an object that has been destroyed compares equal to null.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object o) { return ReferenceEquals(this, o); }

        public override int GetHashCode() { return id; }

        /// <summary>
        /// Gives the bare name; Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        internal Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        internal GameObject() { }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only turning an object on is passed to the engine here; turning it off runs nothing,
        /// whereas Unity calls OnDisable on its enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed) return (T)c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        /// <summary>
        /// Matches the whole name only; Unity also reads a name with slashes as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, and null from
        /// FindGameObjectWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it calls nothing; in Unity, switching enabled sends OnEnable
        /// or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Coroutine
    {
    }

    // Positions and rotations are kept relative to the parent; scale is not carried to children.
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        // Keeps the world position and rotation, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform newParent)
        {
            children = new List<Transform>();
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }
}
