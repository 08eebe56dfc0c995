/*
 * Plays the loaded gacha animation until it finishes or the player taps, then clears it and
 * unloads its assets before ending the action.
 */
using System.Collections;
using NodeCanvas;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace GachaEngine
{
	public class EffectPlayAction : EffectActionTask
	{
		protected override void OnExecute()
		{
			StartCoroutine(Playing());
		}

		IEnumerator Playing()
		{
			GachaScene.UIEffect.Play();
			GachaScene.UIDrop.Toucher.IsSkip = false;

			// The do-while yields once before checking IsSkip or IsPlaying, so the effect always
			// gets at least one frame.
			do {
				yield return null;
				if (GachaScene.UIDrop.Toucher.IsSkip) {
					break;
				}
			} while (GachaScene.UIEffect.IsPlaying());

			GachaScene.UIEffect.Clear();

			var unload = DrawGacha.Instance.UnloadGachaAnim();
			while (unload.MoveNext()) { yield return null; }

			EndAction();
		}
	}
}
