// A plain stand-in for the Unity engine, written for the scripts in src/: 2D triggers and rays on axis-aligned boxes, no physics solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal readonly HashSet<Collider2D> ignored = new HashSet<Collider2D>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// The nearest Rigidbody2D on this object or a parent.
        /// </summary>
        internal Rigidbody2D Body()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (!(body is null))
                {
                    return body;
                }
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform { get { return collider?.transform; } }

        public static implicit operator bool(RaycastHit2D hit) { return !(hit.collider is null); }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static List<(BoxCollider2D, BoxCollider2D)> touching = new List<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            collider1.ignored.Add(collider2);
            collider2.ignored.Add(collider1);
        }

        internal static void Reset()
        {
            ignoredLayers.Clear();
            touching.Clear();
        }

        static List<BoxCollider2D> Live()
        {
            List<BoxCollider2D> live = new List<BoxCollider2D>();
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is BoxCollider2D box && box.enabled)
                        {
                            live.Add(box);
                        }
                    }
                }
            }
            return live;
        }

        /// <summary>
        /// The box at the object's world position plus offset, its size times the world scale;
        /// rotation is ignored.
        /// </summary>
        static void Bounds(BoxCollider2D box, out Vector2 min, out Vector2 max)
        {
            Vector3 scale = box.transform.lossyScale;
            Vector3 centre = box.transform.position;
            Vector2 half = new Vector2(Math.Abs(box.size.x * scale.x) / 2, Math.Abs(box.size.y * scale.y) / 2);
            min = new Vector2(centre.x + box.offset.x - half.x, centre.y + box.offset.y - half.y);
            max = new Vector2(centre.x + box.offset.x + half.x, centre.y + box.offset.y + half.y);
        }

        static bool Pairs(BoxCollider2D a, BoxCollider2D b)
        {
            if (!a.isTrigger && !b.isTrigger)
            {
                return false;
            }
            Rigidbody2D bodyA = a.Body();
            Rigidbody2D bodyB = b.Body();
            if ((bodyA is null && bodyB is null) || ReferenceEquals(bodyA, bodyB))
            {
                return false;
            }
            int low = Math.Min(a.gameObject.layer, b.gameObject.layer);
            int high = Math.Max(a.gameObject.layer, b.gameObject.layer);
            if (ignoredLayers.Contains((low, high)) || a.ignored.Contains(b))
            {
                return false;
            }
            Bounds(a, out Vector2 minA, out Vector2 maxA);
            Bounds(b, out Vector2 minB, out Vector2 maxB);
            return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y;
        }

        static bool Holds(List<(BoxCollider2D, BoxCollider2D)> pairs, (BoxCollider2D, BoxCollider2D) pair)
        {
            return pairs.Exists(p => ReferenceEquals(p.Item1, pair.Item1) && ReferenceEquals(p.Item2, pair.Item2));
        }

        /// <summary>
        /// Sends OnTriggerEnter2D for each new pair and OnTriggerExit2D for each pair that ended,
        /// to the behaviours on each collider's own object.
        /// </summary>
        internal static void TriggerStep()
        {
            List<BoxCollider2D> live = Live();
            List<(BoxCollider2D, BoxCollider2D)> now = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (Pairs(live[i], live[j]))
                    {
                        now.Add(live[i].id < live[j].id ? (live[i], live[j]) : (live[j], live[i]));
                    }
                }
            }
            List<(BoxCollider2D, BoxCollider2D)> before = touching;
            touching = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            {
                if (!Holds(before, (a, b)))
                {
                    Notify(a, "OnTriggerEnter2D", b);
                    Notify(b, "OnTriggerEnter2D", a);
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in before)
            {
                if (!Holds(now, (a, b)) && !a.IsGone && !b.IsGone)
                {
                    Notify(a, "OnTriggerExit2D", b);
                    Notify(b, "OnTriggerExit2D", a);
                }
            }
        }

        static void Notify(Collider2D receiver, string message, Collider2D other)
        {
            GameObject go = receiver.gameObject;
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.enabled && go.activeInHierarchy)
                {
                    PlayerLoop.Call(behaviour, message, other);
                }
            }
        }

        /// <summary>
        /// The nearest box the ray enters within distance; a ray that starts inside a box hits it
        /// at 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D nearest = default;
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0)
            {
                return nearest;
            }
            Vector2 step = direction * (1 / length);
            foreach (BoxCollider2D box in Live())
            {
                Bounds(box, out Vector2 min, out Vector2 max);
                float enter = 0;
                float exit = float.MaxValue;
                if (Slab(origin.x, step.x, min.x, max.x, ref enter, ref exit) && Slab(origin.y, step.y, min.y, max.y, ref enter, ref exit)
                    && enter <= distance && (nearest.collider is null || enter < nearest.distance))
                {
                    nearest = new RaycastHit2D { collider = box, point = origin + step * enter, distance = enter };
                }
            }
            return nearest;
        }

        static bool Slab(float start, float step, float low, float high, ref float enter, ref float exit)
        {
            if (Math.Abs(step) < 1e-9f)
            {
                return start >= low && start <= high;
            }
            float first = (low - start) / step;
            float second = (high - start) / step;
            enter = Math.Max(enter, Math.Min(first, second));
            exit = Math.Min(exit, Math.Max(first, second));
            return enter <= exit;
        }
    }
}
