// A stand-in for Unity's engine core (objects, components, transforms, messages and the player loop).
// Not Unity: only what the game's scripts call, and what the host's part needs to drive them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        internal virtual bool Alive()
        {
            return !destroyed;
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && o.Alive();
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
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

        // Copies the whole hierarchy; references into the original point at the copy.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            // The copy keeps the original's name and no Awake is called on it, while Unity adds
            // "(Clone)" to the copied root's name and calls Awake.
            GameObject copy = source.CloneTree(map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.SetParent(parent);
            return (T)map[original];
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every field not marked NonSerialized is copied, private ones included, while
                    // Unity copies only public fields and those marked SerializeField.
                    if (!field.IsNotSerialized)
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Array array && !(value is string))
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), map), i);
                }
                return result;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed here, and at once; Unity also destroys a component
            // passed in and delays destruction until the end of the frame.
            if (obj is GameObject gameObject && gameObject)
            {
                gameObject.transform.SetParent(null);
                gameObject.DestroyTree();
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<RectTransform>();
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
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable is called, unlike Unity, which calls
            // them on the object's behaviours.
            active = value;
        }

        // Public array fields left null start empty, as Unity's serializer leaves them.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.FieldType.IsArray && field.GetValue(component) == null)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        // Calls the method, public or private, on each of the object's MonoBehaviours.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    received = true;
                    StandIn.Call(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received)
            {
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name);
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyTree();
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        internal override bool Alive()
        {
            return gameObject.Alive();
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool started;
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            // localPosition is left as it was, while Unity's SetParent by default keeps the world
            // position and changes the local one.
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        // One rotation, kept between 0 and 360 as Unity reads it back.
        public Vector3 eulerAngles
        {
            get { return rotation; }
            set { rotation = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    // The host's side of the stand-in: runs the player loop one frame at a time.
    public static class StandIn
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Start once before the first Update, then Update, for behaviours whose object is active with all its parents.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.BeginFrame();
            // Only Start and Update are called here; Unity also calls Awake, OnEnable and
            // LateUpdate, among others.
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            Input.EndFrame();
            PlayerPrefs.Save();
        }

        // Destroys every object, for a new scene.
        public static void Clear()
        {
            foreach (GameObject gameObject in GameObject.all.ToList())
            {
                Object.Destroy(gameObject);
            }
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            if (method != null)
            {
                Call(behaviour, method, null);
            }
        }

        // As in Unity, an exception in a script is logged and the loop goes on.
        internal static void Call(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }
}
