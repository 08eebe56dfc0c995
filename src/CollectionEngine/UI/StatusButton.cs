/*
 * Shows a sprite and a status label for a three-way filter setting, with one overload for each
 * filter's Select enum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
	public class StatusButton : MonoBehaviour
	{
		[SerializeField]
		private Image image;
		[SerializeField]
		private Text status;
		[SerializeField]
		private string textOn;
		[SerializeField]
		private string textOff;
		[SerializeField]
		private string textNone;

		public void Set(Sprite sprite, WeaponSearch.Select select)
		{
			image.sprite = sprite;
			image.SetNativeSize();
			// On and Off show their configured texts; None or any other value falls back to
			// textNone.
			switch (select)
			{
				case WeaponSearch.Select.On: status.text = textOn; break;
				case WeaponSearch.Select.Off: status.text = textOff; break;
				default: status.text = textNone; break;
			}
		}

		public void Set(Sprite sprite, JobFilter.Select select)
		{
			image.sprite = sprite;
			image.SetNativeSize();
			switch (select)
			{
				case JobFilter.Select.On: status.text = textOn; break;
				case JobFilter.Select.Off: status.text = textOff; break;
				default: status.text = textNone; break;
			}
		}
	}
}
