// Stand-in of Unity's 2D physics: boxes, bodies with gravity, trigger messages, rays and circles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Every collider is an axis-aligned box here that ignores rotation; Unity's Collider2D is the
    /// base of box, circle and other shapes.
    /// </summary>
    public class Collider2D : Component {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal Vector2 center => transform.position;

        // Whether the two boxes come closer than slack (a negative slack asks for real overlap).
        internal bool Meets(Collider2D other, float slack) =>
            Math.Abs(center.x - other.center.x) < (size.x + other.size.x) / 2 + slack
            && Math.Abs(center.y - other.center.y) < (size.y + other.size.y) / 2 + slack;

        internal bool InMask(int layerMask) => (layerMask & 1 << gameObject.layer) != 0;
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;

        // Mass 1.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public enum ForceMode2D { Force, Impulse }

    public struct RaycastHit2D {
        public Vector2 point;
        public float distance;
        public Collider2D collider;
    }

    public static class Physics2D {
        static HashSet<(Collider2D, Collider2D)> touching = new();

        static Collider2D[] Colliders() => Object.FindObjectsOfType<Collider2D>();

        internal static void Step() {
            float dt = Time.deltaTime;
            Collider2D[] all = Colliders();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
                body.velocity += new Vector2(0, -9.81f) * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                body.transform.Rotate(Vector3.forward * body.angularVelocity * dt);
                foreach (Collider2D own in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (Collider2D ground in all.Where(c => !c.isTrigger && !c.GetComponent<Rigidbody2D>() && own.Meets(c, -0.001f))) {
                        // Only lifts a solid body onto the top of a static box, unlike Unity,
                        // which also blocks it from the sides and below.
                        body.transform.position += Vector3.up * (ground.center.y + ground.size.y / 2 - own.center.y + own.size.y / 2);
                        if (body.velocity.y < 0) body.velocity.y = 0;
                    }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            // Only OnTriggerEnter2D is sent here; Unity also sends OnTriggerStay2D and
            // OnTriggerExit2D.
            foreach (Collider2D a in all)
                foreach (Collider2D b in all)
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Meets(b, 0.001f)) {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                            foreach (Component c in a.gameObject.components.ToList()) Engine.Send(c, "OnTriggerEnter2D", b);
                    }
            touching = now;
        }

        // The nearest box that the ray meets within distance; a miss leaves point and distance zero and no collider.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders().Where(c => c.InMask(layerMask))) {
                float enter = 0, exit = distance;
                void Slab(float from, float toward, float half) {
                    if (toward == 0) {
                        if (Math.Abs(from) > half) exit = -1;
                        return;
                    }
                    float t1 = (-half - from) / toward, t2 = (half - from) / toward;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                Slab(origin.x - c.center.x, direction.x, c.size.x / 2);
                Slab(origin.y - c.center.y, direction.y, c.size.y / 2);
                if (enter <= exit && enter < nearest) {
                    nearest = enter;
                    hit.point = origin + direction * enter;
                    hit.distance = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => c.InMask(layerMask) && (point - new Vector2(
                Mathf.Clamp(point.x, c.center.x - c.size.x / 2, c.center.x + c.size.x / 2),
                Mathf.Clamp(point.y, c.center.y - c.size.y / 2, c.center.y + c.size.y / 2))).magnitude <= radius);
    }
}
