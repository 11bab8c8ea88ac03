// A plain stand-in for the Unity engine, not Unity: the host's frame loop and the scene manager.
// Scenes are not files: the host lists them in build order, each with the code that builds it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The objects of the active scene, prefabs included.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static List<GameObject> Active() => objects.Where(o => o.activeSelf).ToList();

        /// <summary>Calls a behaviour's method by name, private or public, where it has one.</summary>
        internal static void Call(Component component, string method, params object[] args) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Host's part: plays one frame.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            var behaviours = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }

            foreach (var body in Active().Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
            {
                // Bodies only move by their velocity: no gravity and nothing pushes them apart,
                // unlike Unity, where a Rigidbody falls by default and solid colliders block each
                // other.
                body.transform.position += body.velocity * deltaTime;
            }
            // Trigger boxes are left out of contacts altogether; Unity would send them
            // OnTriggerEnter, which this loop never calls.
            var boxes = Active().Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null && !b.isTrigger).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Collide(a, b);
                        Collide(b, a);
                    }
                }
            }
            touching = now;

            var due = destroys.Where(d => d.due <= Time.time).ToList();
            destroys.RemoveAll(d => d.due <= Time.time);
            due.ForEach(d => Remove(d.obj));

            Input.fire1Pressed = false;
            SceneManager.LoadPending();
        }

        private static void Collide(BoxCollider self, BoxCollider other)
        {
            var collision = new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } };
            foreach (var component in self.gameObject.components.ToList())
            {
                Call(component, "OnCollisionEnter", collision);
            }
        }

        private static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject && objects.Remove(gameObject))
            {
                objects.Where(o => o.transform.parent == gameObject.transform).ToList().ForEach(Remove);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public readonly record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        /// <summary>Host's part: the scenes in build order, each with its name and the code that builds it.</summary>
        public static (string name, Action build)[] scenesInBuild;
        private static Scene active;
        private static int? pending;

        public static Scene GetActiveScene() => active;

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = Array.FindIndex(scenesInBuild, s => s.name == sceneName);

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                Engine.objects.Clear();
                active = new Scene(scenesInBuild[index].name, index);
                Time.levelLoadTime = Time.time;
                scenesInBuild[index].build();
            }
        }
    }
}
