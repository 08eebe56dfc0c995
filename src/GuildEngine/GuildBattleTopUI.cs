namespace GuildEngine
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The guild battle top: lists the guilds that can be attacked, one BattleGuildParts row each.
    /// </summary>
    public class GuildBattleTopUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private GameObject guildPrefab;
        [SerializeField]
        private UIGrid parent;

        private List<GameObject> guilds = new List<GameObject>();

        /// <summary>
        /// Asks the server for guilds and builds a row for each; BattleGuildParts ignores a tap on the player's own guild.
        /// </summary>
        public void CreateGuilds()
        {
            this.rootObject.SetActive(true);
            Nordatro.SceneFront.TryShowLoading(true, true);
            ApiCall.GetRecommendGuilds((Model.GuildSearchResult result) =>
            {
                Nordatro.SceneFront.TryShowLoading(false, true);
                DestroyGuilds();
                this.rootObject.SetActive(true);
                foreach (Model.Guild guild in result.guilds)
                {
                    GameObject obj = Instantiate<GameObject>(this.guildPrefab);
                    obj.transform.SetParent(this.parent.transform);
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<BattleGuildParts>().Setup(guild, obj.transform.localPosition);
                    this.guilds.Add(obj);
                }
                this.parent.repositionNow = true;
            });
        }

        public void DestroyGuilds()
        {
            foreach (GameObject obj in this.guilds)
            {
                Destroy(obj);
            }
            this.guilds.Clear();
            this.rootObject.SetActive(false);
        }

        /// <summary>
        /// Releases the rows built for the battle top when the guild scene goes idle.
        /// </summary>
        public void UnloadAsset()
        {
            DestroyGuilds();
        }
    }
}
