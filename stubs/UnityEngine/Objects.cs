// Stand-in for the Unity engine (not Unity's code): game objects, the transform hierarchy and the player loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            PlayerLoop.scene.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub matches any tag string, unlike Unity, which throws for a tag not defined in
        /// the project and skips inactive objects.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.scene.OfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.tag == tag);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;    // the size of the object's collider

        // Setting the parent keeps the world position and rotation, as Unity's setter does.
        public Transform parent
        {
            get => parentTransform;
            set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    // What the Unity player does with a level: holds its objects and runs its frames.
    public static class PlayerLoop
    {
        internal static List<Component> scene = new List<Component>();

        // A new scene: the objects of the last one are forgotten.
        public static void LoadLevel()
        {
            scene = new List<Component>();
            Application.quitRequested = false;
        }

        /// <summary>
        /// Each frame runs exactly one FixedUpdate here. Unity runs FixedUpdate zero or more times
        /// a frame on its own timestep and also calls Awake and OnEnable, which this loop never
        /// calls.
        /// </summary>
        public static void RunFrame()
        {
            List<MonoBehaviour> behaviours = scene.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
            Physics.Step();
            behaviours.ForEach(b => Call(b, "Update"));
            behaviours.ForEach(b => Call(b, "LateUpdate"));
            Input.EndFrame();
        }

        // Unity calls these by name, private or not.
        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
