// A stand-in for the Unity engine, not the engine: objects, components and the transform
// hierarchy, with only the members that the game, example/ and tests/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool dying, destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Clones the object with its children and components; fields that point at the original's
        /// own parts point at the clone's. The clone is a root, awake if it is active.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
            foreach (var part in map.Values.OfType<Component>())
                for (var type = part.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(part);
                        var mapped = Remap(value, map);
                        if (!ReferenceEquals(value, mapped)) field.SetValue(part, mapped);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            PlayerLoop.Wake(copy);
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var clone) ? clone : value;
            if (value is not Object[] array || !array.Any(e => e is not null && map.ContainsKey(e))) return value;
            var copy = (Object[])array.Clone();
            for (var i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(array[i], map);
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Each copy keeps its source's name here, while Unity names an instantiated root after
            // the original with "(Clone)" appended.
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            var t = copy.transform;
            map[source] = copy;
            map[source.transform] = t;
            t.Attach(parent);
            (t.localPosition, t.localRotation, t.localScale) = (source.transform.localPosition, source.transform.localRotation, source.transform.localScale);
            foreach (var part in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and unserialized ones too, and
                // leaves lists and other reference fields shared with the original; Unity builds
                // the clone from serialized fields only, so its lists are new.
                var clone = (Component)part.MemberwiseClone();
                clone.awoken = clone.started = clone.live = false;
                clone.routines = null;
                map[part] = copy.Attach(clone);
            }
            foreach (var child in source.transform.children) Clone(child.gameObject, t, map);
            return copy;
        }

        /// <summary>
        /// The object gets no more messages; it leaves at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.dying) return;
            obj.dying = true;
            if (obj is GameObject go)
                foreach (var g in go.transform.Tree())
                {
                    g.dying = true;
                    foreach (var part in g.components) part.dying = true;
                }
            PlayerLoop.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// Components of active objects only, as in the engine.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.parts.Where(c => !c.dying && c.gameObject.activeInHierarchy).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here; Unity throws for a tag that the project does not
        /// define.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        internal T Attach<T>(T part) where T : Component
        {
            part.gameObject = this;
            components.Add(part);
            PlayerLoop.parts.Add(part);
            return part;
        }

        /// <summary>
        /// On an active object the component gets Awake and OnEnable at once, but while a scene is
        /// being built they wait until the whole scene stands.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var part = Attach(new T());
            if (activeInHierarchy && !PlayerLoop.loading) PlayerLoop.Wake(this);
            return part;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too; Unity's GetComponentInParent without
            // includeInactive returns only components on active objects.
            for (var t = transform; t is not null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = activeInHierarchy;
            activeSelf = value;
            if (value && activeInHierarchy && !PlayerLoop.loading) PlayerLoop.Wake(this);
            if (!value && was) PlayerLoop.Sleep(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, live;
        internal List<PlayerLoop.Routine> routines;

        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T[] GetComponentsInChildren<T>() =>
            transform.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value) PlayerLoop.Wake(gameObject);
                else PlayerLoop.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield at once; the rest is resumed after the frame's Updates.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
        public void StopAllCoroutines() => routines?.Clear();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public sealed class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the world position and rotation, as in the engine.
        /// </summary>
        public Transform parent
        {
            get => up;
            set
            {
                // Only position and rotation are restored, so a child under a scaled parent
                // changes its world size; Unity's parent setter also adjusts localScale to keep
                // the world scale.
                var (p, r) = (position, rotation);
                Attach(value);
                (position, rotation) = (p, r);
            }
        }

        internal void Attach(Transform parent)
        {
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
        }

        public Transform root => up is null ? this : up.root;
        internal Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition);
            set => localPosition = up is null ? value : Vector3.Divide(Quaternion.Inverse(up.rotation) * (value - up.position), up.lossyScale);
        }

        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        internal IEnumerable<GameObject> Tree() => children.ToArray().SelectMany(c => c.Tree()).Prepend(gameObject);
    }
}
