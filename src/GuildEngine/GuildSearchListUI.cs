/*
 * Runs a guild search and fills the scene grid with the results. SearchGuild reads the search type
 * from the scene's search UI. It picks a normal search using the text, plan type and join type
 * held here, the recommended-guild list, or the guilds that sent invites. Any other type falls
 * back to the normal search. Each path shows the loading overlay, calls the API, then adds one
 * entry per guild, or a single not-found entry if none came back. SearchEndAction then lays out
 * the grid, enables the scroll camera and hides the overlay.
 */
namespace GuildEngine
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuildSearchListUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject guildPrefab;
        [SerializeField]
        private GameObject notFoundPrefab;
        private Dictionary<int, GameObject> guildObjectList = new Dictionary<int, GameObject>();
        private int planType;
        private int joinType;
        private string searchMessage;

        public int PlanType
        {
            get
            {
                return this.planType;
            }
            set
            {
                this.planType = value;
            }
        }

        public int JoinType
        {
            get
            {
                return this.joinType;
            }
            set
            {
                this.joinType = value;
            }
        }

        public string SearchMessage
        {
            get
            {
                return this.searchMessage;
            }
            set
            {
                this.searchMessage = value;
            }
        }

        public void SearchGuild()
        {
            GuildSearchUI.SearchType type = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.Type;
            if (type == GuildSearchUI.SearchType.Normal)
            {
                this.NormalSearch();
            }
            else if (type == GuildSearchUI.SearchType.Recommend)
            {
                this.RecommendSearch();
            }
            else if (type == GuildSearchUI.SearchType.Invite)
            {
                this.InviteSearch();
            }
            else
            {
                this.NormalSearch();
            }
        }

        /// <summary>
        /// Zero, zero and an empty message are the same values GuildSearchUI.ResetSearchInput
        /// writes through the PlanType and JoinType setters.
        /// </summary>
        public void ResetSearchCondition()
        {
            this.planType = 0;
            this.joinType = 0;
            this.searchMessage = string.Empty;
        }

        /// <summary>
        /// Entries are keyed by guild id with the indexer, so a repeated id overwrites the slot
        /// instead of throwing. Both entries still remain in the grid.
        /// </summary>
        private void InstantiateGuild(Model.Guild guild)
        {
            GameObject obj2 = Instantiate<GameObject>(this.guildPrefab);
            obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.GetComponent<GuildParts>().SetupParts(guild);
            obj2.GetComponent<GuildParts>().SetupCamera(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
            this.guildObjectList[guild.id] = obj2;
        }

        private void NormalSearch()
        {
            Nordatro.SceneFront.TryShowLoading(true, true);
            // The callback reads result.guilds.Length directly, so it expects a non-null array.
            ApiCall.SearchGuild(this.searchMessage, this.planType, this.joinType, delegate (Model.GuildSearchResult result) {
                if (result.guilds.Length > 0)
                {
                    foreach (Model.Guild guild in result.guilds)
                    {
                        this.InstantiateGuild(guild);
                    }
                }
                else
                {
                    this.InstantiateNotFoundParts();
                }
                this.SearchEndAction();
            });
        }

        /// <summary>
        /// Clean only empties the id map. It does not touch the GameObjects already in the grid.
        /// </summary>
        private void Clean()
        {
            this.guildObjectList.Clear();
        }

        /// <summary>
        /// Unlike the other two paths, this one also turns on the header and sets its title before
        /// loading.
        /// </summary>
        private void InviteSearch()
        {
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(true);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("あなたへの勧誘");
            Nordatro.SceneFront.TryShowLoading(true, true);
            ApiCall.GetGuildInvites(delegate (Model.GuildInviteList call) {
                if (call.guild_invites.Length > 0)
                {
                    foreach (Model.GuildInvite invite in call.guild_invites)
                    {
                        // Each invite adds its guild's entry, so a guild appearing in two invites
                        // is shown twice but holds one slot in guildObjectList.
                        this.InstantiateGuild(invite.guild);
                    }
                }
                else
                {
                    this.InstantiateNotFoundParts();
                }
                this.SearchEndAction();
            });
        }

        private void RecommendSearch()
        {
            Nordatro.SceneFront.TryShowLoading(true, true);
            ApiCall.GetRecommendGuilds(delegate (Model.GuildSearchResult result) {
                if (result.guilds.Length > 0)
                {
                    foreach (Model.Guild guild in result.guilds)
                    {
                        this.InstantiateGuild(guild);
                    }
                }
                else
                {
                    this.InstantiateNotFoundParts();
                }
                this.SearchEndAction();
            });
        }

        /// <summary>
        /// The not-found entry is named "NotFound", given its message through NotFoundParts.Setup,
        /// and followed by CreateFinishAction with the same 145f that SearchEndAction later passes
        /// to GridReposition.
        /// </summary>
        private void InstantiateNotFoundParts()
        {
            GameObject obj2 = Instantiate<GameObject>(this.notFoundPrefab);
            obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            obj2.name = "NotFound";
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.GetComponent<NotFoundParts>().Setup("ギルドが見つかりませんでした");
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CreateFinishAction(145f);
        }

        /// <summary>
        /// Every callback path ends here after its entries are created, so the repositioned grid
        /// includes them. The overlay that was shown before the API call is hidden last.
        /// </summary>
        private void SearchEndAction()
        {
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.GridReposition(145f);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(true);
            Nordatro.SceneFront.TryShowLoading(false, true);
        }
    }
}
