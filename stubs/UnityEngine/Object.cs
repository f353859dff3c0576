// Stand-in for the Unity engine: the object model (objects, components, messages, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) {
            return (object)o != null && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            return Alive(a) ? (object)a == (object)b : !Alive(b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static void Destroy(Object obj, float t = 0) {
            if (obj != null) {
                Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        // Copies the hierarchy, then points every inner reference (also in lists and delegates) at the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            // The copies keep the original names, unlike Unity, which appends (Clone) to the new
            // root's name. Passing a component throws InvalidCastException here, where Unity
            // copies its GameObject and returns the copied component.
            var map = new Dictionary<object, object>();
            Collect((GameObject)original, map);
            foreach (object copy in map.Values.ToList()) {
                Fix(copy, map);
            }
            GameObject clone = (GameObject)map[original];
            clone.transform.parentTransform = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.objects.AddRange(map.Values.OfType<GameObject>());
            return clone;
        }

        static void Collect(GameObject go, Dictionary<object, object> map) {
            map[go] = go.MemberwiseClone();
            foreach (Component c in go.components) {
                map[c] = c.MemberwiseClone();
            }
            foreach (Transform child in go.transform.children) {
                Collect(child.gameObject, map);
            }
        }

        static void Fix(object copy, Dictionary<object, object> map) {
            for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    f.SetValue(copy, Remap(f.GetValue(copy), map));
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map) {
            object mapped;
            if (v == null || v is string) {
                return v;
            }
            if (map.TryGetValue(v, out mapped)) {
                return mapped;
            }
            if (v is Delegate) {
                return Delegate.Combine(((Delegate)v).GetInvocationList().Select(d => d.Target != null && map.TryGetValue(d.Target, out mapped)
                    ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d).ToArray());
            }
            Type type = v.GetType();
            if (v is IList && type.IsGenericType) {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (v is IDictionary) {
                var dictionary = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)v) {
                    dictionary[Remap(e.Key, map)] = Remap(e.Value, map);
                }
                return dictionary;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)) {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                Fix(copy, map);
                return copy;
            }
            return v;
        }

        public static T FindObjectOfType<T>() where T : Object {
            return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object") {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Collider2D collider2D {
            get { return GetComponent<Collider2D>(); }
        }

        public void SetActive(bool value) {
            // No OnEnable or OnDisable message is sent here, unlike Unity, which calls them on the
            // object's behaviours.
            activeSelf = value;
            Host.coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) {
                if (found == null && child.gameObject.activeInHierarchy) {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        // Calls the method of that name, of any visibility, on each component.
        public void SendMessage(string method, object value = null) {
            foreach (Component c in components.ToArray()) {
                Host.Call(c, method, value);
            }
        }

        public void BroadcastMessage(string method, SendMessageOptions options) {
            SendMessage(method);
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.BroadcastMessage(method, options);
            }
        }

        public static GameObject Find(string name) {
            // The name must match exactly. Unity also reads a name containing '/' as a path
            // through the hierarchy, which this stub does not.
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public string tag {
            get { return gameObject.tag; }
        }

        public Collider2D collider2D {
            get { return GetComponent<Collider2D>(); }
        }

        public Rigidbody2D rigidbody2D {
            get { return GetComponent<Rigidbody2D>(); }
        }

        public Camera camera {
            get { return GetComponent<Camera>(); }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() {
            return gameObject.GetComponentInChildren<T>();
        }

        public void BroadcastMessage(string method, SendMessageOptions options) {
            gameObject.BroadcastMessage(method, options);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(IEnumerator routine) {
            Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position {
            // World position ignores every localScale, unlike Unity, where a parent's scale also
            // scales the child's local position.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null) {
                    value.children.Add(this);
                }
                position = p;
                rotation = r;
            }
        }

        public Transform root {
            get { return parent == null ? this : parent.root; }
        }

        public void Rotate(Vector3 axis, float angle) {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }
    }
}
