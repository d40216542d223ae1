// A plain stand-in for the Unity engine, not Unity itself: objects, components, transforms and
// scripts, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects, game objects and components form the object tree. Each GameObject keeps its
    /// components in a list whose first entry is its Transform, and transforms link parents and
    /// children. Creation, copying, destruction, coroutines and timed calls are handed on to Host.
    /// A destroyed object compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        static int lastId;
        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target) => Host.GameObjectOf(target).kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Copy(original, null);
            copy.transform.position = position;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Host.Copy(Host.GameObjectOf(original), parent, map);
            return (T)map[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab, kept, self = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == self)
            {
                return;
            }
            self = value;
            Host.ActiveChanged(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is RectTransform rect && components.Count > 0)
            {
                // A UI object's RectTransform takes the place of its Transform.
                Transform old = transform;
                rect.localPosition = old.localPosition;
                rect.parentTransform = old.parentTransform;
                if (old.parentTransform != null)
                {
                    old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
                }
                foreach (Transform child in old.children)
                {
                    child.parentTransform = rect;
                    rect.children.Add(child);
                }
                components[0] = rect;
                return;
            }
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            // As Unity's serializer does, a script's list and array fields start empty.
            foreach (FieldInfo f in type.GetFields().Where(f => f.GetValue(c) == null && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType))))
            {
                f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            }
            Attach(c);
            Host.Created(c);
            return c;
        }

        Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default;
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Host.coroutines.Remove(routine);

        public void StopCoroutine(IEnumerator routine) => Host.coroutines.RemoveAll(c => c.routine == routine);

        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, frame = Host.frame + Host.Frames(time), rate = Host.Frames(repeatRate) });
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 euler;

        public Vector3 position
        {
            // Parent offsets are only added: the parent's rotation and scale play no part, unlike
            // Unity's world position.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Each angle reads back within 0..360.
        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float angle) => (angle % 360f + 360f) % 360f;

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Along the object's own axes: the offset turns with the z rotation.
        public void Translate(Vector3 translation)
        {
            // Only the z angle turns the offset, so x and y rotations are ignored, unlike Unity,
            // which uses the full rotation.
            double angle = euler.z * Math.PI / 180.0;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            localPosition += new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; in Unity it labels the field in the Inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
