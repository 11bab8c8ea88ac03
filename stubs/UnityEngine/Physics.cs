// A plain stand-in for the Unity engine, not Unity: physics that only moves rigidbodies and reports
// box overlaps, and a camera that looks straight down, with only the members the game's scripts
// and the host's part call.
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>Its box is the position plus or minus half the size, not rotated.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal N.Vector3 Min => transform.position.Num - size.Num / 2f;
        internal N.Vector3 Max => transform.position.Num + size.Num / 2f;

        internal bool Overlaps(BoxCollider other) =>
            N.Vector3.LessThanAll(Min, other.Max) && N.Vector3.LessThanAll(other.Min, Max);
    }

    public class CharacterController : Component
    {
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest active box that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var box in Engine.Active().Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null))
            {
                float enter = 0f, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin.Num[i], d = ray.direction.Num[i], min = box.Min[i], max = box.Max[i];
                    if (d == 0f)
                    {
                        // Parallel to this axis: a miss unless the origin lies between the faces.
                        exit = o < min || o > max ? -1f : exit;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.point = ray.origin + ray.direction * enter;
                }
            }
            return nearest < float.PositiveInfinity;
        }
    }

    /// <summary>The plain renderer looks straight down: a screen point (x, y) is the world offset (x, 0, y).</summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray(transform.position + new Vector3(pos.x, 0, pos.y), new Vector3(0, -1, 0));
    }
}
