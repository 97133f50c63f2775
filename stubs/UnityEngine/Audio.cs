// Stand-in for the Unity engine (UnityEngine): AudioClip, AudioSource (records what it plays).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float len = 1f; // a blank clip lasts one second
        public float length { get { return len; } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, len = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float startedAt, pausedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>Stand-in only: how many times Play/PlayOneShot was called, and the last clip played.</summary>
        public int PlayCount { get; private set; }
        public AudioClip LastPlayed { get; private set; }
        /// <summary>Stand-in only: raised for every Play/PlayOneShot (source, clip).</summary>
        public static event Action<AudioSource, AudioClip> Played;

        static float Now { get { return Time.realtimeSinceStartup; } }

        /// <summary>True from Play until Stop, or until the clip's length has passed (real time) when not looping.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (!loop && (clip == null || Now - startedAt >= clip.length)) playing = false;
                return playing;
            }
        }

        public void Play() { playing = true; paused = false; startedAt = Now; Record(clip); }
        public void PlayOneShot(AudioClip clip) { Record(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Record(clip); }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Now - startedAt; } }
        void Record(AudioClip c) { PlayCount++; LastPlayed = c; Played?.Invoke(this, c); }
    }
}
