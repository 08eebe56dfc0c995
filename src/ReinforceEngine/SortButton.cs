/*
 * One option button in the sort panel. Select shows its on or off sprites and background, and
 * OnPress reports the button to the scene's ReinforceSort.
 */
using UnityEngine;
using Nordatro;
using Menu;

namespace ReinforceEngine
{
	public class SortButton : MonoBehaviour
	{
		[SerializeField]
		private	UI2DSprite	labelSprite;
		
		[SerializeField]
		private	UI2DSprite	bgSprite;
		
		[SerializeField]
		private Sprite onSprite;
		
		[SerializeField]
		private	Sprite offSprite;
		
		/// <summary>
		/// False while this button is the selected one, so CanSelect tells the sort manager the
		/// button is already chosen.
		/// </summary>
		private	bool	canSelect;

		public bool CanSelect
		{
			get
			{
				return this.canSelect;
			}
		}

		private	ReinforceSort	_manager;
		
		private	void OnPress( bool isPress )
		{
			if ( isPress )
			{
				// The manager is fetched on each press, because Select may never have run to set
				// it.
				_manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort;
				Click();
			}
		}
		
		public void Select( bool selected )
		{
			_manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort;
			
			this.labelSprite.sprite2D = selected ? this.onSprite : this.offSprite;
			// Background sprites come from the sort manager, so every button shares the same on
			// and off backgrounds.
			this.bgSprite.sprite2D = selected ? _manager.SortBgOnSprite : _manager.SortBgOffSprite;
			this.canSelect = !selected;
		}
		
		private	void Click()
		{
			// Passes this button and true to the sort manager, which decides the selection.
			_manager.SortButtonClick( this, true );
		}
	}
}
