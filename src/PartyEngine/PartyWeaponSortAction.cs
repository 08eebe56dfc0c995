/*
 * Weapon sort state. On entry it prepares WeaponSort, then activates the sort panel and starts its
 * show tween. On exit it deactivates the panel before calling TweenEnable(false).
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PartyEngine;
using UnityEngine;

namespace PartyEngine
{
    [Category("Party")]
    public class PartyWeaponSortAction : ActionTask
    {
        protected override void OnExecute()
        {
            PartyScene.Instance.WeaponSort.Setup();
            PartyScene.Instance.GeneralUI.WeaponSortParts.gameObject.SetActive( true );
            PartyScene.Instance.GeneralUI.WeaponSortParts.TweenEnable( true ); 
        }

        protected override void OnUpdate()
        {

        }
        
        protected override void OnStop()
        {
            PartyScene.Instance.GeneralUI.WeaponSortParts.gameObject.SetActive( false );
            PartyScene.Instance.GeneralUI.WeaponSortParts.TweenEnable( false ); 
  
        }
    }
}
