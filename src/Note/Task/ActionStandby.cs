/*
 * Puts the equipment memo screen into an idle state. On start it hides every base and front panel
 * and clears the detail, deck equip, data, state and asset caches. It then waits until the scene
 * reports IsLoad, carries over any deck sequence handed in through NoteData.EditDeckSequence, and
 * ends.
 */
namespace Note.Task
{
	using UnityEngine;
	using Extensions;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DG.Tweening;

	public class ActionStandby : NoteActionTask
	{
		/// <summary>
		/// アセットのクリア
		/// </summary>
		private bool assetClear;

		/// <summary>
		/// 動作名
		/// </summary>
		protected override string info { get { return "Standby"; } }

		protected override void OnExecute()
		{
			NoteManager.Base.SetActive(false);
			NoteManager.Front.SetActive(false);
			NoteManager.Front.Detail.SetActive(false);
			NoteManager.Front.Weapons.SetActive(false);
			NoteManager.Front.WeaponSort.SetActive(false);
			NoteManager.Front.Jobs.SetActive(false);
			NoteManager.Front.JobSort.SetActive(false);
			NoteManager.Front.Confirm.SetActive(false);
			NoteManager.Front.Detail.Clear();
			NoteManager.Base.Page.DeckEquip.Clear();
			NoteManager.Data.Clear();
			NoteManager.State.Clear();
			NoteManager.Asset.Clear();
		}

		protected override void OnUpdate()
		{
			if (NoteManager.Scene.IsLoad)
			{
				if (0 < NoteData.EditDeckSequence)
				{
					// This runs after State.Clear in OnExecute, so the carried sequence survives
					// the reset.
					NoteManager.State.DeckSequence = NoteData.EditDeckSequence;
					// Setting it back to zero means the handoff happens once.
					NoteData.EditDeckSequence = 0;
				}

				EndAction();
			}
		}
	}
}
