/*
 * Fills an evolution-requirements panel from a recipe's item list. Setup copies the list, then
 * three steps each consume part of it in a fixed order. SetRuby takes the last entry's quantity
 * for the ruby label. SetBlueprint puts the first entry in the center slot with its icon, required
 * count and owned count. SetItems places what is left into the corner slots in order top-left,
 * top-right, bottom-right, bottom-left, and hides the unused corners. The corner list exists only
 * during Setup: it is built at the start and cleared at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Menu;
using Model;
using AssetLoad;

namespace ReinforceEngine
{
	public class EvolveRequireItems : MonoBehaviour
	{
		[SerializeField]
		private UI2DSprite centerIcon;
		
		[SerializeField]
		private UILabel centerRequireCount;
		
		[SerializeField]
		private UILabel centerPossessionCount;
		
		[SerializeField, Space(3.0f)]
		private UI2DSprite topLeftIcon;
		
		[SerializeField]
		private UILabel topLeftRequireCount;
		
		[SerializeField]
		private UILabel topLeftPossessionCount;
		
		[SerializeField, Space(3.0f)]
		private UI2DSprite topRightIcon;
		
		[SerializeField]
		private UILabel topRightRequireCount;
		
		[SerializeField]
		private UILabel topRightPossessionCount;
		
		[SerializeField, Space(3.0f)]
		private UI2DSprite bottomRightIcon;
		
		[SerializeField]
		private UILabel bottomRightRequireCount;
		
		[SerializeField]
		private UILabel bottomRightPossessionCount;
		
		[SerializeField, Space(3.0f)]
		private UI2DSprite bottomLeftIcon;
		
		[SerializeField]
		private UILabel bottomLeftRequireCount;
		
		[SerializeField]
		private UILabel bottomLeftPossessionCount;
		
		[SerializeField, Space(3.0f)]
		private UILabel evolveRubyLabel;
		
		[SerializeField]
		private	UILabel possessionMatureLabel;
		
		/// <summary>
		/// Corner slots in fill order; empty outside Setup, so repeated Setup calls always start
		/// from exactly four entries.
		/// </summary>
		private List<EvolveRequireItems.EvolvePosition> positions = new List<EvolveRequireItems.EvolvePosition>();
		/// <summary>
		/// Working copy of the recipe entries that the Set steps shrink with Remove; ToList makes a
		/// new list, so the recipe's own collection is not altered.
		/// </summary>
		private List<EvolutionRecipe_ItemQuantity> _recipe_items;
		
		public void Setup( EvolutionRecipe recipe )
		{
			if ( null != recipe.item_quantities )
			{
				_recipe_items = recipe.item_quantities.ToList();
			}
			else
			{
				_recipe_items = new List<EvolutionRecipe_ItemQuantity>();
			}

			// The add order fixes which corner gets which index: index 0 is top-left and index 3
			// is bottom-left.
			positions.Add( new EvolvePosition( topLeftIcon, topLeftRequireCount, topLeftPossessionCount ) );
			positions.Add( new EvolvePosition( topRightIcon, topRightRequireCount, topRightPossessionCount ) );
			positions.Add( new EvolvePosition( bottomRightIcon, bottomRightRequireCount, bottomRightPossessionCount ) );
			positions.Add( new EvolvePosition( bottomLeftIcon, bottomLeftRequireCount, bottomLeftPossessionCount ) );
			
			// Order matters: the ruby step strips the last entry and the blueprint step strips the
			// first. For entries [A, B, C, D], D goes to the ruby label, A to the center, and B
			// and C to top-left and top-right; bottom-right and bottom-left are hidden.
			SetRuby();
			SetBlueprint();
			SetItems();

			// Shows the mature value of the weapon currently selected in ReinforceMaker,
			// independent of the recipe.
			possessionMatureLabel.text = ReinforceMaker.Instance.selectedWeapon.userWeapon.mature.ToString();
			
			// Clearing here keeps the next Setup from appending four more slots after these.
			positions.Clear();
		}
		
		private	void SetRuby()
		{
			var item = _recipe_items.Last();
			
			evolveRubyLabel.text = item.quantity.ToString();
			
			_recipe_items.Remove( item );
		}
		
		private void SetBlueprint()
		{
			var item = _recipe_items.First();
			
			centerRequireCount.text = item.quantity.ToString();
			centerIcon.sprite2D = ItemIcon.GetIcon( item.item_id );
			// The owned count is read from UserManager at setup time and is not refreshed later.
			centerPossessionCount.text = UserManager.ItemQuantity( item.item_id ).ToString();
			
			_recipe_items.Remove( item );
		}
		
		private	void SetItems()
		{
			// Hides the trailing slots that no item reaches. With 2 items left, i runs 2 and 3,
			// hiding bottom-right and bottom-left.
			for ( int i = _recipe_items.Count; i < positions.Count; i++ )
			{
				positions[i].Hide();
			}
			// Pairs each remaining entry with its index so the entry lands in the matching corner
			// slot.
			foreach ( var item in _recipe_items.Select( ( v, i ) => new { v, i } ) )
			{
				positions[item.i].Setup( item.v.item_id, item.v.quantity, UserManager.ItemQuantity( item.v.item_id ) );
			}
		}
		
		public void Clean()
		{
		}
		
		/// <summary>
		/// Bundles one corner's icon, required label and owned label so they can be shown, hidden
		/// and filled together.
		/// </summary>
		private	class EvolvePosition
		{
			private UI2DSprite icon;
			private UILabel	require;
			private UILabel	possession;
			
			public EvolvePosition( UI2DSprite sprite, UILabel require, UILabel possession )
			{
				icon = sprite;
				this.require = require;
				this.possession = possession;
			}
			
			public void Hide()
			{
				icon.gameObject.SetActive( false );
				require.gameObject.SetActive( false );
				possession.gameObject.SetActive( false );
			}
			
			public void Setup( int itemId, int requireCount, int possessionCount )
			{
				// Corners are shown only when an item fills them; unused ones are hidden by
				// SetItems.
				icon.gameObject.SetActive( true );
				require.gameObject.SetActive( true );
				possession.gameObject.SetActive( true );
				
				icon.sprite2D = ItemIcon.GetIcon( itemId );
				require.text = requireCount.ToString();
				possession.text = possessionCount.ToString();
				
				// Resizes each widget to its new sprite or text after the content changes.
				icon.MakePixelPerfect();
				require.MakePixelPerfect();
				possession.MakePixelPerfect();
			}
		}
	}
}
