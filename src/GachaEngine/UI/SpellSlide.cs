/*
 * Banner slide for spell entry. Setup takes its banner and button textures by name from the
 * scene's GachaAsset, and ToInput sends the SpellInput event to the scene state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using GachaEngine.Task;

namespace GachaEngine.UI
{
    public class SpellSlide : MonoBehaviour
    {
        [SerializeField] private RawImage banner;
        [SerializeField] private RawImage spellButton;


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            spellButton.texture = GachaScene.Asset.SpellParts("btn_gacha_spell");
            banner.texture = GachaScene.Asset.SpellParts("banner_gacha_spell");
        }

        // 呪文画面へ遷移
        public void ToInput()
        {
            GachaScene.State.SendEvent(GachaSendKey.SpellInput);
        }
    }
}
