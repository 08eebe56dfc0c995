/*
 * Summary page for weapons outside any deck. It shows how many need supply, lets the player select
 * or deselect all of them at once, and plays a supply effect over the battery icon when the last
 * result included them. Setup sets the lock and select filters, and OnClick acts on those filters,
 * so Setup must have run since the last data change. The effect object is created once, reused,
 * hidden when its animation ends and destroyed on disable.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Model;
using Global.UI;

namespace Supply.UI
{
    public class EquipExcept : MonoBehaviour
    {
        [SerializeField]
        private Image checkBox;
        [SerializeField]
        private Image battery;
        [SerializeField]
        private Text supplyWeapon;
        [SerializeField]
        private GameObject lockFilter;
        [SerializeField]
        private GameObject selectFilter;
        [SerializeField]
        private Sprite[] checkSprites;
        [SerializeField]
        private Sprite[] batterySprites;

        /// <summary>
        /// Created lazily by SpawnSupplyEffect; null until the first effect and again after
        /// OnDisable.
        /// </summary>
        private Animator supplyEffect;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        private void Update()
        {
            UpdateSupplyEffect();
        }

        public void Setup()
        {
            var data = SupplyManager.Data;
            var outLen = data.OutUserWeapons.Count();
            var outSupplyLen = data.OutSupplyUserWeapons.Count();

            // Example: 5 weapons outside decks, 3 of them with a positive supply cost, shows
            // "3/5".
            supplyWeapon.text = string.Format("{0}/{1}", outSupplyLen, outLen);

            battery.sprite = (0 >= outSupplyLen) ? batterySprites[0] : batterySprites[1];
            battery.SetNativeSize();

            // With nothing to supply the page is locked, and OnClick only plays a sound.
            var isLock = (outSupplyLen == 0);
            lockFilter.SetActive(isLock);

            if (isLock)
            {
                checkBox.sprite = checkSprites[0];
                checkBox.SetNativeSize();

                selectFilter.SetActive(false);
            }
            else
            {
                var selectLen = data.OutSupplyUserWeapons.Count(uw => data.ContainsSupply(uw));
                // Checked only when every supplyable weapon is selected; with 3 supplyable and 2
                // selected it stays unchecked and selectFilter stays off, so the next click
                // selects all.
                var isSelect = (outSupplyLen == selectLen);

                checkBox.sprite = isSelect ? checkSprites[1] : checkSprites[0];
                checkBox.SetNativeSize();

                selectFilter.SetActive(isSelect);
            }

            // resultIds is filled by SetSupplyResult and cleared by ActionShow.
            if (data.OutUserWeapons.Any(uw => data.ContainsResult(uw)))
            {
                SpawnSupplyEffect();
            }
            else if (supplyEffect != null)
            {
                supplyEffect.gameObject.SetActive(false);
            }
        }

        private void SpawnSupplyEffect()
        {
            GameObject supplyEffectObj = null;

            // Reuses the existing effect so repeated Setup calls do not stack copies.
            if (supplyEffect == null)
            {
                supplyEffectObj = Instantiate(SupplyManager.Asset.GetSupplyEffect()) as GameObject;
                supplyEffectObj.transform.SetParent(transform);
                supplyEffect = supplyEffectObj.GetComponent<Animator>();
            }
            else
            {
                supplyEffectObj = supplyEffect.gameObject;
            }

            supplyEffectObj.SetActive(true);
            // Takes this object's layer so the same camera culling applies to the effect.
            supplyEffectObj.layer = gameObject.layer;

            var supplyEffectTrans = supplyEffect.transform;
            supplyEffectTrans.position = battery.rectTransform.position;
            supplyEffectTrans.localScale = Vector3.one * 3.0f;

            var canvas = GetComponentInParent<Canvas>();
            var supplyEffectRenderer = supplyEffectTrans.GetComponent<SpriteRenderer>();

            if (canvas != null)
            {
                supplyEffectRenderer.sortingLayerID = canvas.sortingLayerID;
                // A SpriteRenderer is not ordered by the canvas, so it copies the canvas's sorting
                // layer and uses its order plus 2 to draw above it.
                supplyEffectRenderer.sortingOrder = canvas.sortingOrder + 2;
            }
            else
            {
                supplyEffectRenderer.sortingOrder = 2;
            }
        }

        private void UpdateSupplyEffect()
        {
            if (supplyEffect == null || !supplyEffect.isActiveAndEnabled) return;

            var info = supplyEffect.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 once layer 0's current state has played through; the effect
            // is then hidden rather than destroyed.
            if (1.0f <= info.normalizedTime)
            {
                supplyEffect.gameObject.SetActive(false);
            }
        }

        public void OnClick()
        {
            if (lockFilter.activeSelf)
            {
                SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen, null, null);
                return;
            }

            var uWeapons = SupplyManager.Data.OutSupplyUserWeapons;

            // selectFilter is on only when all are selected, so each click toggles between
            // selecting all and selecting none.
            if (selectFilter.activeSelf)
            {
                SoundController.PlaySE(Nordatro.Sound.SE.TapBack, null, null);
                foreach (var uWeapon in uWeapons) SupplyManager.Data.RemoveSupply(uWeapon);
            }
            else
            {
                SoundController.PlaySE(Nordatro.Sound.SE.TapNext, null, null);
                foreach (var uWeapon in uWeapons) SupplyManager.Data.AddSupply(uWeapon);
            }

            SupplyManager.UI.Deck.Refresh();
            SupplyManager.UI.Menu.Refresh();
        }

        private void OnDisable()
        {
            if (supplyEffect != null)
            {
                // Destroyed so that a later enable starts from a fresh instance.
                Destroy(supplyEffect.gameObject);
                supplyEffect = null;
            }
        }
    }
}
