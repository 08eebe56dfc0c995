/*
 * Bottom menu of the supply screen. It shows the total cost of the selection, gates the supply
 * button on it, and drives a check button that selects or deselects every supplyable weapon on the
 * current page. The page comes from DeckList.CurrentIndex, where an index past the last deck means
 * the out-of-deck page. Selections are kept as ids in SupplyData across pages, so the cost sums
 * picks from all pages. Refresh must follow any selection change so the icon and cost match it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Global.UI;
using Nordatro;
using Nordatro.UI;
using Model;

namespace Supply.UI
{
    public class UIMenu : MonoBehaviour
    {
        [SerializeField]
        private FixedScrollPoint pagedots;
        public FixedScrollPoint Pagedots { get { return pagedots; } }

        [SerializeField]
        private ButtonEvent checkButton;

        [SerializeField]
        private ButtonEvent supplyButton;
        [SerializeField]
        private Text supplyMp;

        [SerializeField]
        private Image checkImage;
        [SerializeField]
        private Sprite[] checkSprites;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void UpdateSupplyMP()
        {
            int mp = SupplyManager.Data.TotalSupplyCost();
            supplyMp.text = mp.ToString();

            // A cost of 0, as with an empty selection, greys the supply button and sets it taboo.
            if (0 < mp)
            {
                supplyButton.SetColor(Color.white);
                supplyButton.SetTaboo(false);
            }
            else
            {
                supplyButton.SetColor(Color.gray);
                supplyButton.SetTaboo(true);
            }
        }

        public void OnSupplyButton()
        {
            int mp = SupplyManager.Data.TotalSupplyCost();

            if (0 < mp)
            {
                // Only raises the blackboard flag; ActionSupply then does the MP check and sends
                // the request.
                SupplyManager.State.SupplyExecute = true;
            }
        }

        public void UodateAllButton()
        {
            var deckIndex = SupplyManager.UI.Deck.CurrentIndex;
            var data = SupplyManager.Data;
            // Same page rule as DeckList: an index equal to or past UserDecks.Length gives the
            // out-of-deck page.
            var deck = (deckIndex >= data.UserDecks.Length) ? null : data.UserDecks[deckIndex];

            if (deck == null)
            {
                var len = data.OutSupplyUserWeapons.Count();

                if (0 < len)
                {
                    var count = data.OutSupplyUserWeapons.Count(uw => data.ContainsSupply(uw));
                    // checkSprites index 0 means nothing to supply, 1 partly selected and 2 all
                    // selected; for example, 3 candidates with 1 selected shows sprite 1.
                    if (len == count)
                        checkImage.sprite = checkSprites[2];
                    else
                        checkImage.sprite = checkSprites[1];

                    checkButton.SetTaboo(false);
                }
                else
                {
                    checkImage.sprite = checkSprites[0];
                    checkButton.SetTaboo(true);
                }
            }
            else
            {
                // Deck-page candidates are weapons that are not hunting and have a positive supply
                // cost.
                var outSupplyUWeapons = deck.user_weapons.Where(uw => !uw.hunting && 0 < uw.SupplyCost());
                var len = outSupplyUWeapons.Count();

                if (0 < len)
                {
                    var count = outSupplyUWeapons.Count(uw => data.ContainsSupply(uw));
                    if (len == count)
                        checkImage.sprite = checkSprites[2];
                    else
                        checkImage.sprite = checkSprites[1];

                    checkButton.SetTaboo(false);
                }
                else
                {
                    checkImage.sprite = checkSprites[0];
                    checkButton.SetTaboo(true);
                }
            }

            checkImage.SetNativeSize();
        }

        public void OnCheckButton()
        {
            var deckIndex = SupplyManager.UI.Deck.CurrentIndex;
            var data = SupplyManager.Data;
            var deck = (deckIndex >= data.UserDecks.Length) ? null : data.UserDecks[deckIndex];

            if (deck == null)
            {
                var len = data.OutSupplyUserWeapons.Count();
                var count = data.OutSupplyUserWeapons.Count(uw => data.ContainsSupply(uw));

                // If all are selected, or there are none, the click removes them; otherwise it
                // adds the rest, so a partial selection becomes full first.
                if (len == count)
                {
                    foreach (var uw in data.OutSupplyUserWeapons)
                        SupplyManager.Data.RemoveSupply(uw);
                }
                else
                {
                    foreach (var uw in data.OutSupplyUserWeapons)
                        SupplyManager.Data.AddSupply(uw);
                }
            }
            else
            {
                // Hunting weapons are excluded here, matching the icon count.
                var outSupplyUWeapons = deck.user_weapons.Where(uw => !uw.hunting && 0 < uw.SupplyCost());
                var len = outSupplyUWeapons.Count();
                var count = outSupplyUWeapons.Count(uw => data.ContainsSupply(uw));

                if (len == count)
                {
                    foreach (var uw in outSupplyUWeapons)
                        SupplyManager.Data.RemoveSupply(uw);
                }
                else
                {
                    foreach (var uw in outSupplyUWeapons)
                        SupplyManager.Data.AddSupply(uw);
                }
            }

            // Refreshes this menu and the deck list so check icons, filters and cost reflect the
            // new selection.
            Refresh();
            SupplyManager.UI.Deck.Refresh();
        }

        public void OnBackButton()
        {
            // Ignored outside the show state, such as while loading or during a supply request.
            if (SupplyManager.State.IsShow)
            {
                SceneManager.TrySendEvent(SceneSendKey.Home);
            }
        }

        public void Refresh()
        {
            // Updates the check button first, then the cost text and the supply button.
            UodateAllButton();
            UpdateSupplyMP();
        }
    }
}
