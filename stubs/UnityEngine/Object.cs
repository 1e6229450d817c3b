// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour). Only the members the game's code uses, with the behaviour it relies on; Host.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        // Clones the object with its children and components; references inside the copied tree point into the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be cloned in this stub, and a Component passed as the original
            // throws an InvalidCastException; Unity instead clones the component's whole object
            // and returns the copy's matching component.
            GameObject copy = ((GameObject)(Object)original).CloneTree(null, map);
            foreach (var component in map.Values.OfType<Component>())
                for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                            f.SetValue(component, mapped);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            Host.WakeUp();
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Host.WakeUp();
            else Host.StopInactiveCoroutines();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is TextMesh) AddComponent<MeshRenderer>();
            if (component is MonoBehaviour behaviour) Host.Register(behaviour);
            return component;
        }

        /// <summary>
        /// Only an exact match on the object's own name is found in this stub; Unity's
        /// GameObject.Find also accepts a path through the hierarchy separated by slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyFrom(transform, parent);
            foreach (var component in components.Skip(1))
            {
                var c = component.CloneFor(copy);
                copy.components.Add(c);
                map[component] = c;
                if (c is MonoBehaviour behaviour) Host.Register(behaviour);
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // In this stub the world position is just the parent's world position plus the local
            // offset, so the parent's rotation and scale are ignored; Unity applies both. For
            // example, a parent at (1,0,0) scaled by 2 with a child at local (1,0,0) gives (2,0,0)
            // here but (3,0,0) in Unity.
            get { var p = parentTransform == null ? Vector3.zero : parentTransform.position; return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z); }
            set { var p = parentTransform == null ? Vector3.zero : parentTransform.position; localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        internal Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];

        internal void CopyFrom(Transform other, Transform newParent)
        {
            parentTransform = newParent;
            newParent?.children.Add(this);
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.awoken = c.started = false;
            return c;
        }

        internal bool Send(string message, params object[] args) => Host.Send(this, message, args);

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending(this, methodName, Host.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Pending(this, methodName, Host.time + time, repeatRate));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.owner == (object)this && p.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.coroutines.Where(c => c.routine == routine)) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Host.coroutines.Where(c => c.owner == (object)this)) c.done = true; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float start;
        internal bool done, atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame && (Host.frame > frame || !atEndOfFrame);
            if (endOfFrame) return false;
            switch (wait)
            {
                case WaitForSeconds w: return Host.time >= start + w.seconds;
                // Real-time waits run on the same host clock as scaled waits in this stub, whereas
                // Unity measures them in unscaled real time.
                case WaitForSecondsRealtime w: return Host.time >= start + w.seconds;
                case WaitUntil w: return w.predicate();
                // Any other yielded value, a nested Coroutine or IEnumerator included, waits only
                // until the next frame in this stub; Unity waits until that nested coroutine has
                // finished.
                default: return Host.frame > frame;
            }
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
                wait = routine.Current;
                frame = Host.frame;
                start = Host.time;
                atEndOfFrame = Host.inEndOfFrame;
            }
            catch (Exception e)
            {
                done = true;
                Debug.Log(e);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class WaitForEndOfFrame { }
}
