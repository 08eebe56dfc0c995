/*
 * Runs the curtain transitions of the defeat screen. Open opens the curtain over 0.5. Close first
 * fades Drop out over 0.5, then closes the curtain over 0.5, one after the other. The steps are
 * driven from OnUpdate, and a type with no case leaves the enumerator null, so the task ends on
 * its first update.
 */
using UnityEngine;
using DG.Tweening;
using LegacyNodeCanvas;
using System.Collections;

namespace BattleEngine.Task.Defeat
{
	public class ActionFade : DefeatActionTask
	{
		public enum Type
		{
			Open,
			Close
		}

		public Type type;

		IEnumerator enumerator;


		override protected string info {
			get {
				// For example, this gives "Fade [Close]".
				return "Fade [" + type.ToString () + "]";
			}
		}


		protected override void OnExecute ()
		{
			switch (type)
			{
			case Type.Open:
				enumerator = FadeOpen ();
				break;

			case Type.Close:
				enumerator = FadeClose ();
				break;

			default:
				enumerator = null;
				break;
			}
		}


		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}

			if (enumerator == null) {
				EndAction();
			}
		}


		IEnumerator FadeOpen ()
		{
			bool isFade = true;
			BattleManager.UI.Root.Curtain.Open (0.5f, () => {
				isFade = false;
            });

            while (isFade) {
                yield return null;
            }
		}


		IEnumerator FadeClose ()
		{
			bool isFade = true;
			BattleManager.UI.Root.Drop.FadeOut (0.5f, () => {
				isFade = false;
			});

			while (isFade) {
				yield return null;
            }

			// The flag is raised again before the second call, so the loop below waits for the
			// curtain's own callback and not the fade's.
			isFade = true;
			BattleManager.UI.Root.Curtain.Close (0.5f, () => {
				isFade = false;
			});

            while (isFade) {
                yield return null;
            }
		}

	}
}
