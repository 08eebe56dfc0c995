// Replacement for the DOTween plug-in: the option types that name a tweener's value kind.
namespace DG.Tweening.Plugins.Options
{
	public struct NoOptions { }
	public struct FloatOptions { }
	public struct ColorOptions { }
	public struct VectorOptions { }
	public struct QuaternionOptions { }
}
