// Stand-in for the Unity engine: the frame loop and the scene, with the few calls that let a host
// play the engine's part (load a level, run frames, tap, type, press). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where sounds, GUI text and drawn lines are written.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Builds the objects of the named level; the host sets it.</summary>
        public static Action<string> LevelLoader;

        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<GameObject> s_doomed = new List<GameObject>();
        internal static string s_next_level;
        internal static int s_frame;
        static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The active objects of the running scene, oldest first.</summary>
        public static List<GameObject> Objects
        {
            get { return s_objects.FindAll(l_object => l_object.m_active); }
        }

        /// <summary>Keeps an object out of the running scene, as a prefab to instantiate.</summary>
        public static GameObject Prefab(GameObject a_object)
        {
            s_objects.Remove(a_object);
            return a_object;
        }

        public static void Load(string a_level)
        {
            foreach (GameObject l_object in s_objects)
            {
                l_object.m_destroyed = true;
            }
            s_objects.Clear();
            s_doomed.Clear();
            GUI.s_last.Clear();
            LevelLoader(a_level);
        }

        /// <summary>
        /// One frame: Start of new scripts, physics with trigger enters, Update, animators, OnGUI,
        /// then the objects destroyed this frame go and an asked-for level replaces the scene.
        /// </summary>
        public static void Step()
        {
            s_frame++;
            foreach (MonoBehaviour l_script in Scripts())
            {
                if (!l_script.m_started && l_script.gameObject.m_active)
                {
                    l_script.m_started = true;
                    Call(l_script, "Start", null);
                }
            }
            Physics2D.Step();
            RunScripts("Update");
            foreach (GameObject l_object in Objects)
            {
                Animator l_animator = l_object.GetComponent<Animator>();
                if (!ReferenceEquals(l_animator, null))
                {
                    l_animator.Step();
                }
            }
            RunScripts("OnGUI");
            GUI.EndFrame();
            foreach (GameObject l_object in s_doomed)
            {
                l_object.m_destroyed = true;
                s_objects.Remove(l_object);
            }
            s_doomed.Clear();
            if (s_next_level != null)
            {
                string l_level = s_next_level;
                s_next_level = null;
                Load(l_level);
            }
        }

        /// <summary>A tap: one frame with the touch begun at the point, one with it ended.</summary>
        public static void Tap(Vector2 a_screen_point)
        {
            Input.mousePosition = a_screen_point;
            Input.s_touches = new Touch[] { new Touch { phase = TouchPhase.Began, position = a_screen_point } };
            Step();
            Input.s_touches[0].phase = TouchPhase.Ended;
            Input.s_mouse_up = true;
            Step();
            Input.s_touches = new Touch[0];
            Input.s_mouse_up = false;
        }

        /// <summary>Types the text into the focused text field, in one frame.</summary>
        public static void Type(string a_text)
        {
            GUI.s_typed = a_text;
            Step();
            GUI.s_typed = null;
        }

        /// <summary>Presses the GUI button that shows this text, in one frame.</summary>
        public static void Press(string a_label)
        {
            GUI.s_pressed = a_label;
            Step();
            GUI.s_pressed = null;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> l_scripts = new List<MonoBehaviour>();
            foreach (GameObject l_object in Objects)
            {
                foreach (Component l_component in l_object.m_components)
                {
                    if (l_component is MonoBehaviour l_script)
                    {
                        l_scripts.Add(l_script);
                    }
                }
            }
            return l_scripts;
        }

        static void RunScripts(string a_method)
        {
            foreach (MonoBehaviour l_script in Scripts())
            {
                if (l_script.m_started && l_script.enabled && l_script.gameObject.m_active)
                {
                    Call(l_script, a_method, null);
                }
            }
        }

        /// <summary>
        /// Calls a script's method by name, with the value if it takes one. As in Unity, an
        /// exception in a script is logged and the frame goes on.
        /// </summary>
        internal static void Call(Component a_script, string a_method, object a_value)
        {
            (Type, string) l_key = (a_script.GetType(), a_method);
            MethodInfo l_method;
            if (!s_methods.TryGetValue(l_key, out l_method))
            {
                l_method = l_key.Item1.GetMethod(a_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                s_methods[l_key] = l_method;
            }
            if (l_method == null)
            {
                return;
            }
            try
            {
                l_method.Invoke(a_script, l_method.GetParameters().Length == 0 ? null : new object[] { a_value });
            }
            catch (TargetInvocationException l_e)
            {
                Debug.LogError(l_e.InnerException);
            }
        }
    }
}
