/*
 * Shows or hides the header and its back button together.
 */
using UnityEngine;

namespace MissionEngine
{
	public class UIHeader : MonoBehaviour
	{
		[SerializeField]
		private GameObject backButton;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
			backButton.SetActive(value);
		}
	}
}
