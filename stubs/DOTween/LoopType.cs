// Replacement for the DOTween plug-in: LoopType.
namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo, Incremental }
}
