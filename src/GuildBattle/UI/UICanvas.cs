/*
 * Switches the guild battle canvas and its UI camera on or off together.
 */
using UnityEngine;

namespace GuildBattle.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField]
		GameObject uiCamera = null;

		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
