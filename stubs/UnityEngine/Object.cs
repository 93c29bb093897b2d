// Stand-in for the Unity engine, not the engine: objects, game objects and components, written
// from what the game's scripts in src/ and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aMissing = ReferenceEquals(a, null) || a.destroyed;
            bool bMissing = ReferenceEquals(b, null) || b.destroyed;
            if (aMissing || bMissing)
            {
                return aMissing && bMissing;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Makes an active copy of the object with its components and children, at the root.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Copy();
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Makes an active copy as a child of parent, placed by the original's local position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Instantiate(original);
            copy.transform.SetParent(parent, false);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Destroys a game object with its children, or removes one component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                gameObject.transform.SetParent(null, false);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
                gameObject.destroyed = true;
                GameObject.all.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// The components of type T on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Keeps a root game object when another scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    /// <summary>
    /// A named thing in the scene: a Transform first, then its other components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            all.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        /// <summary>
        /// Adds a component and, first, any that its RequireComponent attributes ask for.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Looks on this object, then depth first through its active children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// The first active object with this name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls a message by name on every enabled behaviour of this object, if it is active.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.enabled && !behaviour.destroyed)
                {
                    Engine.Call(behaviour, methodName, value);
                }
            }
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// A component that can be turned off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the frame loop calls its messages by name (Awake, Start, Update, OnGUI, the
    /// trigger and controller messages).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        internal override Component Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.awoken = false;
            clone.started = false;
            return clone;
        }
    }

    /// <summary>
    /// Waits this many seconds of scaled time inside a coroutine.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
