/*
 * Wraps a NodeCanvas FSM owner so other code can read the current state, send events and share
 * values through the owner's blackboard. Each property reads or writes one blackboard variable by
 * string key, so the value lives on the blackboard and not in this class. The keys and types used
 * here must match the variables the graph reads. Clear writes starting values to most of those
 * variables.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using Note.Task;

namespace Note
{
	[System.Serializable]
	public class NoteFSM
	{
		[SerializeField] private FSMOwner owner;

		/// <summary>
		/// Standby is detected by comparing the current state's name with that string, so renaming
		/// the state in the graph changes this result.
		/// </summary>
		public bool IsStandby => owner.currentStateName == "Standby";

		/// <summary>
		/// Getter and setter use the same key; a typed read such as int must match the type stored
		/// on the blackboard.
		/// </summary>
		public int DeckSequence { get => owner.blackboard.GetValue<int>("deck_sequence"); set => owner.blackboard.SetValue("deck_sequence",value); }
		public int DetailPageId { get => owner.blackboard.GetValue<int>("detail_page_id"); set => owner.blackboard.SetValue("detail_page_id",value); }
		public int UpdatePageId { get => owner.blackboard.GetValue<int>("update_page_id"); set => owner.blackboard.SetValue("update_page_id",value); }
		public int PageJobIndex { get => owner.blackboard.GetValue<int>("page_job_index"); set => owner.blackboard.SetValue("page_job_index",value); }
		public int PageWeaponIndex { get => owner.blackboard.GetValue<int>("page_weapon_index"); set => owner.blackboard.SetValue("page_weapon_index",value); }
		public int ChangeJobId { get => owner.blackboard.GetValue<int>("change_job_id"); set => owner.blackboard.SetValue("change_job_id",value); }
		public int ChangeWeaponId { get => owner.blackboard.GetValue<int>("change_weapon_id"); set => owner.blackboard.SetValue("change_weapon_id",value); }
		public bool ChangeUserDeck { get => owner.blackboard.GetValue<bool>("change_user_deck"); set => owner.blackboard.SetValue("change_user_deck",value); }
		public bool ChangePageName { get => owner.blackboard.GetValue<bool>("change_page_name"); set => owner.blackboard.SetValue("change_page_name",value); }

		/// <summary>
		/// Passes an empty string with the key to the owner.
		/// </summary>
		public void SendEvent(EventKey key) => owner.SendEvent(string.Empty,key);

		public void Clear()
		{
			// DeckSequence starts at 1 while the other ids and indexes start at 0.
			DeckSequence = 1;
			DetailPageId = 0;
			PageJobIndex = 0;
			PageWeaponIndex = 0;
			ChangeJobId = 0;
			ChangeWeaponId = 0;
			UpdatePageId = 0;
			ChangePageName = false;
		}
	}
}
