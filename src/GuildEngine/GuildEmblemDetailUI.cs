/*
 * Lets the player pile up platinum with one button per configured cost and invest it in the emblem
 * picked on the emblem screen. CreateCosts clears the pile, builds the buttons from the costs and
 * costSprites arrays and refreshes the labels; OnResetButton empties the pile and has each button
 * re-check itself. OnInvestButton asks for confirmation and calls the server. Its reply stores the
 * new balance and emblems, records whether the level rose, and returns the scene to the emblem
 * screen, as OnCloseButton does without investing.
 */
namespace GuildEngine
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The emblem detail: the player piles up platinum with the cost buttons, then invests it into
    /// the emblem chosen on the emblem screen.
    /// </summary>
    public class GuildEmblemDetailUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private GameObject costPrefab;
        [SerializeField]
        private Transform costParent;
        [SerializeField]
        private Text emblemName;
        [SerializeField]
        private Text costLabel;
        [SerializeField]
        private Text platinumLabel;
        /// <summary>
        /// Paired with costSprites by index, so costSprites needs at least as many entries or
        /// CreateCosts fails partway.
        /// </summary>
        [SerializeField, Space(5)]
        private int[] costs;
        [SerializeField]
        private Sprite[] costSprites;

        private List<EmblemCostParts> costParts = new List<EmblemCostParts>();
        /// <summary>
        /// Shared with the cost buttons through Cost; zeroed by CreateCosts, by the reset button
        /// and after a successful investment.
        /// </summary>
        private int cost;
        /// <summary>
        /// Written only in the investment reply; CreateCosts clears it so a level-up from an
        /// earlier visit is not reported again.
        /// </summary>
        private bool levelup;

        /// <summary>
        /// Platinum piled up for the investment.
        /// </summary>
        public int Cost
        {
            get { return this.cost; }
            set { this.cost = value; }
        }

        /// <summary>
        /// Platinum left after the piled-up cost.
        /// </summary>
        public int TmpPlatinum
        {
            // Computed on each read, so it follows the balance that the investment reply writes;
            // e.g. 5,000 platinum with 1,200 piled up gives 3,800.
            get { return Menu.UserManager.platinum - this.cost; }
        }

        /// <summary>
        /// Whether the last investment raised the emblem's level.
        /// </summary>
        public bool Levelup
        {
            get { return this.levelup; }
        }

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }

        /// <summary>
        /// Builds one cost button per entry of costs (a cost above 100000 means the whole balance).
        /// </summary>
        public void CreateCosts()
        {
            // Removing the old buttons first keeps repeated opens from stacking duplicate rows.
            DestroyObjects();
            this.cost = 0;
            this.levelup = false;
            // The emblem screen must have set SelectedEmblem before this panel is built.
            Model.Emblem emblem = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.SelectedEmblem;
            this.emblemName.text = emblem.name;
            for (int i = 0; i < this.costs.Length; i++)
            {
                GameObject obj = Instantiate<GameObject>(this.costPrefab);
                obj.transform.SetParent(this.costParent);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                EmblemCostParts parts = obj.GetComponent<EmblemCostParts>();
                this.costParts.Add(parts);
                parts.Setup(this.costs[i], this.costSprites[i]);
            }
            // With the pile at 0, the labels show 0 and the full balance.
            UpdateCost();
        }

        public void DestroyObjects()
        {
            foreach (EmblemCostParts parts in this.costParts)
            {
                Destroy(parts.gameObject);
            }
            this.costParts.Clear();
        }

        public void TapEnables(bool value)
        {
            foreach (EmblemCostParts parts in this.costParts)
            {
                parts.TapEnable = value;
            }
        }

        public void UpdateCost()
        {
            // "N0" groups thousands with no decimals, so 12000 shows as 12,000 in a culture that
            // uses commas.
            this.costLabel.text = this.cost.ToString("N0");
            this.platinumLabel.text = TmpPlatinum.ToString("N0");
        }

        public void CostCheck()
        {
            foreach (EmblemCostParts parts in this.costParts)
            {
                parts.CostCheck();
            }
        }

        public void OnResetButton()
        {
            this.cost = 0;
            UpdateCost();
            // Each button re-checks its own availability against the emptied pile.
            CostCheck();
        }

        /// <summary>
        /// Invests the piled-up platinum; on reply the guild's emblems and the balance are updated
        /// and the emblem screen plays the enhance animation.
        /// </summary>
        public void OnInvestButton()
        {
            // An empty pile sends nothing and shows no dialog.
            if (this.cost <= 0)
            {
                return;
            }
            GuildSceneManager manager = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance;
            Model.Emblem emblem = manager.EmblemUI.SelectedEmblem;
            string message = this.cost.ToString("N0") + "プラチナを" + emblem.name + "に投資しますか？";
            Nordatro.SceneFront.TryShowSelect(message, (bool yes) =>
            {
                if (!yes)
                {
                    return;
                }
                int guildId = manager.MyGuild.guild_detail.guild.id;
                // Read from the cached guild data before the call so it can be compared with the
                // reply.
                int before = EmblemLevel(manager.MyGuild.guild_detail.guild_emblems, emblem.id);
                Nordatro.SceneFront.TryShowLoading(true, true);
                ApiCall.InvestPlatinum(guildId, emblem.id, this.cost, (Model.GuildInvestResult result) =>
                {
                    Nordatro.SceneFront.TryShowLoading(false, true);
                    Menu.UserManager.platinum = result.platinum_amount;
                    manager.MyGuild.guild_detail.guild_emblems = result.guild_emblems;
                    // e.g. level 2 before and 3 in the reply sets levelup, which the emblem screen
                    // can read through Levelup.
                    this.levelup = EmblemLevel(result.guild_emblems, emblem.id) > before;
                    this.cost = 0;
                    // The drag area is switched off and the receiver and animation switched on
                    // before the event, so the emblem screen plays the enhance animation when it
                    // takes over.
                    manager.GeneralUI.DragCanvasEnable(false);
                    manager.EmblemUI.ReceiverEnable(true);
                    manager.EmblemUI.MochiEnhanceAnimationEnable(true);
                    manager.SendEvent(GuildSceneManager.SceneSendKey.Emblem);
                });
            });
        }

        public void OnCloseButton()
        {
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Emblem);
        }

        /// <summary>
        /// Linear search over the guild's emblems; an emblem the guild does not hold yet counts as
        /// level 0.
        /// </summary>
        private static int EmblemLevel(Model.GuildEmblem[] emblems, int emblemId)
        {
            foreach (Model.GuildEmblem ge in emblems)
            {
                if (ge.emblem_id == emblemId)
                {
                    return ge.level;
                }
            }
            return 0;
        }
    }
}
