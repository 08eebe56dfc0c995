/*
 * Blackboard condition that passes when the chosen string variable is null or empty.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.Conditions
{
	[Category("✫ Blackboard")]
	public class StringEmpty : ConditionTask
	{
		[BlackboardOnly]
		public BBParameter<string> targetString;

		protected override string info
		{
			get
			{
				return this.targetString + " is empty";
			}
		}

		protected override bool OnCheck()
		{
			// A string holding only a space is not empty here, so the check fails.
			return string.IsNullOrEmpty(this.targetString.value);
		}
	}
}
