/*
 * Drives the equipment memo detail screen through NoteManager's shared state. Depending on type it
 * opens the detail panel for State.DetailPageId, shows or hides the weapon and job lists, or
 * applies a pending swap. A Replace writes the chosen weapon and job into the deck data, then
 * copies DetailPageId into State.UpdatePageId, which the page Update action reads to decide
 * whether to upload the pattern. When a Replace task stops, the swap fields are reset.
 */
namespace Note.Task
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using NodeCanvas.Framework;

	public class ActionDetail : NoteActionTask
	{
		/// <summary>
		/// 動作タイプ.
		/// </summary>
		public Type type = Type.Setup;

		private IEnumerator enumerator;

		/// <summary>
		/// 動作名
		/// </summary>
		protected override string info { get { return "Detail" + type; } }

		/// <summary>
		/// None of the branches assigns the enumerator, so all work happens here and OnUpdate ends
		/// the task on its first update.
		/// </summary>
		protected override void OnExecute()
		{
			if (type == Type.Setup)
			{
				Setup();
			}

			if (type == Type.Weapons)
			{
				WeaponList();
			}

			if (type == Type.Jobs)
			{
				JobList();
			}

			if (type == Type.Replace)
			{
				Replace();
			}

			if(type == Type.Show)
			{
				NoteManager.Front.Weapons.SetActive(false);
				NoteManager.Front.Jobs.SetActive(false);
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext())
			{
				enumerator = null;

			}

			if (enumerator == null)
			{
				EndAction();
			}
		}

		protected override void OnStop()
		{
			// ReplaceWeapon and ReplaceJob treat index 0 as no change, so clearing here keeps a
			// later Replace from applying the same swap again.
			if (type == ActionDetail.Type.Replace)
			{
				NoteManager.State.PageJobIndex = 0;
				NoteManager.State.PageWeaponIndex = 0;
				NoteManager.State.ChangeJobId = 0;
				NoteManager.State.ChangeWeaponId = 0;
			}
		}

		/// <summary>
		/// モデルをデータにアタッチ
		/// </summary>
		private void Setup()
		{
			int sequence = NoteManager.State.DetailPageId;
			Model.UserDeckPattern model = NoteManager.Data.GetUserDeckPattern(sequence);

			NoteManager.Front.Detail.SetActive(true);
			NoteManager.Front.Detail.Setup(model);
		}

		/// <summary>
		/// ジャンジ一覧の表示
		/// </summary>
		private void JobList()
		{
			NoteManager.Front.Jobs.SetActive(true);
			NoteManager.Front.Jobs.Setup();
		}

		/// <summary>
		/// 武器一覧の表示
		/// </summary>
		private void WeaponList()
		{
			NoteManager.Front.Weapons.SetActive(true);
			NoteManager.Front.Weapons.Setup();
		}

		/// <summary>
		/// 編成を入れ替える
		/// </summary>
		private void Replace()
		{
			ReplaceWeapon();
			ReplaceJob();

			int sequence = NoteManager.State.DetailPageId;
			// A positive UpdatePageId is what makes the page Update action upload this pattern.
			NoteManager.State.UpdatePageId = sequence;

			NoteManager.Front.Detail.Refresh();
		}
		
		/// <summary>
		/// 武器入れ替え
		/// </summary>
		private void ReplaceWeapon()
		{
			int index = NoteManager.State.PageWeaponIndex;

			// Index 0 means no slot was picked; only positive indices reach the deck data.
			if(0 < index)
			{
				int sequence = NoteManager.State.DetailPageId;
				int weaponId = NoteManager.State.ChangeWeaponId;
				Nordatro.DeckData.NoteWeapon(sequence, index, weaponId); 
			}
		}
		
		/// <summary>
		/// ジョブの入れ替え
		/// </summary>
		private void ReplaceJob()
		{
			int index = NoteManager.State.PageJobIndex;

			if(0 < index)
			{
				int sequence = NoteManager.State.DetailPageId;
				int jobId = NoteManager.State.ChangeJobId;
				Nordatro.DeckData.NoteJob(sequence, index, jobId); 
			}
		}

		/// <summary>
		/// 動作タイプ.
		/// </summary>
		public enum Type
		{
			Setup,
			Show,
			Weapons,
			Jobs,
			Replace,
		}
	}
}
