// Replacement for the DOTween plug-in: DOGetter and DOSetter, the value accessors of a tween.
namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}
