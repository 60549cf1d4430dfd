// Stand-in for the Unity engine's objects (Object, GameObject, Component, MonoBehaviour, Transform):
// plain in-memory objects that the frame loop in Engine.cs drives. Not Unity's code.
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

        internal virtual bool alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && o.alive;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && !alive;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object o) => Engine.doomed.Add(o is Component c ? c.gameObject : o);

        /// <summary>
        /// This does nothing in this stub, whereas Unity keeps the object through scene loads. Here
        /// no load removes objects anyway.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        /// <summary>Copies the object and its components under parent.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Unlike Unity, this stub copies no children and runs no Awake on the copied scripts.
            var copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Runs Awake at once, as Unity does at run time.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake runs even on an inactive object here, whereas Unity waits until the object is
            // first activated.
            if (component is MonoBehaviour behaviour) Engine.Call(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// This only sets the flag, whereas Unity also sends OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Active objects only, as in Unity.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.alive && o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool alive => !(gameObject is null) && gameObject.alive;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public override string ToString() => gameObject.name + " (" + GetType().FullName + ")";
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count(c => c.alive);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal object waiting;
        internal long until, frame;
        internal bool done;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Begin(this, routine);

        /// <summary>By the name of a method of this script that takes no arguments, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName) => Engine.Begin(this, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null));

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
    }
}
