/*
 * Weapon list state. On entry it sets the header text, shows the sort button and the weapon list,
 * enables TopUI's receivers and builds the weapon entries. On exit it turns off the sort button,
 * the list and the receivers.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PartyEngine;
using UnityEngine;

namespace PartyEngine
{
    [Category( "Party" )]
    public class PartyWeaponListAction : ActionTask
    {
        protected override void OnExecute()
        {
            PartyScene.Instance.GeneralUI.SetHeaderText( "魔剣一覧" );
            PartyScene.Instance.GeneralUI.SortButtonActive( true );
   
            PartyScene.Instance.WeaponUI.gameObject.SetActive( true );
            PartyScene.Instance.TopUI.ReceiverEnable( true );
            PartyScene.Instance.WeaponUI.MakeWeapons();
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {
            PartyScene.Instance.GeneralUI.SortButtonActive( false );
            PartyScene.Instance.WeaponUI.gameObject.SetActive( false );

            PartyScene.Instance.TopUI.ReceiverEnable( false );
        }
    }
}
