/*
 * Holds the mission scene's UI panels behind read-only properties and handles the back button.
 * OnBack steps the scene state one screen back: from party to confirm, from confirm to list, or
 * from list to leaving. It plays the back sound in every case, even when no event is sent.
 */
using Nordatro;
using Nordatro.Sound;
using Nordatro.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MissionEngine
{
	public class MissionGUI : MonoBehaviour
	{
		[SerializeField]
		private UIHeader uiHeader;
		[SerializeField]
		private UIMission uiMission;
		[SerializeField]
		private UIConfirm uiConfirm;
		[SerializeField]
		private UIDeckSelect uiDeckSelect;
		[SerializeField]
		private UIReceiver uiReceiver;

		private Transform _transform;

		public Transform Transform
		{
			get
			{
				// The transform is looked up once and then reused.
				return _transform ?? (_transform = transform);
			}
		}

		public UIHeader Header
		{
			get
			{
				return uiHeader;
			}
		}

		public UIMission Mission
		{
			get
			{
				return uiMission;
			}
		}

		public UIConfirm Confirm
		{
			get
			{
				return uiConfirm;
			}
		}

		public UIDeckSelect Deck
		{
			get
			{
				return uiDeckSelect;
			}
		}

		public UIReceiver Receiver
		{
			get
			{
				return uiReceiver;
			}
		}

		public void OnBack()
		{
			var state = MissionScene.State;

			if (state.IsList)
				state.SendEvent(MissionSendKey.End);
			else if (state.IsConfirm)
				state.SendEvent(MissionSendKey.List);
			else if (state.IsParty)
				state.SendEvent(MissionSendKey.Confirm);

			SoundController.PlaySE(SE.TapBack);
		}
	}
}
