/*
 * Toggle button in the weapon sort panel that swaps its label and background sprites and reports
 * presses to the scene's WeaponSort. Select(true) shows the on look and clears CanSelect, and
 * Select(false) does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace PartyEngine
{
	public class SortButton : MonoBehaviour
	{
		[SerializeField]
		private Image labelSprite;

		[SerializeField]
		private Image bgSprite;

		[SerializeField]
		private Sprite onSprite;

		[SerializeField]
		private Sprite offSprite;

		private bool canSelect;

		private WeaponSort _manager;

		public bool CanSelect
		{
			get
			{
				return canSelect;
			}
		}

		/// <summary>
		/// Acts on press-down only; the release call with false does nothing.
		/// </summary>
		private void OnPress(bool isPress)
		{
			if (isPress)
			{
				_manager = Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.WeaponSort;
				Click();
			}
		}

		public void Select(bool selected)
		{
			_manager = Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.WeaponSort;
			labelSprite.sprite = ((!selected) ? offSprite : onSprite);
			bgSprite.sprite = (selected ? _manager.SortBgOnSprite : _manager.SortBgOffSprite);
			canSelect = !selected;
		}

		private void Click()
		{
			_manager.SortButtonClick(this, true);
		}
	}
}
