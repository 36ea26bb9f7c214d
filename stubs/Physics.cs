// Stand-in for Unity's physics, not Unity itself: box colliders in world axes, overlap events and
// ray casts. Nothing moves by force; the host places the bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Holds(Vector3 point, int axis) => Math.Abs(point[axis] - transform.position[axis]) < size[axis] / 2;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Collision
    {
        /// <summary>
        /// Carries only the other object; Unity's Collision also gives contact points and relative
        /// velocity.
        /// </summary>
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().ToList();

        // Once a frame: every pair that starts to overlap, with a Rigidbody on at least one side, is told.
        internal static void Step()
        {
            // Only entering is reported. A pair that stops overlapping just drops out of touching,
            // with none of the Exit or Stay messages that Unity sends.
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (Enumerable.Range(0, 3).Any(k => Math.Abs(a.transform.position[k] - b.transform.position[k]) >= (a.size[k] + b.size[k]) / 2)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Tell(a.gameObject, trigger, b);
                    Tell(b.gameObject, trigger, a);
                }
            touching = now;
        }

        static void Tell(GameObject target, bool trigger, Collider other)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
                if (trigger) script.Send("OnTriggerEnter", other);
                else script.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }

        /// <summary>The nearest active collider along the ray, leaving out any that holds its start.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var collider in Colliders())
            {
                if (Enumerable.Range(0, 3).All(k => collider.Holds(origin, k))) continue;
                float enter = 0, exit = float.MaxValue;
                for (int k = 0; k < 3; k++)
                {
                    float low = collider.transform.position[k] - collider.size[k] / 2, high = low + collider.size[k];
                    if (direction[k] == 0)
                    {
                        if (origin[k] < low || origin[k] > high) exit = -1;
                        continue;
                    }
                    float t1 = (low - origin[k]) / direction[k], t2 = (high - origin[k]) / direction[k];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                float distance = enter * direction.magnitude;
                if (enter <= exit && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
