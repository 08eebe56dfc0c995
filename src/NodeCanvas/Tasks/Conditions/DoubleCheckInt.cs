/*
 * Blackboard condition that checks two integer comparisons, A against B and C against D, and joins
 * them with AND or OR. Both comparisons are computed before they are combined, so OR does not skip
 * reading C and D.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.Conditions
{
	[Category("✫ Blackboard")]
	public class DoubleCheckInt : ConditionTask
	{
		
		public enum Condition
		{
			
			AND,
			
			OR
		}

		public Condition condition;

		[BlackboardOnly]
		public BBParameter<int> valueA;

		public ParadoxNotion.CompareMethod checkType1;

		public BBParameter<int> valueB;

		[BlackboardOnly]
		public BBParameter<int> valueC;

		public ParadoxNotion.CompareMethod checkType2;

		public BBParameter<int> valueD;

		protected override string info
		{
			get
			{
				// Builds the editor summary by joining the parameter texts, the compare operator
				// strings and the condition name with spaces.
				return string.Concat(new object[]
				{
					this.valueA,
					ParadoxNotion.OperationTools.GetCompareString(this.checkType1),
					this.valueB,
					" ",
					this.condition,
					" ",
					this.valueC,
					ParadoxNotion.OperationTools.GetCompareString(this.checkType2),
					this.valueD
				});
			}
		}

		protected override bool OnCheck()
		{
			bool flag = ParadoxNotion.OperationTools.Compare(this.valueA.value, this.valueB.value, this.checkType1);
			bool flag2 = ParadoxNotion.OperationTools.Compare(this.valueC.value, this.valueD.value, this.checkType2);
			bool result;
			// Any value other than AND takes the OR branch. For example, A=3 equal to B=3 but C=1
			// not greater than D=5 gives false under AND and true under OR.
			if (this.condition == Condition.AND)
			{
				result = (flag && flag2);
			}
			else
			{
				result = (flag || flag2);
			}
			return result;
		}
	}
}
