// A plain stand-in for the Unity engine, not Unity: objects, components and transforms, with only
// the members the game's scripts and the host's part (the start program and the tests) call.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Takes effect at the end of the frame, or once the delay has passed.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));

        /// <summary>Copies the original's components (not its children) onto a new active object.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (var component in clone.components)
            {
                Engine.Call(component, "Awake");
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>Host's part: the new object belongs to the current scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Host's part: an inactive object (a prefab) has no Awake, Start, Update or physics.</summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
            {
                Engine.Call(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>A child keeps its local position and rotation and follows its parent.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 localPosition;
        private Quaternion localRotation = Quaternion.Of(N.Quaternion.Identity);

        /// <summary>Host's part: setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition
                : Vector3.Of(parent.position.Num + N.Vector3.Transform(localPosition.Num, parent.rotation.Num));
            set => localPosition = parent == null ? value
                : Vector3.Of(N.Vector3.Transform(value.Num - parent.position.Num, N.Quaternion.Inverse(parent.rotation.Num)));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : Quaternion.Of(parent.rotation.Num * localRotation.Num);
            set => localRotation = parent == null ? value : Quaternion.Of(N.Quaternion.Inverse(parent.rotation.Num) * value.Num);
        }

        public Vector3 forward => Vector3.Of(N.Vector3.Transform(N.Vector3.UnitZ, rotation.Num));
        public Vector3 up => Vector3.Of(N.Vector3.Transform(N.Vector3.UnitY, rotation.Num));
    }
}
