/*
 * Idle state of the blacksmith FSM. On entry it hides every UI and front object, stops mascot
 * effects and voice, and clears assets, data and the FSM selection. It then waits until the scene
 * reports IsLoad. On exit it re-enables both canvases and applies any work type requested through
 * OpenSceneType.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;

namespace Blacksmith.Task
{
	public class ActionStandby : BlacksmithActionTask
	{
		protected override string info { get { return "Standby"; } }

		protected override void OnExecute()
		{
			base.OnExecute ();

			// 武器強化ＵＩを隠す
			BlacksmithManager.UI.SetActive (false);
			BlacksmithManager.UI.Menu.SetActive (false);
			BlacksmithManager.UI.Reinforce.SetActive (false);
			BlacksmithManager.UI.Remodel.SetActive (false);
			BlacksmithManager.UI.Weapon.SetActive (false);

			// 武器強化Ｆｒｏｎｔを隠す
			BlacksmithManager.Front.SetActive (false);
			BlacksmithManager.Front.Receiver.SetActive (false);
			BlacksmithManager.Front.Mascot.SetActive (false);
			BlacksmithManager.Front.Mascot.ClearEffect ();
			BlacksmithManager.Front.Mascot.StopVoice ();
			BlacksmithManager.Front.WeaponSort.SetActive (false);
			BlacksmithManager.Front.CutinRidy.SetActive (false);

			// データを削除
			BlacksmithManager.Asset.Clear ();
			BlacksmithManager.Data.Clear  ();
			BlacksmithManager.State.Clear ();
		}

		protected override void OnUpdate()
		{
			if (BlacksmithManager.Scene.IsLoad) {
				EndAction ();
			}
		}

		protected override void OnStop()
		{
			BlacksmithManager.UI.SetActive (true);
			BlacksmithManager.Front.SetActive (true);

			// シーケンス遷移を確定
			if (BlacksmithManager.WorkType != WorkType.None) {
				BlacksmithManager.State.WorkType = BlacksmithManager.WorkType;
				BlacksmithManager.OpenSceneType (WorkType.None);
			}
		}
	}
}
