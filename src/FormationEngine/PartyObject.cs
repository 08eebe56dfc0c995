/*
 * Sets a deck's header sprite, level label and title sprite from its type, sequence and level.
 */
using Nordatro;
using UnityEngine;

namespace FormationEngine
{
	// parentの"Party"につける
	public class PartyObject : MonoBehaviour
	{
		// original
		[SerializeField] private UI2DSprite equipHeader;
		[SerializeField] private UI2DSprite equipTitle;
		[SerializeField] private UILabel lv;
		[SerializeField] private Sprite firstEquipSprite;
		[SerializeField] private Sprite otherEquipSprite;
		[SerializeField] private Sprite title1Sprite;
		[SerializeField] private Sprite title2Sprite;
		[SerializeField] private Sprite title3Sprite;
		[SerializeField] private Sprite title4Sprite;

		public void Setup (int deckType, int deckSequence, int level)
		{
			// Types 1 and 2 pick their header sprites; any other type leaves the header unchanged.
			switch (deckType) {
				case 1:
					equipHeader.sprite2D = firstEquipSprite;
					break;
				case 2:
					equipHeader.sprite2D = otherEquipSprite;
					break;
				default:
					break;
			}
			lv.text = level.ToString ();

			// Sequences 1 to 4 pick their own titles; any other value, such as 0 or 5, also shows
			// title4Sprite.
			switch (deckSequence) {
				case 1:
					equipTitle.sprite2D = title1Sprite;
					break;
				case 2:
					equipTitle.sprite2D = title2Sprite;
					break;
				case 3:
					equipTitle.sprite2D = title3Sprite;
					break;
				case 4:
					equipTitle.sprite2D = title4Sprite;
					break;
				default:
					equipTitle.sprite2D = title4Sprite;
					break;
			}
		}
	}
}
