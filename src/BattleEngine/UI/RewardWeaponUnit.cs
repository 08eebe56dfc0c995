/*
 * Shows one dropped weapon with a status ribbon and builds its reveal tween. Setup records the
 * drop, picks the ribbon sprite from its status, hides the ribbon by scaling it to zero, dims the
 * weapon image and makes the unit transparent. ShowTween then fades the unit in, flashes the image
 * white and pops the ribbon into view.
 */
namespace BattleEngine.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class RewardWeaponUnit : MonoBehaviour
    {
        public ResultDropWeapon Drop
        {
            get;
            private set;
        }

        [SerializeField]
        private CanvasGroup canvasGroup = null;

        [SerializeField]
        private RawImage image = null;

        [SerializeField]
        private Image ribbon = null;

        [SerializeField]
        private Sprite[] icons = null;

        public void Setup(ResultDropWeapon weapon)
        {
            this.Drop = weapon;

            // icons[0] is the default ribbon, Reinforce uses icons[1] and Maximum uses icons[2].
            // Any other status, New included, keeps icons[0], so the array needs at least three
            // entries.
            this.ribbon.sprite = this.icons[0];

            if (weapon.Status == DropStatus.Reinforce)
            {
                this.ribbon.sprite = this.icons[1];
            }

            if (weapon.Status == DropStatus.Maximum)
            {
                this.ribbon.sprite = this.icons[2];
            }

            this.ribbon.SetNativeSize();
            // At zero scale the ribbon stays invisible until ShowTween scales it up.
            this.ribbon.transform.localScale = Vector3.zero;

            this.image.texture = BattleManager.Asset.WeaponStandS1(weapon.WeaponId);
            this.image.SetNativeSize();
            this.image.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            this.canvasGroup.alpha = 0f;
        }

        public Tween ShowTween()
        {
            Color white = new Color(1f, 1f, 1f, 1f);
            Color gray  = new Color(0.5f, 0.5f, 0.5f, 1f);

            DG.Tweening.Sequence rotate = DOTween.Sequence();

            rotate.Append(this.image.DOColor(white, 0.15f));
            rotate.Append(this.image.DOColor(gray, 0.15f));
            rotate.Append(this.ribbon.transform.DOScale(Vector3.one * 0.8f, 0.2f).SetEase(Ease.OutBack));

            DG.Tweening.Sequence unit = DOTween.Sequence();

            unit.Append(this.canvasGroup.DOFade(1f, 0.3f));
            // The image flash starts 0.2 s into the 0.3 s fade. The ribbon scale-up begins at 0.5
            // s and lasts 0.2 s, so the tween ends at 0.7 s, with the ribbon settling at 0.8 scale
            // after an overshoot.
            unit.Insert(0.2f, rotate);

            return unit;
        }
    }
}
