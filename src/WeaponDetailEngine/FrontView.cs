/*
 * Front info panel. Setup keeps the atlas and skins the frame and the voice and zoom button images
 * from it. It then hands the same atlas and weapon to the name, spec, detail and profile sections,
 * and only profile also gets the user weapon, which may be null. Clear passes the stored atlas to
 * the unloader and drops the reference, so it belongs after the panel is done with that atlas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponDetailEngine
{
    public class FrontView : MonoBehaviour
    {
        [SerializeField] private Image baseFlame;
        [SerializeField] private Image voiceButton;
        [SerializeField] private Image zoomButton;

        [SerializeField] private WeaponName weaponName;
        [SerializeField] private Profile profile;
        [SerializeField] private Spec spec;
        [SerializeField] private Detail detail;

        private Nordatro.AtlasData atlasData;

        public WeaponName WeaponName { get { return weaponName; } }
        public Profile Profile { get { return profile; } }
        public Spec Spec { get { return spec; } }
        public Detail Detail { get { return detail; } }
        public GameObject BaseFlame { get { return baseFlame.gameObject; } }

        #region - Method -

        public void Setup(Nordatro.AtlasData atlas, Model.Weapon weapon, Model.UserWeapon userWeapon)
        {
            // Kept only so Clear can hand it to the unloader.
            this.atlasData = atlas;
            baseFlame.sprite = atlas.FindSprite("bg_detail_paramater");
            voiceButton.sprite = atlas.FindSprite("btn_detail_voice");
            zoomButton.sprite = atlas.FindSprite("btn_detail_zoom");

            weaponName.Setup(atlas, weapon);
            spec.Setup(atlas, weapon);
            detail.Setup(atlas, weapon);
            profile.Setup(atlas, weapon, userWeapon);
        }

        public void Clear()
        {
            AssetLoad.Unloader.AtlasData(atlasData);
            atlasData = null;
        }

        #endregion
    }
}
