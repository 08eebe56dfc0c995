// Replacement for the Flux plug-in: FSequence, a cut-scene that plays the events under it along its timeline as frames pass.
using System;
using UnityEngine;

namespace Flux
{
	public class FSequence : MonoBehaviour
	{
		[SerializeField] float _length = 1f;
		[SerializeField] bool _playOnStart = false;

		public Action OnFinishedCallback;

		internal static int playingCount;
		FEvent[] events = new FEvent[0];
		bool initialized, playing;

		public float Length { get { return _length; } set { _length = value; } }
		public float CurrentTime { get; private set; }
		public bool IsPlaying { get { return playing; } }
		public bool HasFinished { get; private set; }

		void Start() { if (_playOnStart) Play(); }

		void OnDisable() { SetPlaying(false); }

		void SetPlaying(bool value)
		{
			if (playing == value) return;
			playing = value;
			playingCount += value ? 1 : -1;
		}

		// Gathers the events under the sequence; the sequence lasts at least until the last one ends.
		public void Init()
		{
			events = GetComponentsInChildren<FEvent>(true);
			foreach (FEvent e in events)
			{
				e.Init(this);
				_length = Math.Max(_length, e.EndTime);
			}
			initialized = true;
		}

		public void Play()
		{
			if (!initialized) Init();
			Rewind();
			HasFinished = false;
			SetPlaying(true);
			Advance(0f);
		}

		public void Stop()
		{
			SetPlaying(false);
			Rewind();
		}

		void Rewind()
		{
			for (int i = events.Length - 1; i >= 0; i--) if (events[i] != null) events[i].StopEvent();
			CurrentTime = 0f;
		}

		void Update() { if (playing) Advance(Time.deltaTime); }

		void Advance(float dt)
		{
			CurrentTime = Math.Min(_length, CurrentTime + dt);
			foreach (FEvent e in events)
			{
				if (e == null) continue;
				try { e.UpdateEvent(CurrentTime); }
				catch (Exception ex) { Debug.LogException(ex); }
			}
			if (CurrentTime < _length || !playing) return;
			SetPlaying(false);
			HasFinished = true;
			if (OnFinishedCallback != null) OnFinishedCallback();
		}
	}

	// Flux.Sequence.IsPlaying: whether a cut-scene is playing now (events check it to act only in play).
	public static class Sequence
	{
		public static bool IsPlaying { get { return FSequence.playingCount > 0; } }
	}
}
