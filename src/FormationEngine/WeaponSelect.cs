/*
 * List entry for choosing a weapon for a formation slot, built on OpenWeaponDetail. Press, drag
 * and per-frame long-tap checks are passed to the base class. A click checks the weapon before
 * storing the slot and sending WeaponList.
 */
using ItemListEngine;
using UnityEngine;
using Menu;
using Nordatro.Sound;
using Nordatro;

namespace FormationEngine
{
	public class WeaponSelect : OpenWeaponDetail
	{
		private PositionKey selectedkey;
		public PositionKey SelectedKey{get{return selectedkey;}set{selectedkey = value;}}

		void OnPress(bool isPress)
		{
			Press(isPress);
		}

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
			base.tapFlg = false;
			// Goes on when any outside weapons exist or uniqueId is positive. A weapon that is on
			// a hunt is refused with a message, and an id not found in userWeapons passes.
			if(DeckManager.GetOutsideWeaponCount() > 0 || uniqueId > 0)
			{
				if(DeckManager.userWeapons.ContainsKey(uniqueId))
				{
					if(DeckManager.userWeapons[uniqueId].IsHunt)
					{
						Nordatro.SceneFront.TryShowConfirm("任務中は編成できません",()=>{});
					}
					else
					{
						ToNextState();
					}
				}
				else
				{
					ToNextState();
				}
			}
			else
			{
				Nordatro.SceneFront.TryShowConfirm("魔剣の数が不足しています",()=>{});
			}
		}

		void ToNextState()
		{
			// PartyChange.selectedPosition is later read by WeaponRemoveButton, and sourceId is
			// what WeaponMaker.BeforeMakeAction tests for a positive value.
			SingletonMonoBehaviour<PartyChange>.Instance.selectedPosition = new PositionKey(SelectedKey);
			DeckManager.sourceId = uniqueId;
			SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.WeaponList);
		}
	}
}
