// Stand-in for the Unity engine: UnityEngine.ParticleSystem, a holder of its play state; nothing is emitted.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public float time { get; set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; isPaused = false; time = 0f; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        public bool IsAlive() { return IsAlive(true); }
        /// <summary>
        /// Follows isPlaying only; Unity also counts a paused system with live particles as alive.
        /// </summary>
        public bool IsAlive(bool withChildren) { return isPlaying; }
    }
}
