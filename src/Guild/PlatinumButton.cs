/*
 * Toggles a button between its enabled and disabled look. Index 1 of both sprite arrays is used
 * when enabled and index 0 when disabled, and the button is made taboo when disabled.
 */
using Global.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// 魔石配置ボタン
		/// </summary>
		//----------------------------------------------------
		public class PlatinumButton : MonoBehaviour
		{
			[SerializeField] ButtonEvent	buttonEvent		= null;
			[SerializeField] Image			button			= null;
			[SerializeField] Image			label			= null;
			[SerializeField] Sprite[]		buttonSprites	= null;
			[SerializeField] Sprite[]		labelSprites	= null;

			public int	value;

			public void SetEnable( bool value )
			{
				// Both sprite arrays need at least two entries.
				button.sprite = buttonSprites[ ( value ) ? 1 : 0 ];
				label.sprite = labelSprites[ ( value ) ? 1 : 0 ];
				// Resizes the label to the new sprite.
				label.SetNativeSize();

				buttonEvent.SetTaboo( !value );
			}

		}
	}
}
