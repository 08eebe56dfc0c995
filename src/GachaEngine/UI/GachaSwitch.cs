/*
 * Base for panels moved by animator states. SwitchMotion plays the state named after the switch
 * type, and IsShow and IsHide report whether layer 0 is currently in the Show or Hide state.
 */
using UnityEngine;

namespace GachaEngine.UI
{
	public abstract class GachaSwitch : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;

		public bool IsShow { get { return this.animator.GetCurrentAnimatorStateInfo(0).IsName("Show"); } }

		public bool IsHide { get { return this.animator.GetCurrentAnimatorStateInfo(0).IsName("Hide"); } }

		public void SwitchMotion(SwitchType type)
		{
			// Calls on an object inactive in the hierarchy are ignored.
			if (!this.gameObject.activeInHierarchy) {
				return;
			}

			switch (type) {
			case SwitchType.Show:
				this.animator.Play("Show");
				break;
			case SwitchType.Hide:
				this.animator.Play("Hide");
				break;
			case SwitchType.LeftIn:
				this.animator.Play("LeftIn");
				break;
			case SwitchType.LeftOut:
				this.animator.Play("LeftOut");
				break;
			case SwitchType.RightIn:
				this.animator.Play("RightIn");
				break;
			case SwitchType.RightOut:
				this.animator.Play("RightOut");
				break;
			}
		}
	}
}
