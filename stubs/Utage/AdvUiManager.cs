// Replacement for the Utage plug-in: AdvUiManager, the state of the novel screen (message window, backlog, hidden window).
using UnityEngine;

namespace Utage
{
	public class AdvUiManager : MonoBehaviour
	{
		public enum UiStatus { Default, Backlog, HideMessageWindow }

		public UiStatus Status { get; set; }
	}
}
