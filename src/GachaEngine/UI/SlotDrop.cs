/*
 * One prize icon in a slot-machine result, showing the item, its quantity and a rarity animation
 * with sound. It follows the same pattern as MateriaIcon: Setup picks rankName and the sound,
 * PlayAnimation starts them, FinishAnimation jumps to the end and normalizedTime reports progress,
 * each acting only while the animator is active.
 */
namespace GachaEngine.UI
{
    using AssetLoad;
    using Nordatro;
    using Nordatro.Sound;
    using Nordatro.UI;
    using Model;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class SlotDrop : MonoBehaviour
    {
        [SerializeField] Animator animator;
        [SerializeField] UI.Image noneIcon;
        [SerializeField] UI.Image itemIcon;
        [SerializeField] UI.Text itemCount;

        string rankName;
        SE sound;

        /// <summary>
        /// Returns 0 unless the animator is active and in this item's rank state.
        /// </summary>
        public float normalizedTime
        {
            get
            {
                if (animator.isActiveAndEnabled)
                {
                    var info = animator.GetCurrentAnimatorStateInfo(0);
                    if (info.IsName(rankName)) { return info.normalizedTime; }
                }
                return 0.0f;
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(SlotMachineResultItem item)
        {
            // Rarity is used directly for the frame icon and the state name, so rarity 2 gives
            // "Rank2", unlike MateriaIcon, which pairs rarities into ranks.
            noneIcon.sprite = ItemIcon.GetNoneIcon(item.rarity);
            noneIcon.SetNativeSize();

            itemIcon.sprite = ItemIcon.GetIcon(item.item_id);
            itemIcon.SetNativeSize();

            itemCount.text = "x" + item.quantity;

            rankName = "Rank" + item.rarity;

            // Only rarities 1 to 3 have a sound; any other value plays none, though its state name
            // is still built from the raw rarity.
            switch (item.rarity)
            {
                case 1:
                    sound = SE.PopupIn;
                    break;
                case 2:
                    sound = SE.FallinLove;
                    break;
                case 3:
                    sound = SE.MakenAcquisition;
                    break;
                default:
                    sound = SE.None;
                    break;
            }
        }

        public bool PlayAnimation()
        {
            if (animator.isActiveAndEnabled)
            {
                animator.Play(rankName);
                if (sound != SE.None) { SoundController.PlaySE(sound); }
                return true;
            }
            return false;
        }

        public void FinishAnimation()
        {
            if (animator.isActiveAndEnabled)
            {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                // Skips the jump only when the rank state is already current and at or past its
                // end.
                if (!info.IsName(rankName) || info.normalizedTime < 1.0f) { animator.Play(rankName, 0, 1.0f); }
            }
        }
    }
}
