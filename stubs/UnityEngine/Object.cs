// Stand-in for the Unity engine: objects, components and messages, only the members that the game
// scripts and the host call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_destroyed;

        internal virtual bool IsAlive()
        {
            return !m_destroyed;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a_left, Object a_right)
        {
            bool l_left_null = ReferenceEquals(a_left, null) || !a_left.IsAlive();
            bool l_right_null = ReferenceEquals(a_right, null) || !a_right.IsAlive();
            if (l_left_null || l_right_null)
            {
                return l_left_null == l_right_null;
            }
            return ReferenceEquals(a_left, a_right);
        }

        public static bool operator !=(Object a_left, Object a_right)
        {
            return !(a_left == a_right);
        }

        public override bool Equals(object a_other)
        {
            return a_other is Object l_other && this == l_other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies a prefab's components and their public fields into a new active object; the
        /// private fields of its scripts start from their initialisers.
        /// </summary>
        public static Object Instantiate(Object a_original, Vector3 a_position, Quaternion a_rotation)
        {
            GameObject l_original = (GameObject)a_original;
            // The copy always starts active here, unlike Unity, which gives the clone the
            // original's active state.
            GameObject l_copy = new GameObject(l_original.name + "(Clone)");
            l_copy.tag = l_original.tag;
            // a_rotation is ignored and only the position is applied, unlike Unity, which gives
            // the copy that rotation.
            l_copy.transform.position = a_position;
            l_copy.transform.localScale = l_original.transform.localScale;
            foreach (Component l_component in l_original.m_components)
            {
                if (!(l_component is Transform))
                {
                    l_copy.Attach(l_component.Copy());
                }
            }
            return l_copy;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object a_object)
        {
            // Passing a component throws an invalid cast here, unlike Unity, which destroys just
            // that component.
            Engine.s_doomed.Add((GameObject)a_object);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool m_active = true;
        internal List<Component> m_components = new List<Component>();

        public GameObject(string a_name)
        {
            name = a_name;
            transform = AddComponent<Transform>();
            Engine.s_objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public void SetActive(bool a_value)
        {
            // Only the flag changes here, while Unity also calls OnEnable or OnDisable on the
            // object's scripts.
            m_active = a_value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component l_component in m_components)
            {
                if (l_component is T l_found)
                {
                    return l_found;
                }
            }
            return null;
        }

        public Component GetComponent(string a_type)
        {
            return m_components.Find(l_component => l_component.GetType().Name == a_type);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component a_component)
        {
            a_component.m_game_object = this;
            m_components.Add(a_component);
            return a_component;
        }

        /// <summary>
        /// Calls the named method, by reflection, on every script of the object that has it.
        /// </summary>
        public void SendMessage(string a_method, object a_value = null)
        {
            foreach (Component l_component in m_components.ToArray())
            {
                if (l_component is MonoBehaviour)
                {
                    Engine.Call(l_component, a_method, a_value);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string a_tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.s_objects.Find(l_object => l_object.m_active && l_object.tag == a_tag);
        }
    }

    public class Component : Object
    {
        internal GameObject m_game_object;

        public GameObject gameObject { get { return m_game_object; } }
        public Transform transform { get { return m_game_object.transform; } }
        public string tag { get { return m_game_object.tag; } }
        public AudioSource audio { get { return m_game_object.audio; } }
        public Rigidbody2D rigidbody2D { get { return m_game_object.rigidbody2D; } }
        public Collider2D collider2D { get { return m_game_object.GetComponent<Collider2D>(); } }

        internal override bool IsAlive()
        {
            return m_game_object.IsAlive();
        }

        public T GetComponent<T>() where T : Component
        {
            return m_game_object.GetComponent<T>();
        }

        public Component GetComponent(string a_type)
        {
            return m_game_object.GetComponent(a_type);
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        internal override Component Copy()
        {
            Component l_copy = (Component)Activator.CreateInstance(GetType());
            foreach (FieldInfo l_field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                l_field.SetValue(l_copy, l_field.GetValue(this));
            }
            return l_copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }
}
