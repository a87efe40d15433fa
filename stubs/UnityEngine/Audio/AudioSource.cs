// Stand-in for UnityEngine.AudioSource (engine not available here): nothing is heard; a source is
// playing for its clip's length of game time (scaled), or until stopped when looping.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;

        // Runtime state (not serialized: a clone starts fresh).
        static readonly List<AudioSource> all = new List<AudioSource>();
        bool playing, paused;
        float position, delay;
        AudioClip playingClip;
        readonly List<float> oneShots = new List<float>();  // time left of each PlayOneShot

        public AudioSource() { all.Add(this); }

        public bool isPlaying => !paused && ((playing && delay <= 0f) || oneShots.Count > 0);
        /// <summary>Playback position in seconds of the clip.</summary>
        public float time { get => position; set => position = value < 0f ? 0f : value; }

        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay)
        {
            if (clip == null) { playing = false; return; }
            if (playing || position >= clip.length) position = 0f;  // a set time is kept for a stopped source
            playing = true; paused = false; playingClip = clip; this.delay = delay;
        }
        public void PlayOneShot(AudioClip clip) { if (clip != null && clip.length > 0f) oneShots.Add(clip.length); }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() { playing = paused = false; position = delay = 0f; oneShots.Clear(); }

        // Switching on plays (playOnAwake) and off stops, noticed at the next step.
        bool wasOn;

        internal static void StepAll(float dt)
        {
            all.RemoveAll(a => a == null);
            foreach (var a in all.ToArray())
            {
                if (a == null) continue;
                bool on = a.isActiveAndEnabled;
                if (on != a.wasOn) { if (!on) a.Stop(); else if (a.playOnAwake && a.clip != null) a.Play(); }
                a.wasOn = on;
                if (on && !a.paused) a.Step(dt);
            }
        }

        internal static void ResetAll() => all.Clear();

        void Step(float dt)
        {
            for (int i = oneShots.Count - 1; i >= 0; i--)
                if ((oneShots[i] -= dt) <= 0f) oneShots.RemoveAt(i);
            if (!playing) return;
            if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
            if (clip != playingClip || clip == null) { playing = false; position = 0f; return; }
            position += dt;
            if (position < clip.length) return;
            if (loop && clip.length > 0f) position %= clip.length;
            else { playing = false; position = 0f; }
        }
    }
}
