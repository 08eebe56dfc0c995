/*
 * Task that loads everything the present scene needs while a loading screen is shown. OnExecute
 * shows loading and creates the Load coroutine, and OnUpdate advances it one step per frame. The
 * task ends only after the coroutine finishes and the scene is enabled; OnStop hides the loading
 * screen. Load sends the login bonus request, loads the flare while waiting for the reply, stores
 * the reply, then runs the remaining loads together and marks the scene ready.
 */
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using ParadoxNotion.Design;
using Nordatro;
using Sound = Nordatro.Sound;

namespace Present.Task
{
	public class ActionLoad : PresentActionTask
	{
		IEnumerator load;

		protected override string info { get { return "Load"; } }

		protected override void OnExecute()
		{
			base.OnExecute();
			SceneFront.TryShowLoading(true, true);
			load = Load();
		}

		protected override void OnUpdate()
		{
			if (load != null)
			{
				if (!load.MoveNext())
				{
					load = null;
				}
			}
			if (load == null && PresentManager.Scene.IsEnable)
			{
				this.EndAction();
			}
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false, true);
		}

		IEnumerator Load()
		{
			Model.ReceiveRandomLoginBonusResult result = null;
			// The callback fills result; the loop below polls it each frame.
			ApiCall.ReceiveRandomLoginBonus(res => result = res);

			var effectLoad = PresentManager.Asset.LoadEffectFlare();
			while (effectLoad.MoveNext()) { yield return null; }

			// APIの応答待ち
			while (result == null) { yield return null; }
			PresentManager.Data.SetLoginBonusResult(result);

			var loadBG = PresentManager.Asset.LoadBackground(result.background_id);
			var loadRidy = PresentManager.Asset.LoadCharacterRidy(result.ridy_character_id);
			var loadPresenter = PresentManager.Asset.LoadCharacterCharacterPresenter(result.character_id);

			// アセット以外のロード
			var loadSound = true;
			SoundController.LoadSE(() => loadSound = false, new int[] {
				(int) Sound.SE.PopupIn,
				(int) Sound.SE.MakenAcquisition,
				(int) Sound.SE.LevelUp,
				(int) Sound.SE.FallinLove,
			});

			var next = true;
			while (next)
			{
				yield return null;
				next = false;
				// |= does not short-circuit, so every loader is advanced each frame, even after
				// another one has finished.
				next |= loadSound;
				next |= loadBG.MoveNext();
				next |= loadRidy.MoveNext();
				next |= loadPresenter.MoveNext();
			}

			// ロード終了
			PresentManager.Scene.LoadFinish();
		}
	}
}
