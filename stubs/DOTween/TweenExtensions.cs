// Replacement for the DOTween plug-in: the controls and queries of a tween (play, pause, kill, restart, is playing ...).
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { if (t != null) t.DoPlay(); return t; }
		public static T Pause<T>(this T t) where T : Tween { if (t != null) t.DoPause(); return t; }
		public static void PlayForward(this Tween t) { if (t != null) t.DoPlay(); }
		public static void Kill(this Tween t, bool complete = false) { if (t != null) t.DoKill(complete); }
		public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f) { if (t != null) t.DoRestart(includeDelay, changeDelayTo); }

		public static bool IsPlaying(this Tween t) { return t != null && t.playing && !t.killed; }
	}
}
