// Stand-in for the Unity engine (UnityEngine): legacy Animation with named states (records what plays; time runs with Time.time), AnimationClip, Animator.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public class AnimationClip : Object
    {
        public AnimationClip() { }
        /// <summary>Stand-in only: a clip of the given name and length in seconds.</summary>
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; private set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal Animation owner;
        bool on;
        float speedValue = 1f, baseTime, since;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            this.owner = owner; this.clip = clip; this.name = name; wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }
        internal AnimationState CopyFor(Animation newOwner) { var s = (AnimationState)MemberwiseClone(); s.owner = newOwner; return s; }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }
        public float weight { get; set; }
        public int layer { get; set; }
        /// <summary>Playing state; while on, time advances with Time.time × speed.</summary>
        public bool enabled { get { return on; } set { Rebase(); on = value; } }
        public float speed { get { return speedValue; } set { Rebase(); speedValue = value; } }
        public float time { get { return on ? baseTime + (Time.time - since) * speedValue : baseTime; } set { baseTime = value; since = Time.time; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        void Rebase() { baseTime = time; since = Time.time; }

        // A non-looping state stops once its time has passed its length.
        internal bool Running
        {
            get
            {
                if (!on) return false;
                bool loops = wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever
                             || (wrapMode == WrapMode.Default && owner != null && (owner.wrapMode == WrapMode.Loop || owner.wrapMode == WrapMode.PingPong || owner.wrapMode == WrapMode.ClampForever));
                float t = time;
                if (!loops && (speedValue >= 0f ? t >= length : t <= 0f)) { on = false; baseTime = 0f; since = Time.time; }
                return on;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }
        /// <summary>Stand-in only: name of the last state played (Play/CrossFade/Blend), null before any.</summary>
        public string LastPlayed { get; private set; }

        // States are owned by this component; a copy made by Instantiate gets its own states on first use.
        List<AnimationState> States
        {
            get
            {
                if (states.Count > 0 && states[0].owner != this)
                {
                    var mine = new List<AnimationState>(states.Count);
                    foreach (var s in states) mine.Add(s.owner == this ? s : s.CopyFor(this));
                    states = mine;
                }
                return states;
            }
        }

        public AnimationState this[string name] { get { foreach (var s in States) if (s.name == name) return s; return null; } }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(States).GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            var list = States;
            list.RemoveAll(s => s.name == newName);
            list.Add(new AnimationState(this, clip, newName));
            if (this.clip == null) this.clip = clip;
        }
        public AnimationClip GetClip(string name) { var s = this[name]; return s != null ? s.clip : null; }

        public bool isPlaying { get { foreach (var s in States) if (s.Running) return true; return false; } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.Running; }

        AnimationState DefaultState()
        {
            if (clip == null) return States.Count > 0 ? States[0] : null;
            foreach (var s in States) if (s.clip == clip) return s;
            return null;
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { var s = DefaultState(); return s != null && Start(s, mode, 1f); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode) { var s = this[animation]; return s != null && Start(s, mode, 1f); }
        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
        /// <summary>
        /// CrossFade ignores fadeLength. It stops the other states at once (those on the same
        /// layer, or all of them with StopAll) and starts this one at full weight. Unity instead
        /// fades the weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { var s = this[animation]; if (s != null) Start(s, mode, 1f); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        /// <summary>
        /// Blend ignores fadeLength and sets the target weight at once, whereas Unity moves the
        /// weight toward it over fadeLength seconds.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            var s = this[animation];
            if (s == null) return;
            s.enabled = true; s.weight = targetWeight; LastPlayed = s.name;
        }

        bool Start(AnimationState state, PlayMode mode, float weight)
        {
            foreach (var s in States)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.enabled = false; s.weight = 0f; s.time = 0f; }
            state.enabled = true; state.weight = weight; LastPlayed = state.name;
            return true;
        }

        public void Stop() { foreach (var s in States) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>Stand-in only: name of the last state played or faded to.</summary>
        public string LastPlayed { get; private set; }
        /// <summary>
        /// Play and CrossFade only record the state name. Unlike Unity's Animator, no state machine
        /// runs, nothing is checked against the controller, and the transition duration is ignored.
        /// </summary>
        public void Play(string stateName) { LastPlayed = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { LastPlayed = stateName; }
    }
}
