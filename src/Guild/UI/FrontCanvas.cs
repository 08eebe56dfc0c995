/*
 * Holds references to the guild front-layer panels and exposes them as read-only properties.
 * SetActive switches the UI camera object and this canvas together, while EnableReceiver toggles
 * the input receiver on its own.
 */
using UnityEngine;

namespace Guild.UI
{
	public class FrontCanvas : MonoBehaviour
	{
		[SerializeField]
		private GameObject uiCamera;
		[SerializeField]
		private GameObject receiver;
		[SerializeField]
		private UIMenu uiMenu;
		[SerializeField]
		private RoomMenu roomMenu;
		[SerializeField]
		private MemberSort memberSort;
		[SerializeField]
		private PlanSelect planSelect;
		[SerializeField]
		private EmblemEnhance emblemEnhance;

		public UIMenu Menu { get { return uiMenu; } }
		public RoomMenu RoomMenu { get { return roomMenu; } }
		public MemberSort MemberSort { get { return memberSort; } }
		public PlanSelect PlanSelect { get { return planSelect; } }
		public EmblemEnhance EmblemEnhance { get { return emblemEnhance; } }

		public void SetActive (bool value)
		{
			uiCamera.SetActive (value);
			gameObject.SetActive (value);
		}

		public void EnableReceiver (bool value)
		{
			receiver.SetActive (value);
		}
	}
}
