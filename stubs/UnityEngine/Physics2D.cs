// Stand-in for the Unity engine: 2D physics with axis-aligned boxes, gravity, solid ground and
// walls, friction, trigger enters and point queries. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        /// <summary>
        /// This stub's physics never reads it, so setting it turns nothing, unlike Unity, where it
        /// rotates the body.
        /// </summary>
        public float rotation;

        /// <summary>Mass 1: an impulse adds to the velocity.</summary>
        public void AddForce(Vector2 a_force, ForceMode2D a_mode)
        {
            velocity = velocity + a_force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal Vector2 m_size = new Vector2(1, 1);

        internal Vector2 Min()
        {
            Vector3 l_scale = transform.localScale;
            return new Vector2(transform.position.x - Math.Abs(m_size.x * l_scale.x) / 2, transform.position.y - Math.Abs(m_size.y * l_scale.y) / 2);
        }

        internal Vector2 Max()
        {
            Vector3 l_scale = transform.localScale;
            return new Vector2(transform.position.x + Math.Abs(m_size.x * l_scale.x) / 2, transform.position.y + Math.Abs(m_size.y * l_scale.y) / 2);
        }

        /// <summary>How deep the two boxes overlap on each axis; both positive when they do.</summary>
        internal Vector2 Overlap(Collider2D a_other)
        {
            Vector2 l_min = Min(), l_max = Max(), l_other_min = a_other.Min(), l_other_max = a_other.Max();
            return new Vector2(Math.Min(l_max.x, l_other_max.x) - Math.Max(l_min.x, l_other_min.x),
                               Math.Min(l_max.y, l_other_max.y) - Math.Max(l_min.y, l_other_min.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get { return m_size; } set { m_size = value; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        const float c_gravity = -9.81f;
        const float c_friction = 0.4f;
        static HashSet<(Collider2D, Collider2D)> s_touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The topmost box under the point: the newest object first.</summary>
        public static Collider2D OverlapPoint(Vector2 a_point)
        {
            List<GameObject> l_objects = Engine.Objects;
            for (int i = l_objects.Count - 1; i >= 0; i--)
            {
                Collider2D l_box = l_objects[i].GetComponent<Collider2D>();
                if (l_box != null)
                {
                    Vector2 l_min = l_box.Min(), l_max = l_box.Max();
                    if (a_point.x >= l_min.x && a_point.x <= l_max.x && a_point.y >= l_min.y && a_point.y <= l_max.y)
                    {
                        return l_box;
                    }
                }
            }
            return null;
        }

        /// <summary>Only the zero direction is used: what lies under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 a_origin, Vector2 a_direction)
        {
            return new RaycastHit2D { collider = OverlapPoint(a_origin) };
        }

        internal static void Step()
        {
            List<GameObject> l_objects = Engine.Objects;
            List<Collider2D> l_boxes = new List<Collider2D>();
            foreach (GameObject l_object in l_objects)
            {
                Collider2D l_box = l_object.GetComponent<Collider2D>();
                if (l_box != null)
                {
                    l_boxes.Add(l_box);
                }
            }
            foreach (GameObject l_object in l_objects)
            {
                Rigidbody2D l_body = l_object.rigidbody2D;
                // A kinematic body is not moved at all here, unlike Unity, where it still moves by
                // its velocity.
                if (l_body != null && !l_body.isKinematic)
                {
                    Move(l_body, l_object.GetComponent<Collider2D>(), l_boxes);
                }
            }

            HashSet<(Collider2D, Collider2D)> l_touching = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> l_entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < l_boxes.Count; i++)
            {
                for (int j = i + 1; j < l_boxes.Count; j++)
                {
                    Collider2D l_first = l_boxes[i], l_second = l_boxes[j];
                    Vector2 l_overlap = l_first.Overlap(l_second);
                    if ((l_first.isTrigger || l_second.isTrigger)
                        && (l_first.rigidbody2D != null || l_second.rigidbody2D != null)
                        && l_overlap.x > 0 && l_overlap.y > 0)
                    {
                        l_touching.Add((l_first, l_second));
                        if (!s_touching.Contains((l_first, l_second)))
                        {
                            l_entered.Add((l_first, l_second));
                        }
                    }
                }
            }
            s_touching = l_touching;
            // Only enter messages are sent, while Unity also sends OnTriggerStay2D and
            // OnTriggerExit2D.
            foreach ((Collider2D l_first, Collider2D l_second) in l_entered)
            {
                l_first.gameObject.SendMessage("OnTriggerEnter2D", l_second);
                l_second.gameObject.SendMessage("OnTriggerEnter2D", l_first);
            }
        }

        /// <summary>
        /// Gravity, then the move; a solid box (no body, not a trigger) pushes the body out on the
        /// axis of least overlap and zeroes that part of its velocity. On the ground friction
        /// slows it until it stops.
        /// </summary>
        static void Move(Rigidbody2D a_body, Collider2D a_box, List<Collider2D> a_boxes)
        {
            Vector2 l_velocity = a_body.velocity;
            l_velocity.y += c_gravity * Time.deltaTime;
            Transform l_transform = a_body.transform;
            l_transform.position = l_transform.position + (Vector3)(l_velocity * Time.deltaTime);
            if (a_box == null || a_box.isTrigger)
            {
                a_body.velocity = l_velocity;
                return;
            }
            bool l_grounded = false;
            foreach (Collider2D l_solid in a_boxes)
            {
                // Bodies never push each other here, since only colliders without a body block a
                // body. In Unity, two solid bodies collide.
                if (l_solid.isTrigger || l_solid.rigidbody2D != null)
                {
                    continue;
                }
                Vector2 l_overlap = a_box.Overlap(l_solid);
                if (l_overlap.x <= 0 || l_overlap.y <= 0)
                {
                    continue;
                }
                Vector3 l_position = l_transform.position;
                if (l_overlap.x < l_overlap.y)
                {
                    l_position.x += l_position.x < l_solid.transform.position.x ? -l_overlap.x : l_overlap.x;
                    l_velocity.x = 0;
                }
                else
                {
                    bool l_above = l_position.y > l_solid.transform.position.y;
                    l_position.y += l_above ? l_overlap.y : -l_overlap.y;
                    l_velocity.y = 0;
                    l_grounded |= l_above;
                }
                l_transform.position = l_position;
            }
            if (l_grounded)
            {
                float l_slowing = -c_friction * c_gravity * Time.deltaTime;
                l_velocity.x = Math.Abs(l_velocity.x) <= l_slowing ? 0 : l_velocity.x - Math.Sign(l_velocity.x) * l_slowing;
            }
            a_body.velocity = l_velocity;
        }
    }
}
