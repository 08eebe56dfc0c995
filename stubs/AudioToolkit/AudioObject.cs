// Replacement for the Audio Toolkit plug-in: AudioObject, one sound being played; it ends after its clip's length unless it loops.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public delegate void AudioEventDelegate(AudioObject audioObject);

	public AudioEventDelegate completelyPlayedDelegate;

	public string audioID { get; internal set; }
	public AudioItem audioItem { get; internal set; }
	public AudioCategory category { get { return audioItem != null ? audioItem.category : null; } }
	public float volume = 1f;

	float played, fadeOut = -1f, fadeLeft;
	bool playing;

	public bool IsPlaying() { return playing; }
	public float clipLength { get { return audioItem != null && audioItem.clip != null ? audioItem.clip.length : 0f; } }

	internal void Begin()
	{
		playing = true;
		played = 0f;
	}

	public void Stop(float fadeOutLength)
	{
		if (!playing) return;
		if (fadeOutLength > 0f) { fadeOut = fadeLeft = fadeOutLength; return; }
		Finish(false);
	}

	void Update()
	{
		if (!playing) return;
		float dt = Time.deltaTime;
		played += dt;
		if (fadeOut > 0f)
		{
			fadeLeft -= dt;
			// The fade only lowers this field, and with no AudioSource nothing gets quieter,
			// unlike Audio Toolkit, where the fade lowers the sound.
			volume = Mathf.Clamp01(fadeLeft / fadeOut);
			if (fadeLeft <= 0f) Finish(false);
			return;
		}
		bool loops = audioItem != null && audioItem.Loop != AudioItem.LoopMode.DoNotLoop;
		if (!loops && played >= clipLength) Finish(true);
	}

	void Finish(bool completely)
	{
		playing = false;
		AudioController.Forget(this);
		AudioEventDelegate d = completelyPlayedDelegate;
		completelyPlayedDelegate = null;
		if (completely && d != null) d(this);
		Destroy(gameObject);
	}
}
