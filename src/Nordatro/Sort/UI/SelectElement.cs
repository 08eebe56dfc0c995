/*
 * Element button that shows its on or off sprite; the menus compare its element field with the
 * sort state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI
{
	public class SelectElement : MonoBehaviour
	{
		[SerializeField] private Image buttonImage = default;

		[Space(10)]
		[SerializeField] private Sprite onButton = default;
		[SerializeField] private Sprite offButton = default;

		[Space(10)]
		public ElementType element;

		public void SetPress(bool value)
		{
			buttonImage.sprite = value ? onButton : offButton;
			buttonImage.SetNativeSize();
		}
	}
}
