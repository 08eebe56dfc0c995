/*
 * One material icon in the drop grid, with the animation state and sound chosen by rarity. Setup
 * must run before the other members, since it sets rankName, the animator state that PlayAnimation
 * plays, FinishAnimation jumps to the end of and normalizedTime reports on. DropMateria reads
 * normalizedTime to pace the icons one after another.
 */
namespace GachaEngine.UI
{
    using Nordatro;
    using Nordatro.Sound;
    using Nordatro.UI;
    using Model;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class MateriaIcon : MonoBehaviour
    {
        [SerializeField] Animator animator;
        [SerializeField] UI.Image noneIcon;
        [SerializeField] UI.Image materiaIcon;
        [SerializeField] UI.Image rarityIcon;

        string rankName;
        SE sound;

        /// <summary>
        /// Returns 0 when the animator is inactive or in another state, so a caller waiting for 0.5
        /// or 1.0 keeps waiting until the rank state itself has progressed.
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

        public void Setup(Model.Material materia)
        {
            materiaIcon.sprite = GachaScene.Asset.MateriaIcon(materia.id);
            materiaIcon.SetNativeSize();

            rarityIcon.sprite = IconAtlas.MateriaRarity(materia.rarity);
            rarityIcon.SetNativeSize();

            // Rarities pair into three ranks: 1–2 give rank 1, 3–4 rank 2, 5–6 rank 3, and any
            // other value uses rank 1 with no sound. Example: rarity 4 plays state "Rank2" with
            // the FallinLove sound and rank 2 frame.
            switch (materia.rarity)
            {
                case 1:
                case 2:
                    sound = SE.PopupIn;
                    rankName = "Rank" + 1;
                    noneIcon.sprite = AssetLoad.ItemIcon.GetNoneIcon(1);
                    break;
                case 3:
                case 4:
                    sound = SE.FallinLove;
                    rankName = "Rank" + 2;
                    noneIcon.sprite = AssetLoad.ItemIcon.GetNoneIcon(2);
                    break;
                case 5:
                case 6:
                    sound = SE.MakenAcquisition;
                    rankName = "Rank" + 3;
                    noneIcon.sprite = AssetLoad.ItemIcon.GetNoneIcon(3);
                    break;
                default:
                    sound = SE.None;
                    rankName = "Rank" + 1;
                    noneIcon.sprite = AssetLoad.ItemIcon.GetNoneIcon(1);
                    break;
            }
            noneIcon.SetNativeSize();
        }

        /// <summary>
        /// Returns false without playing or sounding when the animator is inactive, which lets
        /// DropMateria skip waiting on this icon.
        /// </summary>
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
                // Jumps layer 0 to the end of the rank state unless that state is already current
                // and at or past its end.
                if (!info.IsName(rankName) || info.normalizedTime < 1.0f) { animator.Play(rankName, 0, 1.0f); }
            }
        }
    }
}
