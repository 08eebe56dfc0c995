/*
 * Shows one weapon type's affinity. SetAbilityRank turns a rank into a good or weak badge, greys
 * the type icon for negative ranks and lights the glow and sparkle objects for positive ones.
 * SetDefault returns to the plain state used before ranks are applied.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using Nordatro;

    public class GoodWeak : MonoBehaviour
    {
        private const string WeakIconName = "icon_fit_weapontype_weak";
        private const string VeryWeakIconName = "icon_fit_weapontype_veryweak";
        private const string GoodIconName = "icon_fit_weapontype_good";
        private const string VeryGoodIconName = "icon_fit_weapontype_verygood";

        [SerializeField]
        private Image typeIcon;
        [SerializeField]
        private Image goodIcon;
        [SerializeField]
        private GameObject lightObj;
        [SerializeField]
        private GameObject sparkleObj;

        public void SetAbilityRank(int rank)
        {
            Sprite sprite = null;
            Color typeIconColor = Color.white;
            bool lightFlug = false;

            // Ranks fall into four bands: -3 or lower is very weak, -1 to -2 weak, 1 to 2 good,
            // and 3 or higher very good. For example, rank 2 gives the good icon with the lights
            // on, and rank -3 gives the very weak icon and a grey type icon.
            if (rank < -2)
            {
                sprite = Nordatro.UI.IconAtlas.Find(VeryWeakIconName);
                typeIconColor = Color.gray;
            }
            else if (rank < 0 && rank > -3)
            {
                sprite = Nordatro.UI.IconAtlas.Find(WeakIconName);
                typeIconColor = Color.gray;
            }
            else if (rank > 0 && rank < 3)
            {
                sprite = Nordatro.UI.IconAtlas.Find(GoodIconName);
                lightFlug = true;
            }
            else if (rank > 2)
            {
                sprite = Nordatro.UI.IconAtlas.Find(VeryGoodIconName);
                lightFlug = true;
            }

            // Rank 0 matches no band and leaves sprite null, so the badge is hidden, the type icon
            // stays white and the lights stay off; a null result from IconAtlas.Find is handled
            // the same way.
            if (sprite == null)
                this.goodIcon.gameObject.SetActive(false);
            else
            {
                this.goodIcon.gameObject.SetActive(true);
                this.goodIcon.sprite = sprite;
                this.goodIcon.SetNativeSize();
            }

            this.typeIcon.color = typeIconColor;
            this.lightObj.SetActive(lightFlug);
            this.sparkleObj.SetActive(lightFlug);
        }

        public void SetDefault()
        {
            this.goodIcon.gameObject.SetActive(false);
            this.goodIcon.sprite = null;
            this.typeIcon.color = Color.white;
            this.lightObj.SetActive(false);
            this.sparkleObj.SetActive(false);
        }
    }
}
