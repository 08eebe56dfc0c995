/*
 * Entry banner for the slot feature: Setup loads the button and banner textures from
 * GachaScene.Asset and sizes them natively, and OnEnter sends the SlotList event to shared state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
    public class SlotSlide : MonoBehaviour
    {
        [SerializeField]
        private RawImage banner;
        [SerializeField]
        private RawImage button;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            this.button.texture = GachaScene.Asset.SlotParts("btn_slot_enter");
            this.button.SetNativeSize();
            this.banner.texture = GachaScene.Asset.SlotParts("banner_gacha_slot");
            this.banner.SetNativeSize();
        }

        public void OnEnter()
        {
            GachaScene.State.SendEvent(GachaEngine.Task.GachaSendKey.SlotList);
        }
    }
}
