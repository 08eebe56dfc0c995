/*
 * Front canvas holding the menu, sort, vote confirmation and vote result panels. SetActive
 * switches its UI camera together with the canvas object, so neither stays on alone.
 */
using UnityEngine;

namespace Poll.UI
{
	public class FrontCanvas : MonoBehaviour
	{
		[SerializeField]
		private GameObject uiCamera;
		[SerializeField]
		private UIMenu uiMenu;
		[SerializeField]
		private GirlSort girlSort;
		[SerializeField]
		private VoteConfirm voteConfirm;
		[SerializeField]
		private VoteResult voteResult;


		// Properties
		public UIMenu Menu { get { return uiMenu; } }
		public GirlSort Sort { get { return girlSort; } }
		public VoteConfirm VoteConfirm { get { return voteConfirm; } }
		public VoteResult VoteResult { get { return voteResult; } }


		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
