// Replacement for the Flux plug-in: FTweenEvent, an event that moves one property of its owner from the tween's start to its end over its span.
using UnityEngine;

namespace Flux
{
	public abstract class FTweenEvent<T> : FEvent where T : FTweenBase, new()
	{
		[SerializeField] protected T _tween = new T();

		protected abstract void ApplyProperty(float t);

		protected override void OnTrigger(float timeSinceTrigger) { OnUpdateEvent(timeSinceTrigger); }
		protected override void OnUpdateEvent(float timeSinceTrigger) { ApplyProperty(LengthTime <= 0f ? 1f : timeSinceTrigger / LengthTime); }
		protected override void OnFinish() { ApplyProperty(1f); }
		protected override void OnStop() { }
	}
}
