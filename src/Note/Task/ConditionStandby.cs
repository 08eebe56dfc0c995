/*
 * Passes only when the memo state is not standby and the scene has neither IsEnable nor IsLoad
 * set; the standby flag is checked first.
 */
namespace Note.Task
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using Scene;

	/// <summary>
	/// 待機してるか
	/// </summary>
	public class ConditionStandby : NoteConditionTask
	{
		/// <summary>
		/// 動作名
		/// </summary>
		protected override string info { get { return "Active？"; } }

		protected override bool OnCheck()
		{
			if(NoteManager.State.IsStandby)
			{
				return false;
			}

			return !(NoteManager.Scene.IsEnable || NoteManager.Scene.IsLoad);
		}
	}
}
