// Replacement for the UnityTimer plug-in: UnityEngine.Timer, a callback that fires after a time as frames pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Timer
	{
		static readonly List<Timer> timers = new List<Timer>();
		static TimerRunner runner;

		public float duration { get; private set; }
		public bool isLooped { get; set; }
		public bool isCompleted { get; private set; }
		public bool isPaused { get; private set; }
		public bool isCancelled { get; private set; }
		public bool isDone { get { return isCompleted || isCancelled || (hasOwner && owner == null); } }

		readonly Action onComplete;
		readonly Action<float> onUpdate;
		readonly bool usesRealTime, hasOwner;
		readonly MonoBehaviour owner;
		float elapsed;

		Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool usesRealTime, MonoBehaviour owner)
		{
			this.duration = duration;
			this.onComplete = onComplete;
			this.onUpdate = onUpdate;
			this.isLooped = isLooped;
			this.usesRealTime = usesRealTime;
			this.owner = owner;
			hasOwner = !ReferenceEquals(owner, null);
		}

		// Starts a timer; with an owner, it ends quietly when the owner is destroyed.
		public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null,
			bool isLooped = false, bool useRealTime = false, MonoBehaviour autoDestroyOwner = null)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("TimerManager");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TimerRunner>();
			}
			Timer t = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime, autoDestroyOwner);
			timers.Add(t);
			return t;
		}

		public static void Cancel(Timer timer) { if (timer != null) timer.Cancel(); }

		public void Cancel() { if (!isDone) isCancelled = true; }
		public void Pause() { if (!isDone) isPaused = true; }
		public void Resume() { isPaused = false; }

		void Step(float scaled, float unscaled)
		{
			if (isDone || isPaused) return;
			elapsed += usesRealTime ? unscaled : scaled;
			if (onUpdate != null) onUpdate(Math.Min(elapsed, duration));
			if (elapsed < duration) return;
			if (onComplete != null) onComplete();
			// A looped timer carries the time past its duration into the next lap (1.3 s elapsed
			// on a 1 s timer starts the lap at 0.3 s), whereas the UnityTimer plug-in restarts the
			// lap at the current time and drops the overshoot.
			if (isLooped) elapsed -= duration > 0f ? duration : elapsed;
			else isCompleted = true;
		}

		// The hidden component whose Update advances the timers.
		sealed class TimerRunner : MonoBehaviour
		{
			void Update()
			{
				float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
				foreach (Timer t in timers.ToArray())
				{
					try { t.Step(dt, udt); }
					catch (Exception ex) { Debug.LogException(ex); t.Cancel(); }
				}
				timers.RemoveAll(t => t.isDone);
			}
		}
	}
}
