namespace GuildEngine
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The role change panel: one GuildRoleParts row per guild role, keyed by role id so that a
    /// row can be refreshed after the role is given.
    /// </summary>
    public class GuildChangeRoleUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private GameObject rolePrefab;
        [SerializeField]
        private UIGrid parent;

        private Dictionary<int, GuildRoleParts> guildPartsList = new Dictionary<int, GuildRoleParts>();

        public Dictionary<int, GuildRoleParts> GuildPartsList
        {
            get { return this.guildPartsList; }
        }

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }

        /// <summary>
        /// Builds a row for each role of the guild (GuildSceneManager.GuildRoles, set by the load
        /// step).
        /// </summary>
        public void CreateRoleMembers()
        {
            DestroySelectedParts();
            foreach (Model.Guild_Role role in Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GuildRoles)
            {
                GameObject obj = Instantiate<GameObject>(this.rolePrefab);
                obj.transform.SetParent(this.parent.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                GuildRoleParts parts = obj.GetComponent<GuildRoleParts>();
                parts.Setup(role);
                parts.SetupCamera(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
                this.guildPartsList[role.id] = parts;
            }
            this.parent.repositionNow = true;
        }

        public void DestroySelectedParts()
        {
            foreach (GuildRoleParts parts in this.guildPartsList.Values)
            {
                if (parts != null)
                {
                    Destroy(parts.gameObject);
                }
            }
            this.guildPartsList.Clear();
        }
    }
}
