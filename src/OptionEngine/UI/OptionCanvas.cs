/*
 * Holds the option scene's two panels and shows or hides the canvas together with its UI camera.
 */
using UnityEngine;

namespace OptionEngine.UI
{
	public class OptionCanvas : MonoBehaviour
	{
		[SerializeField] private GameObject uiCamera;
		[SerializeField] private Configuration configuration;
		[SerializeField] private Notification notification;

		public Configuration Configuration
		{
			get { return configuration; }
		}
		public Notification Notification
		{
			get { return notification; }
		}
		/// <summary>
		/// Reflects only this object's own active flag, not the camera's or any parent's.
		/// </summary>
		public bool IsActive
		{
			get { return gameObject.activeSelf; }
		}

		public void SetActive(bool value)
		{
			// The camera and the canvas are always toggled together, so neither stays visible
			// without the other.
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
