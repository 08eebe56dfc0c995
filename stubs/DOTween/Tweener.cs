// Replacement for the DOTween plug-in: Tweener, a tween that moves one value from a start to an end.
namespace DG.Tweening
{
	public abstract class Tweener : Tween
	{
		internal Tweener() { }

		public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
		public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false);
		public Tweener ChangeEndValue(object newEndValue, bool snapStartValue) { return ChangeEndValue(newEndValue, -1f, snapStartValue); }
		public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f);
	}
}
