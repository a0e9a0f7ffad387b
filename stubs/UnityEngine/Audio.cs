// Stand-in for the engine (Unity): audio clips and sources; playing prints "[sound] <clip name>".
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (the placeholder clips have no data; 1 s by default).</summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        internal override void EngineAwake() { if (playOnAwake && clip && enabled) Play(); }

        internal static void Print(AudioClip c) { if (c) Engine.Out.WriteLine("[sound] " + c.name); }

        public bool isPlaying => playing && clip && (loop || (Time.time - startTime) * Math.Abs(pitch) < clip.length);
        public void Play()
        {
            if (!clip) return;
            playing = true;
            startTime = Time.time;
            Print(clip);
        }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void PlayOneShot(AudioClip c) => Print(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) => Print(c);
    }
}
