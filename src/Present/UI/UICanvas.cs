/*
 * Groups the scene's menu, stage and bonus views. SetActive switches the UI camera and the canvas
 * together, so neither is left on alone.
 */
using UnityEngine;

namespace Present.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField] GameObject uiCamera;

		[SerializeField] UIMenu uiMenu;
		[SerializeField] Stage stage;
		[SerializeField] Bonus bonus;

		public UIMenu Menu { get { return uiMenu; } }
		public Stage Stage { get { return stage; } }
		public Bonus Bonus { get { return bonus; } }

		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
