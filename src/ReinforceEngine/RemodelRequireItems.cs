/*
 * Shows up to three required items of an evolution recipe, each slot holding an icon, the required
 * count and the count the user owns. Later it deducts those amounts from the local item counts in
 * UserManager. Setup stores the recipe and ConsumeItem reads it, so Setup must run first.
 */
using UnityEngine;
using AssetLoad;
using Menu;
using Model;

namespace ReinforceEngine {

	public class RemodelRequireItems : MonoBehaviour {

		[SerializeField] private GameObject centerObject;
		[SerializeField] private UI2DSprite centerItemSprite;
		[SerializeField] private UILabel centerItemRequireCount;
		[SerializeField] private UILabel centerItemPossessCount;

		[SerializeField] private GameObject leftObject;
		[SerializeField] private UI2DSprite leftItemSprite;
		[SerializeField] private UILabel leftItemRequireCount;
		[SerializeField] private UILabel leftItemPossessCount;

		[SerializeField] private GameObject rightObject;
		[SerializeField] private UI2DSprite rightItemSprite;
		[SerializeField] private UILabel rightItemRequireCount;
		[SerializeField] private UILabel rightItemPossessCount;

		/// <summary>
		/// Null until Setup runs. Setup writes it and ConsumeItem reads it.
		/// </summary>
		EvolutionRecipe _recipe;

		/// <summary>
		/// The icon is looked up by the sprite name passed in, which Setup builds as "item_" plus
		/// the item id. Both counts are shown as plain integers.
		/// </summary>
		private void SetupCenter(string spriteName,int requireCount, int possessCount){
			centerItemSprite.sprite2D = ItemIcon.GetIcon (spriteName);
			centerItemRequireCount.text = requireCount.ToString();
			centerItemPossessCount.text = possessCount.ToString();
		}

		private void SetupLeft(string spriteName,int requireCount, int possessCount){
			leftItemSprite.sprite2D = ItemIcon.GetIcon (spriteName);
			leftItemRequireCount.text = requireCount.ToString();
			leftItemPossessCount.text = possessCount.ToString();
		}

		private void SetupRight(string spriteName,int requireCount, int possessCount){
			rightItemSprite.sprite2D = ItemIcon.GetIcon (spriteName);
			rightItemRequireCount.text = requireCount.ToString();
			rightItemPossessCount.text = possessCount.ToString();
		}

		private void AllEnable(bool value)
		{
			CenterEnable(value);
			LeftEnable(value);
			RightEnable(value);
		}

		private void CenterEnable(bool value){
			centerObject.SetActive(value);
		}
		private void LeftEnable(bool value){
			leftObject.SetActive(value);
		}
		private void RightEnable(bool value){
			rightObject.SetActive(value);
		}

		/// <summary>
		/// Owned counts are read from UserManager when this runs, so they are not refreshed until
		/// Setup is called again. A null item_quantities counts as zero items and leaves every slot
		/// hidden.
		/// </summary>
		public void Setup(EvolutionRecipe recipe){

			_recipe = recipe;

			EvolutionRecipe_ItemQuantity[] itemQuantityArray = recipe.item_quantities;
			// Up to three items are shown. Item 0 always goes in the centre, then item 1 on the
			// left and item 2 on the right. All slots are disabled first, so no slot from an
			// earlier recipe with more items stays visible, and any item past the third is not
			// shown.
			AllEnable(false);
			switch (itemQuantityArray != null ? itemQuantityArray.Length : 0) {
			case 0:
				
				break;
				
			case 1:
				CenterEnable(true);

				SetupCenter ("item_"+itemQuantityArray [0].item_id,itemQuantityArray [0].quantity,UserManager.ItemQuantity (itemQuantityArray [0].item_id));
				break;
				
			case 2:
				CenterEnable (true);
				LeftEnable (true);

				SetupCenter ("item_"+itemQuantityArray [0].item_id,itemQuantityArray [0].quantity,UserManager.ItemQuantity (itemQuantityArray [0].item_id));
				SetupLeft ("item_"+itemQuantityArray [1].item_id,itemQuantityArray [1].quantity,UserManager.ItemQuantity (itemQuantityArray [1].item_id));

				break;
				
			case 3:

				AllEnable(true);
				
				SetupCenter ("item_"+itemQuantityArray [0].item_id,itemQuantityArray [0].quantity,UserManager.ItemQuantity(itemQuantityArray [0].item_id));
				SetupLeft ("item_"+itemQuantityArray [1].item_id,itemQuantityArray [1].quantity,UserManager.ItemQuantity(itemQuantityArray [1].item_id));
				SetupRight ("item_"+itemQuantityArray [2].item_id,itemQuantityArray [2].quantity,UserManager.ItemQuantity(itemQuantityArray [2].item_id));
				break;
			}
		}

		/// <summary>
		/// Subtracts each required quantity, including any entry past the third shown slot, from
		/// the UserManager count, and writes the result as is. For example, 5 owned minus 3
		/// required stores 2. A recipe with null item_quantities changes nothing.
		/// </summary>
		public void ConsumeItem(){
			EvolutionRecipe_ItemQuantity[] itemQuantityArray = _recipe.item_quantities;
			if (itemQuantityArray == null){
				return;
			}
			foreach(EvolutionRecipe_ItemQuantity item in itemQuantityArray){
				UserManager.SetItem (item.item_id,UserManager.ItemQuantity (item.item_id) - item.quantity);
			}
		}

		
	}
}
