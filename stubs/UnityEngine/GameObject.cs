// Stand-in for UnityEngine.GameObject: components, the active state down the hierarchy, and
// GetComponent adding a missing component (a prefab's components are unknown here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene scene;
        bool active = true;
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            scene = SceneManager.GetActiveScene();
            Engine.Register(this);
        }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (var t in types) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool before = activeInHierarchy;
            active = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.ActiveChanged(this, after);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            var found = components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
            if (found == null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                found = AddComponent(type);
            return found;
        }
        public Component GetComponent(string typeName)
        {
            return components.FirstOrDefault(c => c.GetType().Name == typeName);
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Descendants(true))
                if (includeInactive || go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t && !c.destroyed) return t;
            return GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Descendants(true).Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (c is T found) return found;
            return default(T);
        }

        internal IEnumerable<GameObject> Descendants(bool self)
        {
            if (self) yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Descendants(true))
                    yield return g;
        }

        public static GameObject Find(string name)
        {
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag)
        {
            return Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                Engine.CallByName(c, methodName, value);
        }
    }
}
