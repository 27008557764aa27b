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
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            scene = SceneManager.GetActiveScene();
            Engine.Register(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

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
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            foreach (var go in Descendants(true))
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t && !c.destroyed) return t;
            // When nothing is found, falling back to GetComponent adds a T to this object, while
            // Unity's GetComponentInChildren returns null.
            return GetComponent<T>();
        }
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


    }
}
