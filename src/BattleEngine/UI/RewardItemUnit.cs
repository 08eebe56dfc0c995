/*
 * Shows one dropped reward as an icon with an optional count badge, and builds the tween that
 * reveals it. Setup picks either the item sprite or the job texture, dims that icon to half gray
 * and makes the unit fully transparent. ShowTween, called after Setup, builds a tween that fades
 * the unit in and flashes whichever icon Setup left active. The tween is returned so the caller
 * can compose it or wait on it.
 */
namespace BattleEngine.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class RewardItemUnit : MonoBehaviour
    {
        [SerializeField]
        private GameObject counter = null;

        [SerializeField]
        private CanvasGroup canvasGroup = null;

        [SerializeField]
        private Image itemIcon = null;

        [SerializeField]
        private RawImage jobIcon = null;

        [SerializeField]
        private Text countText = null;

        public void Setup(ResultDropItem item)
        {
            // The badge appears only for counts of two or more, so a count of 1, 0 or less shows
            // no number.
            if (1 < item.Count)
            {
                this.counter.SetActive(true);
                this.countText.text = item.Count.ToString();
            }
            else
            {
                this.counter.SetActive(false);
            }

            // Both icons are hidden first, so a reused unit never keeps the previous reward's
            // icon. An item with neither id above zero ends up with no icon.
            this.itemIcon.gameObject.SetActive(false);
            this.jobIcon.gameObject.SetActive(false);

            // ItemId wins when both ids are positive. JobId is checked only when ItemId is zero or
            // negative.
            if (0 < item.ItemId)
            {
                this.itemIcon.gameObject.SetActive(true);
                this.itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(item.ItemId);
                this.itemIcon.SetNativeSize();
                // The icon starts at half gray, the same color ShowTween returns it to after the
                // white flash.
                this.itemIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
            else if (0 < item.JobId)
            {
                this.jobIcon.gameObject.SetActive(true);
                this.jobIcon.texture = BattleManager.Asset.PartnerCircle(item.JobId);
                this.jobIcon.SetNativeSize();
                this.jobIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }

            // The unit stays invisible until the fade in ShowTween raises alpha to 1.
            this.canvasGroup.alpha = 0f;
        }

        public Tween ShowTween()
        {
            Color white = new Color(1f, 1f, 1f, 1f);
            Color gray  = new Color(0.5f, 0.5f, 0.5f, 1f);

            DG.Tweening.Sequence rotate = DOTween.Sequence();

            // activeSelf reflects the choice made in Setup, so at most one of these two blocks
            // adds tweens. With no icon, the rotate sequence stays empty.
            if (this.itemIcon.gameObject.activeSelf == true)
            {
                rotate.Append(this.itemIcon.DOColor(white, 0.15f));
                rotate.Append(this.itemIcon.DOColor(gray, 0.15f));
            }

            if (this.jobIcon.gameObject.activeSelf == true)
            {
                rotate.Append(this.jobIcon.DOColor(white, 0.15f));
                rotate.Append(this.jobIcon.DOColor(gray, 0.15f));
            }

            DG.Tweening.Sequence unit = DOTween.Sequence();

            unit.Append(this.canvasGroup.DOFade(1f, 0.3f));
            // The flash starts 0.2 s into the 0.3 s fade. White peaks at 0.35 s and the return to
            // gray ends at 0.5 s, which makes the whole tween 0.5 s long.
            unit.Insert(0.2f, rotate);

            return unit;
        }
    }
}
