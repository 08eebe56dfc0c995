/*
 * Shows or hides the weapon detail section and fills its background sprite and three text labels
 * from the weapon's data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponDetailEngine
{
    /// <summary>
    /// Detail section of the front panel: the weapon's reading, introduction and description.
    /// </summary>
    public class Detail : MonoBehaviour
    {
        [SerializeField] private Image detailBG;
        [SerializeField] private Text kanaLabel;
        [SerializeField] private Text introLabel;
        [SerializeField] private Text descriptionLabel;

        #region - Method -

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Nordatro.AtlasData atlas, Model.Weapon weapon)
        {
            // Only the background comes from the atlas, looked up by this sprite name. The three
            // labels take the weapon's strings unchanged.
            detailBG.sprite = atlas.FindSprite("bg_detail_description");
            kanaLabel.text = weapon.kana;
            introLabel.text = weapon.intro;
            descriptionLabel.text = weapon.description;
        }

        #endregion
    }
}
