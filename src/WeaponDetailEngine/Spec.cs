/*
 * Fills the spec tab. It skins the tab, the ridy button and the label background from the atlas,
 * then copies the weapon's profile strings (age, height, weight, three sizes, likes, dislikes,
 * flavour text, cv) into labels without formatting.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponDetailEngine
{
    public class Spec : MonoBehaviour
    {
        [SerializeField] private Image tabButton;
        [SerializeField] private Image ridyButton;
        [SerializeField] private Image detailBG;
        
        [SerializeField] private Text ageLabel;
        [SerializeField] private Text heightLabel;
        [SerializeField] private Text weightLabel;
        [SerializeField] private Text styleLabel;
        [SerializeField] private Text positiveLabel;
        [SerializeField] private Text negativeLabel;
        [SerializeField] private Text flavorLabel;
        [SerializeField] private Text voiceLabel;

        #region - Method -

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Called from FrontView.Setup with the same atlas the other sections use.
        /// </summary>
        public void Setup(Nordatro.AtlasData atlas, Model.Weapon weapon)
        {
            tabButton.sprite = atlas.FindSprite("tab_detail_spec");
            ridyButton.sprite = atlas.FindSprite("btn_detail_ridy");
            detailBG.sprite = atlas.FindSprite("bg_detail_spec_label");

            ageLabel.text = weapon.age;
            heightLabel.text = weapon.height;
            weightLabel.text = weapon.weight;
            styleLabel.text = weapon.three_size;
            positiveLabel.text = weapon.like;
            negativeLabel.text = weapon.dislike;
            flavorLabel.text = weapon.flavor_text;
            voiceLabel.text = weapon.cv;
        }

        #endregion
    }
}
