// Stand-in of Unity's object model: only the members that the scripts and the host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static void DontDestroyOnLoad(Object o) => GameObjectOf(o).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject source = GameObjectOf(original), copy = source.Copy(null);
            // The copy is always active here, unlike Unity, where a copy of an inactive object
            // stays inactive.
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object {
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        internal bool kept;

        // Joins the current scene.
        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag in this stub; Unity also calls OnEnable or OnDisable on the scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Copies the object with its components (fields copied) and children.
        internal GameObject Copy(Transform parent) {
            GameObject copy = new GameObject(parent ? name : name + "(Clone)") { layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.angle = transform.angle;
            foreach (Component component in components) {
                // A shallow copy, so fields that point at objects inside the source stay pointed
                // at the source, unlike Unity, which redirects such references to the matching
                // copies.
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component {
        public bool enabled = true;

        // Calls the named method of this behaviour after time seconds, unless it is destroyed first.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class HideInInspector : System.Attribute { }

    // Position and turn about z, kept relative to the parent.
    public class Transform : Component {
        internal Vector3 localPosition;
        internal float angle;
        Transform parentTransform;
        internal readonly List<Transform> children = new();

        public Vector3 position {
            get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
            set => localPosition = parentTransform ? new Quaternion { angle = -parentTransform.rotation.angle } * (value - parentTransform.position) : value;
        }

        public Quaternion rotation {
            get => new Quaternion { angle = angle + (parentTransform ? parentTransform.rotation.angle : 0) };
            set => angle = value.angle - (parentTransform ? parentTransform.rotation.angle : 0);
        }

        // Setting it keeps the world position and turn.
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;

        public Vector3 up => rotation * Vector3.up;

        public Vector3 right => rotation * Vector3.right;

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void Rotate(Vector3 eulers) => angle += eulers.z;

        public void Rotate(Vector3 axis, float degrees) => angle += axis.z * degrees;
    }
}
