/*
 * Weapon entry in the item list that reuses OpenWeaponDetail's press, drag and long-tap handling.
 * On click, it checks whether the selected item can still raise this weapon before moving to the
 * Confirm state.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	public class ItemListWeapon : FormationEngine.OpenWeaponDetail
	{
		void OnPress(bool isPress) { Press(isPress); }

		void Update()
		{
			LongTap(true);
		}
		
		void OnDrag(Vector2 delta)
		{
			this.delta = delta;
		}
		
		void OnClick()
		{
			if (DeckManager.userWeapons.ContainsKey(uniqueId))
			{
				ClientWeapon cWeapon = DeckManager.userWeapons[uniqueId];
				var maker = SingletonMonoBehaviour<ItemListMaker>.Instance;
				// Only ArtsLevelUp and LimitBreak items are handled, so for an Evolve item the
				// click does nothing. A false IsSkillLimitBreak or IsLimitBreak shows a message
				// instead of opening the confirmation.
				switch (maker.selectedItemType)
				{
				case ClientItem.Type.ArtsLevelUp:
					if (!cWeapon.IsSkillLimitBreak)
					{
						Nordatro.SceneFront.TryShowConfirm("これ以上はスキルLvが上がりません", () => {});
					}
					else
					{
						ToConfirm();
					}
					break;
				case ClientItem.Type.LimitBreak:
					if (!cWeapon.IsLimitBreak)
					{
						Nordatro.SceneFront.TryShowConfirm("これ以上は超強化できません", () => {});
					}
					else
					{
						ToConfirm();
					}
					break;
				}
			}
		}

		void ToConfirm()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.userWeaponId = uniqueId;
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.Confirm);
		}
	}
}
