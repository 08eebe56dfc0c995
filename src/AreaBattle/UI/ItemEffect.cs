/*
 * Shows one selected item's effect in a slot of the item panel: its effect percentage, plus
 * background and type sprites keyed by the lower-cased condition type. ItemId lets ItemSelect find
 * the slot again when the item is deselected.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace AreaBattle.UI
{
    public class ItemEffect : MonoBehaviour
    {
        [SerializeField]
        private RectTransform uiRect;
        [SerializeField]
        private Image baseImage;
        [SerializeField]
        private Image typeImage;
        [SerializeField]
        private Text valueText;

        public int ItemId { get; private set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Model.Item item)
        {
            ItemId = item.id;
            valueText.text = item.condition_effect_percentage.ToString();

            var backKey = "bg_pvp_item_set_" + item.condition_type.ToLower();
            baseImage.sprite = AreaBattleManager.Asset.ExternalSprite(backKey);

            var typeKey = "icon_pvp_item_set_" + item.condition_type.ToLower();
            typeImage.sprite = AreaBattleManager.Asset.ExternalSprite(typeKey);
            typeImage.SetNativeSize();

            // Moves the slot to the end of its parent, so the latest selection is placed last.
            uiRect.SetAsLastSibling();
        }
    }
}
