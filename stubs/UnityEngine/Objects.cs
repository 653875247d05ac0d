// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and transforms.
// Instantiate copies serialized fields as Unity's loader does and points references inside the copy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal virtual bool alive { get { return !destroyed; } }

        // Unity's rule: a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o) { return !(o is null) && o.alive; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original, (Transform)null);
            Transform transform = ((GameObject)(Object)copy).transform;
            transform.localPosition = position;
            transform.localEulerAngles = rotation.eulerAngles;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            // Both Instantiate overloads cast the original to GameObject, so passing a component
            // fails the cast in this stub, whereas Unity clones that component's whole object and
            // returns the cloned component.
            GameObject copy = Copy((GameObject)(Object)original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    ((Component)pair.Value).CopyFields(component, map);
                }
            }
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.selfActive = original.selfActive;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localEulerAngles = original.transform.localEulerAngles;
            go.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = go.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.parent = go.transform;
            }
            return go;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroys.Add((obj, Time.now + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the root of the hierarchy, so a call on a child keeps the whole root; Unity
            // keeps only root objects this way and logs a warning for others.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        // host: a prefab lies outside every scene; nothing finds or updates it, and Instantiate makes live copies.
        public bool isPrefab { get; set; }
        internal bool inPrefab { get { return transform.root.gameObject.isPrefab; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes in this stub; unlike Unity, SetActive itself calls no OnEnable,
        /// OnDisable or Awake on the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            selfActive = value;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Serialized strings start as "" and arrays empty, as Unity's loader leaves them. Awake runs at once, as in
        // Unity, except while the host builds a scene: there it waits for the frame, when the fields are wired.
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || !Component.Serialized(f) || f.GetValue(component) != null)
                {
                    continue;
                }
                if (f.FieldType == typeof(string))
                {
                    f.SetValue(component, "");
                }
                else if (f.FieldType.IsArray)
                {
                    f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
            Attach(component);
            if (!Engine.building && component is MonoBehaviour b && activeInHierarchy)
            {
                b.awoken = true;
                Engine.Call(b, "Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Checks this object's own components even when it is inactive, while Unity's version
        /// returns only components on active objects; inactive children are skipped, as in Unity.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value == null ? new object[0] : new[] { value }))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Compares the whole name only; Unity's Find also follows paths separated by '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag no object carries just yields an empty array in this stub (so
        /// FindGameObjectWithTag gives null), where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject?.name; } set { gameObject.name = value; } }
        // A component made with new, outside any game object, equals null as in Unity.
        internal override bool alive { get { return !destroyed && !(gameObject is null) && !gameObject.destroyed; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            return f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                var clone = (Array)array.Clone();
                for (int i = 0; i < clone.Length; i++)
                {
                    clone.SetValue(Remap(clone.GetValue(i), map), i);
                }
                return clone;
            }
            return value;
        }

        internal void CopyFields(Component original, Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f))
                    {
                        f.SetValue(this, Remap(f.GetValue(original), map));
                    }
                }
            }
            Copied(map);
        }

        internal virtual void Copied(Dictionary<Object, Object> map) { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.now + time, rate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double due;
        internal AsyncOperation operation;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Position is the parent's position plus the local position; parents' rotation and scale are not applied.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 angles;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Built from the z angle only, so x and y rotations are ignored, unlike Unity's up, which
        /// follows the full rotation.
        /// </summary>
        public Vector3 up
        {
            get { float a = angles.z * Mathf.Deg2Rad; return new Vector3(-Mathf.Sin(a), Mathf.Cos(a), 0); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // Setting the parent keeps localPosition, so the world position moves with the new
            // parent; Unity's parent setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            return children.FirstOrDefault(c => c.name == n);
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = parentTransform?.children;
            siblings?.Remove(this);
            siblings?.Add(this);
        }

        /// <summary>
        /// Adds the angles to the Euler angles, whereas Unity composes the rotation in local space;
        /// the two agree for turns about z alone.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
