// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game's scripts call, doing the engine's work.
// The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        /// <summary>
        /// As in the engine, a destroyed object is false and equals null.
        /// </summary>
        public static implicit operator bool(Object obj) => !IsNull(obj);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object
        {
            // Unity also accepts a component and clones its whole object, returning the matching
            // component. This stub casts the original to GameObject, so passing a component throws
            // InvalidCastException.
            Transform transform = ((GameObject)(Object)original).transform;
            return Instantiate(original, transform.position, transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Unity applies DontDestroyOnLoad only to root objects and warns for a child. This
            // stub instead marks the root above the given object, so the whole tree is kept.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.ActiveComponents().Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool isActive = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => isActive;
        public bool activeInHierarchy => isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            isActive = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.ActiveChanged(this);
            }
        }

        internal Component Attach(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(require.type.IsInstanceOfType))
                {
                    AddComponent(require.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            Engine.Wake(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Self and children, depth first; only objects active in the hierarchy count.
        /// </summary>
        IEnumerable<T> InChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return Enumerable.Empty<T>();
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.InChildren<T>()));
        }

        public T GetComponentInChildren<T>()
        {
            return InChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return InChildren<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            // Unity also accepts a slash-separated path here. This stub compares the whole string
            // with each name, so a path like "a/b" matches nothing unless an object has exactly
            // that name.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Keeps its world position; moving a transform moves its children with it. Rotation and scale
    /// are held per transform and don't carry to the children.
    /// </summary>
    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += delta;
                }
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        internal Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            // Unity's Transform.Find follows slash-separated paths through the hierarchy. This
            // stub checks only the names of the direct children.
            return children.FirstOrDefault(child => child.name == n);
        }
    }
}
