/*
 * Fills one deck page: a header chosen by deck type, a number label from the deck sequence, the
 * mature value, and one WeaponParts per slot.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Nordatro.UI;
using Model;
using Supply.Task;

namespace Supply.UI
{
    public class EquipWeapon : MonoBehaviour
    {
        [SerializeField]
        private UIScrollRect scrollRect;
        [SerializeField]
        private Image headerImage;
        [SerializeField]
        private Image deckLabel;
        [SerializeField]
        private Text karmaText;

        [SerializeField]
        private WeaponParts[] weapons;

        [SerializeField, Space(10f)]
        private Sprite[] headerSprites;

        [SerializeField]
        private Sprite[] numberSprites;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(UserDeck deck)
        {
            // deck_type 1 uses the first header sprite; any other value uses the second.
            if (deck.deck_type == 1)
            {
                headerImage.sprite = headerSprites[0];
            }
            else
            {
                headerImage.sprite = headerSprites[1];
            }
            headerImage.SetNativeSize();

            // Sequence is 1-based; with 4 number sprites, sequence 1 picks index 0, and both 0 and
            // 6 are clamped, to 0 and 3.
            var idx = Mathf.Clamp(deck.sequence - 1, 0, numberSprites.Length - 1);
            deckLabel.sprite = numberSprites[idx];
            deckLabel.SetNativeSize();

            karmaText.text = deck.mature.ToString();

            for(int i = 0, len = weapons.Length; i < len; i++)
            {
                // Parts beyond the deck's weapon count are hidden; weapons beyond the number of
                // parts are not shown.
                if (i < deck.user_weapons.Length)
                {
                    weapons[i].SetActive(true);
                    weapons[i].Setup(deck.user_weapons[i], scrollRect);
                }
                else
                {
                    weapons[i].SetActive(false);
                }
            }
        }
    }
}
