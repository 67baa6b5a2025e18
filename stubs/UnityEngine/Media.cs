// Stand-in for the Unity engine's animation, particle and audio state (Animation, AnimationState, AnimationCurve, ParticleSystem, AudioSource, AudioListener), written for this project's scripts. Nothing moves or sounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float speed = 1, time;
        public bool enabled;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        // A state per clip name, made when first asked for.
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        public bool isPlaying => states.Values.Any(s => s.enabled);
        // Plays the first clip known.
        public bool Play() => states.Count > 0 && Play(states.Keys.First());
        /// <summary>
        /// An unknown name gets a new state here, so this always returns true. In Unity the indexer
        /// returns null for a clip the component lacks, and Play returns false.
        /// </summary>
        public bool Play(string name)
        {
            foreach (var s in states.Values) s.enabled = false;
            var st = this[name];
            st.enabled = true;
            st.time = 0;
            return true;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { if (states.TryGetValue(name, out var s)) { s.enabled = false; s.time = 0; } }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public int length => keys.Length;

        // Hermite segments between keys, using their tangents; clamped outside the keys.
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 0;
            while (t > keys[i + 1].time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }
}
