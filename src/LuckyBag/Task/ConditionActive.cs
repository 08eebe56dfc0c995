/*
 * True only when the FSM is not in Standby and the scene is neither enabled nor loading.
 */
namespace LuckyBag.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;

	[Category("Maken/LuckyBag")]
	public class ConditionActive : ConditionTask
	{
		protected override string info
		{
			get
			{
				return "Active？";
			}
		}

		protected override bool OnCheck()
		{
			return !LuckyBagManager.FSM.IsStandby && !(LuckyBagManager.Scene.IsEnable || LuckyBagManager.Scene.IsLoad);
		}
	}
}
