// Stand-in for the Unity engine: animators that play the clips' events, audio that writes the
// sound it plays, and blank placeholder sprites. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays the part of the animation clips: each clip, started by Play(state), by a bool turning
    /// true or at the object's start, sends its events (a method name at a frame) to its object.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, (int, string)[]> m_on_play = new Dictionary<string, (int, string)[]>();
        Dictionary<string, (int, string)[]> m_on_bool = new Dictionary<string, (int, string)[]>();
        (int, string)[] m_on_start;
        Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        string m_state;
        (int, string)[] m_clip;
        int m_time;
        bool m_started;

        /// <summary>The host gives the clip that Play(a_state) starts.</summary>
        public Animator OnPlay(string a_state, params (int, string)[] a_events)
        {
            m_on_play[a_state] = a_events;
            return this;
        }

        /// <summary>The host gives the clip that starts when the bool turns true.</summary>
        public Animator OnBool(string a_bool, params (int, string)[] a_events)
        {
            m_on_bool[a_bool] = a_events;
            return this;
        }

        /// <summary>The host gives the clip that starts with the object.</summary>
        public Animator OnStart(params (int, string)[] a_events)
        {
            m_on_start = a_events;
            return this;
        }

        public bool GetBool(string a_name)
        {
            bool l_value;
            m_bools.TryGetValue(a_name, out l_value);
            return l_value;
        }

        public void SetBool(string a_name, bool a_value)
        {
            bool l_was = GetBool(a_name);
            m_bools[a_name] = a_value;
            if (a_value && !l_was && m_on_bool.ContainsKey(a_name))
            {
                Begin(a_name, m_on_bool[a_name]);
            }
        }

        /// <summary>Playing the state that already plays does not restart it.</summary>
        public void Play(string a_state)
        {
            if (a_state != m_state)
            {
                (int, string)[] l_clip;
                m_on_play.TryGetValue(a_state, out l_clip);
                Begin(a_state, l_clip);
            }
        }

        void Begin(string a_state, (int, string)[] a_clip)
        {
            m_state = a_state;
            m_clip = a_clip;
            m_time = 0;
        }

        internal void Step()
        {
            if (!m_started)
            {
                m_started = true;
                if (m_clip == null && m_on_start != null)
                {
                    Begin("start", m_on_start);
                }
            }
            (int, string)[] l_clip = m_clip;
            if (l_clip == null)
            {
                return;
            }
            m_time++;
            int l_end = 0;
            foreach ((int l_frame, string l_method) in l_clip)
            {
                if (l_frame == m_time)
                {
                    gameObject.SendMessage(l_method);
                    if (m_clip != l_clip)
                    {
                        return;
                    }
                }
                l_end = System.Math.Max(l_end, l_frame);
            }
            if (m_time >= l_end)
            {
                m_clip = null;
            }
        }

        internal override Component Copy()
        {
            Animator l_copy = (Animator)MemberwiseClone();
            l_copy.m_bools = new Dictionary<string, bool>();
            l_copy.Begin(null, null);
            l_copy.m_started = false;
            return l_copy;
        }
    }

    /// <summary>A blank placeholder sound: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string a_name, float a_length)
        {
            name = a_name;
            length = a_length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        bool m_playing;
        int m_start_frame;

        public bool isPlaying
        {
            get { return m_playing && (loop || (Engine.s_frame - m_start_frame) * Time.deltaTime < clip.length); }
        }

        /// <summary>Writes the sound it plays to the output.</summary>
        public void Play()
        {
            m_playing = true;
            m_start_frame = Engine.s_frame;
            Engine.Output.WriteLine("sound: " + clip.name);
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    /// <summary>A blank placeholder picture of a size.</summary>
    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(float a_width, float a_height)
        {
            bounds.max = new Vector3(a_width / 2, a_height / 2);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
