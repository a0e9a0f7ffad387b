// Stand-in for the engine (Unity): audio clips and sources; playing prints "[sound] <clip name>", unless at volume 0.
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
        public float pitch = 1f;
        float vol = 1f;
        /// <summary>A source playing unheard at volume 0 is heard (printed) once its volume is raised.</summary>
        public float volume { get => vol; set { if (vol <= 0f && value > 0f && isPlaying) Print(clip); vol = value; } }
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
            if (vol > 0f) Print(clip);
        }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void PlayOneShot(AudioClip c) { if (vol > 0f) Print(c); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { if (volume > 0f) Print(c); }
    }
}
