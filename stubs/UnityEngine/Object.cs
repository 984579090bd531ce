// Stand-in for the Unity engine: objects, components and the tree they form. It plays, draws and
// sounds nothing; Engine.Tick steps the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>Clones the original's object tree; fields pointing inside the tree point at the clones.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map, null);
            clone.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object inner))
                        {
                            f.SetValue(c, inner);
                        }
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Awaken(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            go.transform.parent = parent;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Where(c => c is not Transform))
            {
                // Copies every field, private and non-serialized ones included, unlike Unity,
                // which copies only serialized data. A List field, for example, remains the very
                // same list object in the clone.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map, go.transform);
            }
            return go;
        }

        /// <summary>
        /// Destroys at once, children included, unlike Unity, which destroys at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    Destroy(child.gameObject);
                }
                go.transform.parent = null;
                Engine.objects.Remove(go);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.After(t, obj, () => Destroy(obj));
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Accepts any string, unlike Unity, which throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
            Engine.EndContacts();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Awaken(this);
            return c;
        }

        /// <summary>Calls the named method, with the value if one is given, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                received |= b.Send(methodName, args);
            }
            if (!received)
            {
                // Throws, unlike Unity, which only logs an error when nothing receives the
                // message.
                throw new MissingMethodException(name + " has no receiver for " + methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.After(time, this, () => Send(methodName, new object[0]));
        }

        /// <summary>Calls a message by name, on the class or its bases, public or not, as the engine does.</summary>
        internal bool Send(string methodName, object[] args)
        {
            var key = (GetType(), methodName, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            method?.Invoke(this, args);
            return method != null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        Transform _parent;

        /// <summary>Moves this object under another, keeping its world position, as the engine's setter does.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
            }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>World position: the parent's position plus localPosition under the parent's scale.</summary>
        public Vector3 position
        {
            // Ignores rotation, unlike Unity, which also turns the local offset by the parent's
            // rotation.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                Vector3 scale = parent == null ? Vector3.one : parent.lossyScale;
                Vector3 offset = value - (parent == null ? Vector3.zero : parent.position);
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
