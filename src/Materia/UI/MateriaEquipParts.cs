/*
 * Tappable placeholder part for an equip slot. EnableClick turns the tap handler and its selection
 * marker on or off together, and taps and long presses go to callbacks set by the owner.
 */
using System;
using UnityEngine;
using Global.UI;

namespace Materia.UI
{
	public class MateriaEquipParts: MonoBehaviour
	{
		[SerializeField] private GameObject selectIcon;
		[SerializeField] private TapEvent tapEvent;

		public Action onClick;
		public Action onLongPress;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void EnableClick(bool value)
		{
			tapEvent.enabled = value;
			selectIcon.SetActive(value);
		}

		public void OnClickAction()
		{
			if (onClick != null) {
				onClick();
			}
		}

		public void OnLongPressAction()
		{
			if (onLongPress != null) {
				onLongPress();
			}
		}
	}
}
