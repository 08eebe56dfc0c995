/*
 * Handles taps on a weapon in the repair list. A weapon not in a hunt, not in repair and not full
 * starts down one of three paths: a chart confirm request, a lost-weapon confirm dialog, or a
 * direct repair request for the chosen dock. On success the repair event is sent, and the dock's
 * curtain opens before the shared state is updated. Each path ends with the loading overlay
 * hidden.
 */
using System;
using Nordatro;
using Menu;
using UnityEngine;
using Furikuri;
using Model;
using DataController;

namespace RepairEngine
{
    public class RepairWeapon : FormationEngine.OpenWeaponDetail
    {
		void OnClick ()
		{
			SceneFront.TryShowLoading (true, true);
			tapFlg = false;
			// Recorded before the checks so dialogs opened below know the chosen weapon.
			RepairMaker.Instance.userWeaponId = this.uniqueId;
			ClientWeapon weapon = DeckManager.userWeapons [this.uniqueId];
			if (!weapon.IsHunt && !weapon.isRepair && !weapon.IsFull)
			{
				if (GameData.CarteConfirm)
				{
					ApiCall.RepairConfirmUserWeapon (weapon.userWeapon.id, ConfirmCallback);
				}
				else if (weapon.IsLost)
				{
					RepairMaker.Instance.LostConfirmEnable (true);
					RepairMaker.Instance.SetupLostConfirm ();
					RepairMaker.Instance.SetupLostOkButton ();
					SceneFront.TryShowLoading (false, true);
				}
				else
				{
					// Repairs into the dock chosen earlier in dockSequence; the success callback
					// is RepairStart.
					ApiCall.RepairUserWeapon (this.uniqueId, RepairMaker.Instance.dockSequence, false, RepairStart);
					RepairMaker.Instance.LoadTexure (this.uniqueId);
				}
			}
			else
			{
				SceneFront.TryShowLoading (false, true);
			}
		}

		void ConfirmCallback (RepairConfirmResult result)
		{
			// When no repair is needed, the loading overlay is hidden.
			if (result.need_repair)
			{
				RepairMaker.Instance.RepairCarte.Setup(result);
				SceneFront.TryShowLoading (false, true);
				RepairMaker.Instance.RepairCarteEnable (true);
			}
			else
			{
				SceneFront.TryShowLoading (false, true);
			}
		}

		void RepairStart (RepairResult dock)
		{              
			Nordatro.Notification.Add(dock.notification);          
			RepairDock repairDock = RepairMaker.Instance.repairDockList [RepairMaker.Instance.dockSequence];          
			int weaponId = DeckManager.userWeapons [this.uniqueId].userWeapon.weapon_id;            
			Nordatro.WeaponVoice.Play (weaponId, 29, false, 0);
		    // Deferred until the curtain opens: starts the dock's repair display, then records the
		    // dock, weapon and in-dock flags.
		    Action action = () =>
		    {
		        StartCoroutine(repairDock.SetupRepair(dock.dock));
		        RepairMaker.Instance.docks [RepairMaker.Instance.dockSequence] = dock.dock;
		        RepairMaker.Instance.userWeaponId = this.uniqueId;
		        RepairMaker.Instance.weaponId = weaponId;
		        DeckManager.userWeapons [this.uniqueId].isRepair = true;
		        DeckManager.userWeapons [this.uniqueId].userWeapon.in_dock = true;
		    };
		    RepairSceneManager.Instance.SendEvent (RepairSceneManager.SceneSendKey.Top);               
		    repairDock.CurtainOpen (action);
		    SceneFront.TryShowLoading (false, true);
		}

		void OnPress (bool isPress)
		{
			Press (isPress);
		}
        void Update()
        {
            // Long-tap check from the base class runs each frame.
            LongTap(true);
        }

        void OnDrag(Vector2 delta)
        {
            this.delta = delta;
        }
    }
}
