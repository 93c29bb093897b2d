// Stand-in for the Unity engine, not the engine: animation, sound, lights, particles and text,
// written from what the game's scripts in src/ and the example host call. Nothing is drawn or
// heard; each keeps the state that the scripts and the host read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters set on it; the host can say that the clip a trigger starts calls a
    /// method on its object after so many seconds, as an animation clip's event does.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly List<(string trigger, float seconds, string method)> events = new List<(string, float, string)>();
        private readonly List<(float time, string method)> due = new List<(float, string)>();

        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            foreach ((string trigger, float seconds, string method) in events.Where(e => e.trigger == name))
            {
                due.Add((Time.time + seconds, method));
            }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void AddEvent(string trigger, float seconds, string method)
        {
            events.Add((trigger, seconds, method));
        }

        internal void Tick()
        {
            foreach ((float time, string method) in due.Where(d => Time.time >= d.time).ToList())
            {
                due.Remove((time, method));
                gameObject.SendMessage(method);
            }
        }
    }

    /// <summary>
    /// A blank placeholder for a sound: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        private float playingUntil = -1;

        /// <summary>
        /// Playing while the clip's length runs, in real time.
        /// </summary>
        public bool isPlaying
        {
            get { return Engine.RealTime < playingUntil; }
        }

        public void Play()
        {
            playingUntil = clip == null ? -1 : Engine.RealTime + clip.length;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class MeshRenderer : Component
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        private float started = -1;

        /// <summary>
        /// Alive for its duration from the first frame it is asked about.
        /// </summary>
        public bool IsAlive()
        {
            if (started < 0)
            {
                started = Time.time;
            }
            return Time.time - started < duration;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Keeps the values of its exposed parameters.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
