// Stand-in for Unity's audio (UnityEngine.AudioClip, AudioSource; UnityEngine.Audio): nothing is
// heard. A playing source keeps time frame by frame, and every sound a source starts is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public record Sound(float time, AudioSource source, AudioClip clip, float volume);

    public class AudioSource : Component
    {
        /// <summary>Every sound started, oldest first.</summary>
        public static readonly List<Sound> started = new List<Sound>();

        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float spatialBlend;
        public bool playOnAwake = true;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
            started.Add(new Sound(Time.time, this, clip, volume));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            started.Add(new Sound(Time.time, this, clip, volume * volumeScale));

        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
                return;
            time += deltaTime;
            if (time < clip.length)
                return;
            if (loop)
                time %= clip.length;
            else
                (isPlaying, time) = (false, 0);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>The exposed parameters, in dB.</summary>
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public AudioMixerSnapshot snapshot;

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!parameters.ContainsKey(name))
                return false;
            parameters[name] = value;
            return true;
        }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;

        /// <summary>
        /// Switches the snapshot at once and ignores timeToReach, unlike Unity, which blends to the
        /// snapshot over that many seconds.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.snapshot = this;
    }
}
