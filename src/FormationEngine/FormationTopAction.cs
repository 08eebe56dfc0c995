/*
 * Formation task for the top screen. On execute it enables the back button and shows the deck
 * tutorial when those objects exist. It refreshes both makers and turns on the sort root, the
 * header and the party camera area. On stop it disables the back button again.
 */
using UnityEngine;
using NodeCanvas;
using Global.UI;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationTopAction : ActionTask
	{
		protected override void OnExecute ()
		{
			// The scene manager may be missing, so its back button is touched only when one exists.
			var backButton = SingletonMonoBehaviour<Nordatro.SceneManager>.DoesInstanceExist();
			if(backButton)
				backButton.BackButton.IsEnable = true;

			// This uses BattleEngine's SingletonMonoBehaviour, whose Instance returns null when
			// FindObjectOfType finds no SceneFront; the if covers that case.
			var scenefront = BattleEngine.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
			if(scenefront)
				scenefront.PopupTutorial.Show(Nordatro.PopupTutorial.Type.tutorial_popup_deck);

			SingletonMonoBehaviour<FormationSceneManager>.Instance.SortRootEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.Refresh();
			SingletonMonoBehaviour<JobMaker>.Instance.Refresh();
			SingletonMonoBehaviour<FormationSceneManager>.Instance.HeaderObjectEnable(true);
			SingletonMonoBehaviour<PartyMaker>.Instance.CameraAreaEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.ResetScrollbar();

			// Only a previous status of Make finishes loading and turns on the weapon camera and
			// header, so returning to Top from a list skips LoadFinish.
			switch(SingletonMonoBehaviour<FormationSceneManager>.Instance.LastStatus)
			{
			case "Make":
				SingletonMonoBehaviour<FormationScene>.Instance.LoadFinish();
				SingletonMonoBehaviour<WeaponMaker>.Instance.MainCameraEnable(true);
				SingletonMonoBehaviour<WeaponMaker>.Instance.HeaderEnable(true);
				break;
			}

			SingletonMonoBehaviour<WeaponMaker>.Instance.repositionEnd = false;
			SingletonMonoBehaviour<JobMaker>.Instance.repositionEnd = false;

			// When a header manager is found, the Party label is marked active and the Strategy
			// tips are shown.
			var HBMgr = SingletonMonoBehaviour<Global.UI.Manager>.DoesInstanceExist();
			if(HBMgr)
			{
				HBMgr.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Party);

				HBMgr.HeaderText.SetTips(Nordatro.Data.HeaderTips.Strategy);
			}
		}

		protected override void OnUpdate ()
		{
		}

		protected override void OnStop ()
		{
			var backButton = SingletonMonoBehaviour<Nordatro.SceneManager>.DoesInstanceExist();
			if(backButton)
				backButton.BackButton.IsEnable = false;
		}
	}
}
