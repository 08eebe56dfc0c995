// Stand-in for the Unity engine: UnityEngine.AudioSource, a holder of its clip and settings; playing is tracked in time, no sound is made.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        float startTime, pausedAt = -1f;
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        // A clip plays until its length has passed (for ever when looping); a clip of no length ends at once.
        public bool isPlaying
        {
            get
            {
                if (!playing || pausedAt >= 0f) return false;
                if (loop) return true;
                if (clip == null || Time.time - startTime >= clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch))) playing = false;
                return playing;
            }
        }
        public float time
        {
            get { if (!playing) return 0f; float t = (pausedAt >= 0f ? pausedAt : Time.time) - startTime; return clip != null && clip.length > 0f && loop ? t % clip.length : t; }
            set { startTime = Time.time - value; }
        }

        public void Play() { playing = clip != null; pausedAt = -1f; startTime = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; pausedAt = -1f; }
        public void Pause() { if (playing && pausedAt < 0f) pausedAt = Time.time; }
        public void UnPause() { if (pausedAt >= 0f) { startTime += Time.time - pausedAt; pausedAt = -1f; } }
    }
}
