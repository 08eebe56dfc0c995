/*
 * Builds the guild member list and reorders it on request. CreateMembers empties its bookkeeping,
 * makes one entry per member under the scene's shared grid, and records role holders by role id.
 * It then asks the general UI to finish the layout. Each entry is kept both in an ordered list and
 * in a map keyed by user id. Sort pairs each user id with its entry's GameObject and builds an
 * ordering of ids from the chosen field. It passes both to GuildSort, whose Rename and Sort do the
 * reordering. SortButton only opens and tweens in the filter panel.
 */
namespace GuildEngine
{
    using Global.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class GuildMemberListUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject memberPrefab;
        [SerializeField]
        private ButtonEvent sortButton;
        [SerializeField]
        private MemberFilterUI filterUI;
        private Model.User selectedUser;
        private Model.GuildUser selectedGuildUser;
        private Dictionary<int, Model.User> _roleMembers = new Dictionary<int, Model.User>();
        private Dictionary<int, GuildMemberParts> memberContentsList = new Dictionary<int, GuildMemberParts>();
        private List<GuildMemberParts> _members = new List<GuildMemberParts>();

        public MemberFilterUI FilterUI
        {
            get
            {
                return this.filterUI;
            }
        }

        public Dictionary<int, Model.User> RoleMembers
        {
            get
            {
                return this._roleMembers;
            }
        }

        public Model.User SelectedUser
        {
            get
            {
                return this.selectedUser;
            }
            set
            {
                this.selectedUser = value;
            }
        }

        public Model.GuildUser SelectedGuildUser
        {
            get
            {
                return this.selectedGuildUser;
            }
            set
            {
                this.selectedGuildUser = value;
            }
        }

        /// <summary>
        /// The new entry is parented to the shared grid, then its local position and scale are
        /// reset to zero and one so it starts at the grid origin at unit size. It is registered
        /// under component.User.id after SetupParts, so two entries with the same id both stay in
        /// _members but share one dictionary slot.
        /// </summary>
        private void InstantiateMember(Model.GuildUser member)
        {
            GameObject obj2 = Instantiate<GameObject>(this.memberPrefab);
            obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            GuildMemberParts component = obj2.GetComponent<GuildMemberParts>();
            component.SetupParts(member);
            component.SetupCamera(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
            this._members.Add(component);
            this.memberContentsList[component.User.id] = component;
        }

        public void SortButtonActive(bool value)
        {
            this.sortButton.gameObject.SetActive(value);
        }

        /// <summary>
        /// All three collections are cleared before building, so a second call starts the
        /// bookkeeping from empty. Members whose guild_role is null are still listed but are left
        /// out of RoleMembers.
        /// </summary>
        public void CreateMembers(Model.GuildUser[] memberList)
        {
            this._members.Clear();
            this._roleMembers.Clear();
            this.memberContentsList.Clear();
            foreach (Model.GuildUser member in memberList)
            {
                // Each member with a role is stored under its role id; a later holder of the same
                // role id replaces an earlier one.
                if (member.guild_role != null)
                {
                    this._roleMembers[member.guild_role.id] = member.user;
                }
                this.InstantiateMember(member);
            }
            // The 145f is the same value every list in this scene passes to CreateFinishAction.
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CreateFinishAction(145f);
        }

        public void SortButton()
        {
            this.filterUI.RootActive(true);
            this.filterUI.TweenOn();
        }

        /// <summary>
        /// Every named case orders descending, so the largest value comes first. Any other string,
        /// including an empty one, falls to the default case, which orders ascending by
        /// belonging_day_count. Both ToDictionary calls are keyed by user id, so they throw if two
        /// entries share an id.
        /// </summary>
        public void Sort(string type)
        {
            // This maps each user id to its entry's GameObject so GuildSort can find the objects
            // for the ordered ids.
            Dictionary<int, GameObject> memberUpdateDict = this._members.ToDictionary<GuildMemberParts, int, GameObject>((GuildMemberParts v) => v.User.id, (GuildMemberParts v) => v.gameObject);
            GuildSort sort = new GuildSort(memberUpdateDict);
            switch (type)
            {
                case "Contribute":
                    // Example: ids 1, 2 and 3 with contributions 50, 120 and 80 give the id order
                    // 2, 3, 1.
                    sort.Rename(this._members.OrderByDescending(n => n.GuildUser.contribution).ToDictionary(m => m.User.id, m => m.GuildUser).Keys.ToArray());
                    sort.Sort();
                    break;
                case "JoinDays":
                    sort.Rename(this._members.OrderByDescending(n => n.GuildUser.belonging_day_count).ToDictionary(m => m.User.id, m => m.GuildUser).Keys.ToArray());
                    sort.Sort();
                    break;
                case "Rank":
                    sort.Rename(this._members.OrderByDescending(n => n.GuildUser.user.rank).ToDictionary(m => m.User.id, m => m.GuildUser).Keys.ToArray());
                    sort.Sort();
                    break;
                case "LastLogin":
                    sort.Rename(this._members.OrderByDescending(n => n.GuildUser.user.accessed_time).ToDictionary(m => m.User.id, m => m.GuildUser).Keys.ToArray());
                    sort.Sort();
                    break;
                default:
                    // With belonging_day_count values 30, 5 and 12 for ids 1, 2 and 3, the default
                    // gives 2, 3, 1, so the newest member comes first.
                    sort.Rename(this._members.OrderBy(n => n.GuildUser.belonging_day_count).ToDictionary(m => m.User.id, m => m.GuildUser).Keys.ToArray());
                    sort.Sort();
                    break;
            }
        }
    }
}
