/*
 * Weapon type button that swaps its on or off sprite and resizes to it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI
{
	public class SelectType : MonoBehaviour
	{
		[SerializeField] private Image buttonImage = default;

		[Space(10)]
		[SerializeField] private Sprite onButton = default;
		[SerializeField] private Sprite offButton = default;

		[Space(10)]
		public WeaponType type;

		public void SetPress(bool value)
		{
			buttonImage.sprite = value ? onButton : offButton;
			buttonImage.SetNativeSize();
		}
	}
}
