// Replacement for the DOTween plug-in: RotateMode.
namespace DG.Tweening
{
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
}
