/*
 * Draws one deck panel. It queues the deck's textures, shows its mature value, picks the header
 * and label sprites from the deck sequence, and fills the partner slots. Update asks each partner
 * to refresh its image every frame, so textures appear as they finish loading.
 */
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Formation.UI
{
    public class DeckParts : MonoBehaviour
    {
        #region member

        [SerializeField]
        private Image headerImage;
        [SerializeField]
        private Image labelImage;
        [SerializeField]
        private Text karma;
        [SerializeField]
        private Partner[] partners;
        [SerializeField]
        private Sprite[] headerSprites;
        [SerializeField]
        private Sprite[] labelSprites;

        #endregion member

        public void Setup(int index, UserDeck deck)
        {
            FormationManager.Asset.LoadDeckQueue(deck);

            karma.text = deck.mature.ToString();
            // Sequence 1 uses the first header sprite; every other sequence uses the second.
            headerImage.sprite = deck.sequence == 1 ? headerSprites[0] : headerSprites[1];
            headerImage.SetNativeSize();

            // For example, sequence 2 looks for a sprite named "party_edit_2" among labelSprites.
            var labelName = "party_edit_" + deck.sequence;
            labelImage.sprite = labelSprites.FindData(sprite => sprite.name == labelName);
            labelImage.SetNativeSize();

            var isRemove = false;
            UserWeapon uWeapon = null;
            UserJob uJob = null;
            for (int i = 0; i < partners.Length; i++)
            {
                uWeapon = null;
                if(i < deck.user_weapons.Length) { uWeapon = deck.user_weapons[i]; }
                uJob = null;
                if (i < deck.user_jobs.Length) { uJob = deck.user_jobs[i]; }

                // 一つでも武器、ソウルが解除されていれば、残りの編成をブランクにして以降は未選択の〇で用意
                if (isRemove)
                {
                    partners[i].EmptySetup();
                }
                else
                {
                    partners[i].Setup(uJob, uWeapon);
                }

                // Becomes true after the first slot missing a job or a weapon. For example, if
                // slot 2 lacks a job, slot 2 is still set up with what it has, and slots 3 onward
                // are shown empty.
                isRemove |= uJob == null || uWeapon == null;
            }
        }

        private void Update()
        {
            // 武器
            for(var i = 0; i < partners.Length; i++)
            {
                partners[i].UpdateImage();
            }
        }
    }
}
