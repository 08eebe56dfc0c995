using UnityEngine;

namespace WeaponDetailEngine
{
    /// <summary>
    /// The weapon detail's screen: the front panel with the name, spec, detail and profile sections.
    /// </summary>
    public class DetailUI : MonoBehaviour
    {
        [SerializeField] private FrontView frontView;

        public FrontView Front { get { return frontView; } }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Fills every section of the front panel from the detail atlas.
        /// </summary>
        public void Setup(Nordatro.AtlasData atlas, Model.Weapon weapon, Model.UserWeapon userWeapon)
        {
            frontView.Setup(atlas, weapon, userWeapon);
        }

        public void Clear()
        {
            frontView.Clear();
        }
    }
}
