/*
 * A weapon tile in the reinforce list, built on OpenWeaponDetail. It forwards NGUI press and drag
 * input and a per-frame long-tap check to the base class. On click it looks the weapon up by
 * uniqueId and ignores weapons that are lost, hunting or under repair. Otherwise it sends a scene
 * event chosen by the current status and opens the execute window for that weapon.
 */
using UnityEngine;
using Nordatro;
using FormationEngine;

namespace ReinforceEngine
{
	public class ReinforceWeaponParent : OpenWeaponDetail
	{
		private void OnPress( bool isPress )
		{
			Press( isPress );
		}
		
		private void Update()
		{
			// Runs the base long-tap check every frame, using the press state and drag delta
			// recorded by OnPress and OnDrag.
			LongTap( true );
		}
		
		private void OnDrag( Vector2 delta )
		{
			this.delta = delta;
		}

		private	void OnClick()
		{
			// A click clears the base tap flag before any other check.
			tapFlg = false;
			var userWeapon = DeckManager.userWeapons[ uniqueId ];
			
			// These three states end the click with no event and no window.
			if ( userWeapon.IsLost || userWeapon.IsHunt || userWeapon.isRepair )
			{
				return;
			}
			
			var manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance;
			
			switch (
				manager.CurrentStatus
			)
			{
				case "Top":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.Ready );
					break;
				case "RemodelTop":
					
					var recipe = MasterData.GetEvolutionRecipe( userWeapon.userWeapon.weapon_id );
					
					// Only a weapon with an evolution recipe and a positive after_weapon_id moves
					// the scene to RemodelReady.
					if ( null != recipe && 0 < recipe.after_weapon_id )
					{
						manager.SendEvent( ReinforceSceneManager.SceneSendKey.RemodelReady );
					}
					break;
			}
			
			// Reached for every status, including statuses with no matching case and a RemodelTop
			// weapon that has no valid recipe.
			ReinforceMaker.Instance.UnloadStand1Texture();
			ReinforceMaker.Instance.MakeReinforceExecuteWindow(
				userWeapon
			 );
		}
	}
}
