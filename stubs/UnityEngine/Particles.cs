// Stand-in for the Unity engine (UnityEngine): ParticleSystem that records whether it plays and emits.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;
        public bool enableEmission { get; set; } = true;
        public bool isPlaying { get { return playing; } }
        /// <summary>Stand-in only: particles asked for by Emit since the last Clear.</summary>
        public int EmittedCount { get; private set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { playing = true; if (withChildren) ForChildren(p => p.playing = true); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; if (withChildren) ForChildren(p => p.playing = false); }
        public void Clear(bool withChildren) { EmittedCount = 0; if (withChildren) ForChildren(p => p.EmittedCount = 0); }
        public void Emit(int count) { EmittedCount += count; }

        void ForChildren(Action<ParticleSystem> act)
        {
            if (gameObject == null) return;
            foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) if (p != this) act(p);
        }
    }
}
