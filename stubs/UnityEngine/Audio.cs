// Stand-in for the engine (Unity): audio clips and sources; playing prints "[sound] <clip name>".
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (the placeholder clips have no data; 1 s by default).</summary>
        public float length = 1f;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        internal override void EngineAwake() { if (playOnAwake && clip && enabled) Play(); }

        internal static void Print(AudioClip c) { if (c) Engine.Out.WriteLine("[sound] " + c.name); }

        public bool isPlaying => playing && clip && (loop || (Time.time - startTime) * Math.Abs(pitch) < clip.length);
        public float time { get => playing ? Time.time - startTime : 0f; set => startTime = Time.time - value; }
        public void Play()
        {
            if (!clip) return;
            playing = true;
            startTime = Time.time;
            Print(clip);
        }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() { if (clip) playing = true; }
        public void PlayOneShot(AudioClip c) => Print(c);
        public void PlayOneShot(AudioClip c, float volumeScale) => Print(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => Print(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) => Print(c);
    }
}
