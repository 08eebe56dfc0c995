/*
 * A NodeCanvas action for the weapon list state. On entry it sets up the header for the selected
 * item and the sort panel, then steps the bar position routine once per update until it finishes.
 * On stop it hides the weapon list and the item header.
 */
using ItemEngine;
using Nordatro;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections;

namespace ItemEngine
{
    [Category ("Item")]
    public class ItemWeaponListAction : ActionTask 
    {
        private IEnumerator enumerator;

        protected override void OnExecute ()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.FilterButtonEnable(true);
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText(SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.name);
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ItemHeaderEnable(true);
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetItem(SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id , SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity);
            SingletonMonoBehaviour<ItemScene>.Instance.Sort.Setup();
            // Only stored here; OnUpdate advances it so that the routine spreads over frames.
            enumerator = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.ResetBarPosition();
        }

        protected override void OnUpdate ()
        {
            // Once the routine ends the enumerator is null and later updates do nothing.
            if(enumerator != null)
            {
                if(!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
        }

        protected override void OnStop ()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.FilterButtonEnable(false);
            SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.gameObject.SetActive(false);
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ItemHeaderEnable(false);
        }    
    }   
}
