/*
 * Links the party scroll view to the select-all button. Start registers this grid with the button
 * and installs a centring callback. For a party page, the callback recomputes the cost and enables
 * both buttons only when the cost is above zero and the party can hunt. It also lights the page
 * dot whose index matches the centred item.
 */
using UnityEngine;

namespace SupplyEngine
{
	public class SupplyGrid : MonoBehaviour
    {
        [SerializeField] UICenterOnChild centerOnChild;
        [SerializeField] UIGrid grid;
        [SerializeField] SupplyAllSelectButton allSelectButton;
        [SerializeField] UIButton button;
        [SerializeField] SupplyScrollView supplyScrollView;

        void Start()
        {
            allSelectButton.SupplyGrid = this;

            UICenterOnChild.OnCenterCallback onCenter = delegate(GameObject v)
            {
                PartyObject partyObject = centerOnChild.centeredObject.GetComponent<PartyObject>();

                if(partyObject != null)
                {
                    partyObject.TotalCostSetup();
                    if (partyObject.totalSupplyCost <= 0 || partyObject.canHunt == false)
                    {
                        allSelectButton.GetComponent<UIButton>().isEnabled = false;
						button.isEnabled = false;
                    }
                    else
                    {
                        allSelectButton.GetComponent<UIButton>().isEnabled = true;
						button.isEnabled = true;
                    }
                }

                supplyScrollView.Pagedots.DotOn(supplyScrollView.Pagedots.objectList.IndexOf(v.transform));
            };

            centerOnChild.onCenter = onCenter;
        }

		/// <summary>
		/// Clicks each weapon whose standby flag equals allButtonEnable. It assumes the centred
		/// item has a PartyObject and throws otherwise.
		/// </summary>
		public void AllClick(bool allButtonEnable)
		{
            foreach(SupplyWeapon supplyWeapon in centerOnChild.centeredObject.GetComponent<PartyObject>().supplyWeaponList)
            {
                if(allButtonEnable)
                {
                    if(supplyWeapon.isStandby)
                    {
                        supplyWeapon.Click();
                    }
                }
                else
                {
                    if(supplyWeapon.isStandby == false)
                    {
                        supplyWeapon.Click();
                    }
                }
            }
		}
	}
}
