// Stand-in for the Unity 4 engine: 2D bodies, box colliders, collisions and the layer matrix.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float drag;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.rigidbody2D;
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    // An axis-aligned box: the size is scaled by the object's scale, and rotation is not taken in.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 center;

        internal Vector2 Min { get { return Middle - Half; } }
        internal Vector2 Max { get { return Middle + Half; } }
        Vector2 Middle { get { return (Vector2)transform.position + center; } }
        /// <summary>
        /// Uses only the local scale, so a parent's scale does not grow the box; Unity sizes it by
        /// the world scale.
        /// </summary>
        Vector2 Half { get { Vector3 s = transform.localScale; return new Vector2(System.Math.Abs(size.x * s.x) / 2f, System.Math.Abs(size.y * s.y) / 2f); } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        internal static HashSet<int> ignored = new HashSet<int>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        internal static bool Ignores(int layer1, int layer2)
        {
            return ignored.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
        }
    }
}
