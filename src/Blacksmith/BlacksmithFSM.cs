/*
 * Wraps a NodeCanvas FSM owner so the blacksmith tasks can share their current selection through
 * named blackboard entries: the work type, chosen weapon id, number of levels to add, recipe id
 * and whether the cut-in has been shown. SendEvent forwards an EventKey to the owner.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Blacksmith.Task;

namespace Blacksmith
{
	[System.Serializable]
	public class BlacksmithFSM
	{
		[SerializeField] private FSMOwner owner;

		/// <summary>
		/// Compares against the state name string, so renaming the Standby state in the graph
		/// changes this result.
		/// </summary>
		public bool IsStandby { get { return owner.currentStateName == "Standby"; } }

		public WorkType WorkType 
		{ 
			get { return owner.blackboard.GetValue<WorkType>("work_type"); }
			set { owner.blackboard.SetValue("work_type", value); }
		}

		public int WeaponId 
		{
			get { return owner.blackboard.GetValue<int>("weapon_id"); }
			set { owner.blackboard.SetValue("weapon_id", value); }
		}

		public int UpLevel 
		{ 
			get { return owner.blackboard.GetValue<int>("up_level"); }
			set { owner.blackboard.SetValue("up_level", value); }
		}

		public int RecipeId 
		{ 
			get { return owner.blackboard.GetValue<int>("recipe_id"); }
			set { owner.blackboard.SetValue("recipe_id", value); }
		}

		public void SendEvent(EventKey key)
		{
			owner.SendEvent (string.Empty, key);
		}

		public bool CutinRidy
		{
			get { return owner.blackboard.GetValue<bool>("cutin_ridy"); }
			set { owner.blackboard.SetValue("cutin_ridy", value); }
		}

		/// <summary>
		/// WorkType is left untouched; only the selection values and the cut-in flag are reset.
		/// </summary>
		public void Clear()
		{
			WeaponId  = 0;
			UpLevel   = 0;
			RecipeId  = 0;
			CutinRidy = false;
		}
	}
}
