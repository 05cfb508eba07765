// Part of the engine stand-in (UnityEngine): GameObject, its components and activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> _live = new();
        internal readonly List<Component> _components = new();
        internal bool _active = true;

        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives objects outside UI a
            // plain Transform.
            transform = new RectTransform { _go = this };
            _components.Add(transform);
            _live.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => _active;

        public bool activeInHierarchy => _active && (transform._parent == null || transform._parent._go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active != value)
            {
                _active = value;
                Sync();
            }
        }

        /// <summary>
        /// Only compares strings, whereas Unity reports an error for a tag that is not defined in
        /// the project.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c._go = this;
            _components.Add(c);
            if (c is Behaviour b)
            {
                Behaviour._all.Add(b);
                b.Sync();
            }
        }

        internal void Sync()
        {
            foreach (var c in _components.ToArray())
            {
                (c as Behaviour)?.Sync();
            }
            foreach (var t in transform._children.ToArray())
            {
                t._go.Sync();
            }
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();


        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => includeInactive || activeInHierarchy
            ? _components.OfType<T>().Concat(transform._children.SelectMany(t => t._go.GetComponentsInChildren<T>(includeInactive))).ToArray()
            : new T[0];
    }
}
