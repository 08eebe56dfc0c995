/*
 * Passes only when every assigned blackboard parameter is greater than zero. Parameters left
 * unassigned are skipped, so the check passes when none are assigned. The info text lists the same
 * comparisons.
 */
namespace Note.Task
{
	using UnityEngine;
	using NodeCanvas.Framework;

	public class ConditionDetail : NoteConditionTask
	{
		[BlackboardOnly]
		public BBParameter<int> parameter1;

		[BlackboardOnly]
		public BBParameter<int> parameter2;

		[BlackboardOnly]
		public BBParameter<int> parameter3;

		protected override string info
		{
			get
			{
				return (!parameter1.isNone ? "0 < " + parameter1 : string.Empty)
						+ (!parameter2.isNone ? "\nand 0 < " + parameter2 : string.Empty)
						+ (!parameter3.isNone ? "\nand 0 < " + parameter3 : string.Empty);
			}
		}

		protected override bool OnCheck()
		{
			bool result = true;

			if (!parameter1.isNone)
			{
				result &= parameter1.value > 0;
			}

			if (!parameter2.isNone)
			{
				result &= parameter2.value > 0;
			}

			if (!parameter3.isNone)
			{
				result &= parameter3.value > 0;
			}

			return result;
		}
	}
}
