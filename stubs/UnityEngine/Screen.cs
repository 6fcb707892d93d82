// Stand-in for the Unity engine: a fixed screen, an orthographic camera, touch input and a GUI that
// writes what it shows to the output. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 800 by 480, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static float dpi { get { return 0; } }
    }

    public class Camera : Behaviour
    {
        /// <summary>Half the screen's height in world units.</summary>
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject l_object = GameObject.FindGameObjectWithTag("MainCamera");
                return l_object == null ? null : l_object.GetComponent<Camera>();
            }
        }

        public int pixelWidth { get { return Screen.width; } }

        float PixelsPerUnit()
        {
            return Screen.height / (2 * orthographicSize);
        }

        public Vector3 ScreenToWorldPoint(Vector3 a_point)
        {
            return new Vector3((a_point.x - Screen.width / 2f) / PixelsPerUnit() + transform.position.x,
                               (a_point.y - Screen.height / 2f) / PixelsPerUnit() + transform.position.y);
        }

        public Vector3 WorldToScreenPoint(Vector3 a_point)
        {
            return new Vector3((a_point.x - transform.position.x) * PixelsPerUnit() + Screen.width / 2f,
                               (a_point.y - transform.position.y) * PixelsPerUnit() + Screen.height / 2f);
        }
    }

    public enum TouchPhase
    {
        Began,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch[] s_touches = new Touch[0];
        internal static bool s_mouse_up;

        public static Touch[] touches { get { return s_touches; } }
        public static int touchCount { get { return s_touches.Length; } }
        public static Vector3 mousePosition { get; internal set; }

        public static Touch GetTouch(int a_index)
        {
            return s_touches[a_index];
        }

        /// <summary>
        /// a_button is ignored, so every button's release reads the same flag, unlike Unity, which
        /// tells buttons apart.
        /// </summary>
        public static bool GetMouseButtonUp(int a_button)
        {
            return s_mouse_up;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float a_x, float a_y, float a_width, float a_height)
        {
            x = a_x;
            y = a_y;
            width = a_width;
            height = a_height;
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>
    /// Each label, box, button or text field writes its text to the output when it differs from
    /// what that spot showed the frame before.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;
        internal static Dictionary<Rect, string> s_last = new Dictionary<Rect, string>();
        static Dictionary<Rect, string> s_shown = new Dictionary<Rect, string>();
        internal static string s_pressed;
        internal static string s_typed;
        static string s_next_name;
        static string s_focused;

        static void Show(Rect a_spot, string a_text)
        {
            string l_before;
            if (!s_last.TryGetValue(a_spot, out l_before) || l_before != a_text)
            {
                Engine.Output.WriteLine(a_text);
            }
            s_shown[a_spot] = a_text;
        }

        internal static void EndFrame()
        {
            s_last = s_shown;
            s_shown = new Dictionary<Rect, string>();
        }

        public static void Label(Rect a_spot, string a_text)
        {
            Show(a_spot, a_text);
        }

        public static void Box(Rect a_spot, string a_text)
        {
            Show(a_spot, a_text);
        }

        /// <summary>True in the frame when the player pressed a button with this text.</summary>
        public static bool Button(Rect a_spot, string a_text)
        {
            Show(a_spot, "[" + a_text + "]");
            // A press counts for every button with that text, whatever a_spot is, unlike Unity,
            // which checks that the click falls inside the rect.
            return a_text == s_pressed;
        }

        /// <summary>The focused field takes what the player typed, up to a_max_length.</summary>
        public static string TextField(Rect a_spot, string a_text, int a_max_length)
        {
            if (s_typed != null && s_next_name != null && s_next_name == s_focused)
            {
                a_text += s_typed;
                s_typed = null;
            }
            s_next_name = null;
            if (a_text.Length > a_max_length)
            {
                a_text = a_text.Substring(0, a_max_length);
            }
            Show(a_spot, "field: " + a_text);
            return a_text;
        }

        public static void SetNextControlName(string a_name)
        {
            s_next_name = a_name;
        }

        public static void FocusControl(string a_name)
        {
            s_focused = a_name;
        }
    }
}
