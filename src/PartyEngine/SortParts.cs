/*
 * Shows or hides the sort panel through the animator's IsShow flag.
 */
using UnityEngine;

namespace PartyEngine
{
	public class SortParts : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;

		public void TweenEnable(bool value)
		{
			_animator.SetBool("IsShow", value);
		}

		public void OnChangeButton()
		{
		}
	}
}
