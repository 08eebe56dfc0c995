/*
 * Wraps the page indicator: its ScrollPosition lists the carousel pages, and an animator bool
 * shows or hides it.
 */
using Nordatro.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaPaginate : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private ScrollPosition scrollPosition;

		public ScrollPosition ScrollPosition { get { return this.scrollPosition; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void SetShow(bool value)
		{
			// Ignored while the indicator is inactive.
			if (this.gameObject.activeInHierarchy) {
				this.animator.SetBool("IsShow", value);
			}
		}
	}
}
