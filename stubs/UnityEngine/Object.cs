// Stand-in for Unity: objects, components and behaviours, Instantiate and Destroy. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload here, so a destroyed object never compares equal to null, unlike in
    /// Unity.
    /// </summary>
    public class Object
    {
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        // Copies the hierarchy and its components' fields; references inside the copied hierarchy point at the copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every field, private ones included, is copied here, unlike Unity, which
                    // copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            Host.Enter(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = original.tag, layer = original.layer };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // Takes the object and its children out of the scene; Destroy(null) does nothing.
        public static void Destroy(Object obj)
        {
            // A component passed here stays in place, unlike Unity, which removes it from its
            // object.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null, true);
                Host.Leave(gameObject);
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Schedule(this, methodName, time, repeatRate);

        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);

        // Runs the routine to its first yield now, then one step a frame.
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        // A new object stands outside the scene (a prefab) until the host loads it or it is instantiated.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                    break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.tag == tag).ToArray();
    }
}
