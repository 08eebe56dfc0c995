using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Blacksmith.Task {
	//! NodeCanvas Condition Task Parent class.
	[Category("Maken/Blacksmith")]
	public abstract class BlacksmithConditionTask : ConditionTask {
		/// <summary>
		/// Abstract base that groups the blacksmith condition tasks under one category in the
		/// NodeCanvas task picker.
		/// </summary>
		protected BlacksmithConditionTask() {
		}
	}
}
