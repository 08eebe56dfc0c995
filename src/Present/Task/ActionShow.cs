/*
 * Task that opens the menu and stage, starts the present music, and then either plays the bonus
 * sequence or goes straight home. With a bonus, the stage presentation runs first, then the bonus
 * popup, and the home event is sent after the popup calls back.
 */
using System.Collections;
using NodeCanvas.Framework;
using Nordatro;
using ParadoxNotion.Design;
using UnityEngine;
using Sound = Nordatro.Sound;

namespace Present.Task
{
	public class ActionShow : PresentActionTask
	{
		IEnumerator enumerator;

		protected override string info { get { return "Show"; } }
		protected override void OnExecute()
		{
			base.OnExecute();

			PresentManager.UI.Menu.SetActive(true);
			PresentManager.UI.Stage.SetActive(true);
			SoundController.PlayBGM(Sound.BGM.Present);

			if (PresentManager.Data.BonusReceived)
			{
				enumerator = BonusReceive();
				// The first step runs here so the stage is set up in the same frame; OnUpdate
				// drives the rest.
				enumerator.MoveNext();
			}
			else
			{
				FinishBonus();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			{
				if (!enumerator.MoveNext())
				{
					enumerator = null;
				}
			}
		}

		IEnumerator BonusReceive()
		{
			// プレゼントのアニメーション
			var present = PresentManager.UI.Stage.PlayPresent();
			while (present.MoveNext()) { yield return null; }

			var finish = false;
			var bonus = PresentManager.Data.Bonus;
			PresentManager.UI.Bonus.Show(bonus.received_contents, () => finish = true);
			while (!finish) { yield return null; }

			FinishBonus();
		}

		void FinishBonus()
		{
			SceneManager.TrySendEvent(SceneSendKey.Home);
		}
	}
}
