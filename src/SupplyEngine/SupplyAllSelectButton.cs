/*
 * Drives the select-all toggle, whose behaviour depends on the centred scroll item: a PartyObject
 * page or the EquipExcept page. Once SupplySceneManager reports loading finished, Update
 * recomputes isActive, the sprite and the button's enabled state from that item every frame. State
 * set in OnClick therefore only lasts until the next frame. The UICenterOnChild must be injected
 * before Update runs, and the EquipExcept and SupplyGrid references before OnClick needs them.
 */
using UnityEngine;
using System.Linq;
using Nordatro;

namespace SupplyEngine
{
	public class SupplyAllSelectButton : MonoBehaviour
    {
        SupplyGrid supplyGrid;
        public SupplyGrid SupplyGrid
		{
			set {supplyGrid = value;}
            get {return supplyGrid;}
		}

        UICenterOnChild centerOnChild;
        public UICenterOnChild CenterOnChild
		{
            set {centerOnChild = value;}
            get {return centerOnChild;}
		}

        EquipExcept equipExcept;
        public EquipExcept EquipExcept
        {
            set {equipExcept = value;}
            get {return equipExcept;}
        }

        [SerializeField] UI2DSprite sprite;
        [SerializeField] Sprite btnCheckAll;
        [SerializeField] Sprite btnCheckAllActive;
        [SerializeField] UIButton uibutton;
        /// <summary>
        /// True when the centred party has at least one weapon on standby, or when the EquipExcept
        /// page is unchecked. Update rewrites it every frame.
        /// </summary>
        bool isActive;

        public void Reset()
        {
            sprite.sprite2D = btnCheckAll;
        }

        public bool IsActive
        {
            set {isActive = value;}
            get {return isActive;}
        }

        void OnClick()
        {
            if(centerOnChild.centeredObject.GetComponent<EquipExcept>() != null)
            {
                if(isActive)
                {
                    SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
                }
                equipExcept.OnCheck();
            }
            else
            {
                SupplyAllSelect();
            }

            // Flipped after the action, so SupplyAllSelect above saw the value from before this
            // click.
            isActive = !isActive;
            sprite.MakePixelPerfect();
        }

		public void SupplyAllSelect()
		{
			// Passes the current state: true clicks each weapon already on standby, false clicks
			// each one not on standby.
			supplyGrid.AllClick(isActive);

            if(isActive)
            {
                SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
                sprite.sprite2D = btnCheckAllActive;
            }
            else
            {
                SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                sprite.sprite2D = btnCheckAll;
            }
		}

        void Update()
        {
            if(centerOnChild.centeredObject != null)
            {
                if(SupplySceneManager.Instance.IsLoadFinish)
                {
                    if(centerOnChild.centeredObject.GetComponent<PartyObject>() != null)
                    {
                        PartyObject partyObject = centerOnChild.centeredObject.GetComponent<PartyObject>();

                        if(partyObject.supplyWeaponList.Any(v => v.isStandby == true))
                        {
                            isActive = true;
                            sprite.sprite2D = btnCheckAllActive;
                        }
                        else
                        {
                            isActive = false;
                            sprite.sprite2D = btnCheckAll;
                        }
                        
                        // Enabled only when the party can hunt and at least one of its weapons is
                        // not full.
                        uibutton.isEnabled = (partyObject.canHunt && partyObject.supplyWeaponList.Any(v => v.isFull == false));
                    }
                    else
                    {
                        EquipExcept _equipExcept = centerOnChild.centeredObject.GetComponent<EquipExcept>();

                        if(_equipExcept)
                        {
                            // On the EquipExcept page the toggle is the inverse of that page's
                            // checked flag.
                            isActive = !_equipExcept.IsCheckd;

							// 補充が必要な武器があるかで判定
							uibutton.isEnabled = (DeckManager.GetWeaponListSupplyNeeds().Count > 0) ? true : false;

                            sprite.sprite2D = (!_equipExcept.IsCheckd) ? btnCheckAll : btnCheckAllActive;
                        }
                    }
                }
            }
        }
	}
}
