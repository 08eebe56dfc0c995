/*
 * Prepares the drop sequence behind a fade: loads weapon, basement, sound and gacha animation
 * assets in order, each waited on frame by frame, then swaps the selection UI for the drop UI and
 * waits for the fade callback before clearing the loading flag and ending the action.
 */
using System.Collections;
using NodeCanvas;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Nordatro;

namespace GachaEngine
{
	public class EffectLoadAction : EffectActionTask
	{
		protected override void OnExecute()
		{
			Setting.SetFPS(-1);
			StartCoroutine(EffectLoad());
		}

		IEnumerator EffectLoad()
		{
			DrawGacha draw = DrawGacha.Instance;

			bool isFade = true;
			GachaScene.UIFront.BlackFadeIn(0.4f, () => isFade = false);

			var load = draw.LoadWeaponAsset(draw.Result.user_weapons);
			while (load.MoveNext()) { yield return null; }

			load = draw.LoadBasement();
			while (load.MoveNext()) { yield return null; }

			bool loadSE = true;
			SoundController.LoadSE(() => loadSE = false, 69, 70, 71, 97);
			while (loadSE) { yield return null; }

			int dropId = 0, colorId = 1, bgId = 0;
			// Free gachas keep the defaults 0, 1 and 0; paid ones take drop, color and background
			// ids from the draw result's animation data.
			if (!draw.GachaGroup.IsFree) {
				dropId = draw.Result.gacha_animation.animation2;
				colorId = draw.Result.gacha_animation.animation1;
				bgId = draw.Result.gacha_animation.background_id;
			}
			load = draw.LoadGachaAnim(dropId, colorId, bgId);
			while (load.MoveNext()) { yield return null; }

			GachaScene.UIEffect.Setup(draw.AnimObject, draw.AnimBgSprite);
			GachaScene.UISelect.Result.ClearResult();
			GachaScene.UISelect.Result.SetActive(false);
			GachaScene.UISelect.Maker.CleanScroller();
			GachaScene.UISelect.Maker.SetActive(false);
			GachaScene.UISelect.Plan.SetActive(false);
			GachaScene.UISelect.TicketShow.SetActive(false);
			GachaScene.UIFront.Menu.SetActive(false);
			GachaScene.UIDrop.SetActive(true);
			GachaScene.UIDrop.SetBasement(draw.Basement);
			GachaScene.UIDrop.Toucher.SetActive(true);

			// The fade started before loading runs alongside it; its callback clears isFade.
			while (isFade) { yield return null; }
			SceneManager.SetLoading(false);
			EndAction();
		}
	}
}
