// Replacement for the Flux plug-in: FEvent, a span of a cut-scene timeline that acts on its owner while the sequence plays through it.
using UnityEngine;

namespace Flux
{
	public abstract class FEvent : MonoBehaviour
	{
		[SerializeField] protected Transform _owner;
		[SerializeField] protected float _startTime;
		[SerializeField] protected float _lengthTime = 1f;

		public Transform Owner { get { return _owner != null ? _owner : transform; } set { _owner = value; } }
		public FSequence Sequence { get; internal set; }
		public float StartTime { get { return _startTime; } set { _startTime = value; } }
		public float LengthTime { get { return _lengthTime; } set { _lengthTime = value; } }
		public float EndTime { get { return _startTime + _lengthTime; } }
		public bool HasTriggered { get; private set; }
		public bool HasFinished { get; private set; }

		protected virtual void SetDefaultValues() { }
		protected virtual void OnTrigger(float timeSinceTrigger) { }
		protected virtual void OnUpdateEvent(float timeSinceTrigger) { }
		protected virtual void OnFinish() { }
		protected virtual void OnStop() { }

		internal void Init(FSequence sequence)
		{
			Sequence = sequence;
		}

		// Brings the event to the sequence time: triggers it, updates it and finishes it as the time passes its span.
		internal void UpdateEvent(float sequenceTime)
		{
			if (HasFinished || sequenceTime < _startTime) return;
			float local = sequenceTime - _startTime;
			if (!HasTriggered)
			{
				HasTriggered = true;
				OnTrigger(Mathf.Min(local, _lengthTime));
			}
			else if (local < _lengthTime)
			{
				OnUpdateEvent(local);
			}
			if (local >= _lengthTime)
			{
				HasFinished = true;
				OnFinish();
			}
		}

		internal void StopEvent()
		{
			if (HasTriggered) OnStop();
			HasTriggered = HasFinished = false;
		}
	}
}
