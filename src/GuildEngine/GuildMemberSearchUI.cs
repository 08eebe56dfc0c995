/*
 * Lists users waiting for a guild invite and filters them by plan type. CreateUsers resets the
 * type label to the first sprite, builds one entry per user under the scene grid, and keeps the
 * array for later filtering. A null or empty array instead shows a not-found entry and hides the
 * filter button. Filter removes any not-found entry and gives GuildSort a map of user id to entry
 * object plus the ids to keep, newest access first. If GuildSort's Count is zero afterwards, a
 * not-found entry is shown again. PlayVoice runs at the end of every CreateUsers call.
 */
namespace GuildEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildMemberSearchUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject foundUserPrefab;
        [SerializeField]
        private GameObject filterButtonObject;
        [SerializeField]
        private GuildFilterUI filterUI;
        [SerializeField]
        private Sprite[] typeLabels;
        [SerializeField]
        private Image typeLabel;
        [SerializeField]
        private GameObject notFoundPrefab;
        private const int TYPE_LABEL_DEFAULT = 0;
        private List<FoundUserParts> _partsList = new List<FoundUserParts>();
        private Model.GuildInviteWaitingUser[] _userList;
        private GameObject notFoundObject;

        public void FilterButtonActive(bool value)
        {
            this.filterButtonObject.SetActive(value);
        }

        /// <summary>
        /// Entries are placed like member entries: parented to the shared grid, moved to the origin
        /// at unit scale, and hooked to the draggable camera.
        /// </summary>
        private void InstantiateUser(Model.GuildInviteWaitingUser user)
        {
            GameObject obj2 = Instantiate<GameObject>(this.foundUserPrefab);
            obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            FoundUserParts component = obj2.GetComponent<FoundUserParts>();
            component.SetupParts(user);
            component.SetupCamera(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
            this._partsList.Add(component);
        }

        /// <summary>
        /// _userList is assigned only in the non-empty branch. On empty input it keeps whatever it
        /// held before, or null if it was never set. Both branches reach CreateFinishAction, the
        /// empty one through InstantiateNotFoundParts.
        /// </summary>
        public void CreateUsers(Model.GuildInviteWaitingUser[] userList)
        {
            this.typeLabel.sprite = this.typeLabels[0];
            this._partsList.Clear();
            if ((userList == null) || (userList.Length <= 0))
            {
                this.InstantiateNotFoundParts();
                this.filterButtonObject.SetActive(false);
            }
            else
            {
                this._userList = userList;
                foreach (Model.GuildInviteWaitingUser user in userList)
                {
                    this.InstantiateUser(user);
                }
                Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CreateFinishAction(145f);
            }
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.PlayVoice();
        }

        /// <summary>
        /// The object is stored in notFoundObject so that Filter can destroy it before showing new
        /// results.
        /// </summary>
        private void InstantiateNotFoundParts()
        {
            GameObject obj2 = Instantiate<GameObject>(this.notFoundPrefab);
            obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            obj2.name = "NotFound";
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CreateFinishAction(145f);
            this.notFoundObject = obj2;
        }

        public void OnFilterButton()
        {
            this.filterUI.RootActive(true);
            this.filterUI.TweenOn();
        }

        /// <summary>
        /// planType indexes typeLabels, so it must be less than the sprite array's length.
        /// SetNativeSize then resizes the image to the new sprite.
        /// </summary>
        public void Filter(int planType)
        {
            // Unity reports a destroyed object as equal to null, so after one Destroy a later call
            // skips this branch even though the field is not cleared.
            if (this.notFoundObject != null)
            {
                Destroy(this.notFoundObject);
            }
            Dictionary<int, GameObject> memberUpdateDict = this._partsList.ToDictionary<FoundUserParts, int, GameObject>((FoundUserParts v) => v.User.id, (FoundUserParts v) => v.gameObject);
            GuildSort sort = new GuildSort(memberUpdateDict);
            this.typeLabel.sprite = this.typeLabels[planType];
            this.typeLabel.SetNativeSize();
            int num = planType;
            // Plan type 0 keeps every waiting user. Any other value keeps only users whose
            // plan_type matches it.
            if (num == 0)
            {
                sort.Filter(this._userList.ToDictionary<Model.GuildInviteWaitingUser, int, Model.User>((Func<Model.GuildInviteWaitingUser, int>)(m => m.user.id), (Func<Model.GuildInviteWaitingUser, Model.User>)(m => m.user)).OrderByDescending<KeyValuePair<int, Model.User>, int>((Func<KeyValuePair<int, Model.User>, int>)(n => n.Value.accessed_time)).ToDictionary<KeyValuePair<int, Model.User>, int, Model.User>((Func<KeyValuePair<int, Model.User>, int>)(m => m.Key), (Func<KeyValuePair<int, Model.User>, Model.User>)(m => m.Value)).Keys.ToArray<int>());
            }
            else
            {
                // Example: with three users of plan_type 1, 2 and 2 and planType 2, only the two
                // matching ids are passed, ordered by accessed_time descending.
                sort.Filter(this._userList.Where<Model.GuildInviteWaitingUser>((v, i) => v.plan_type == planType).ToDictionary<Model.GuildInviteWaitingUser, int, Model.User>((Func<Model.GuildInviteWaitingUser, int>)(m => m.user.id), (Func<Model.GuildInviteWaitingUser, Model.User>)(m => m.user)).OrderByDescending<KeyValuePair<int, Model.User>, int>((Func<KeyValuePair<int, Model.User>, int>)(n => n.Value.accessed_time)).ToDictionary<KeyValuePair<int, Model.User>, int, Model.User>((Func<KeyValuePair<int, Model.User>, int>)(m => m.Key), (Func<KeyValuePair<int, Model.User>, Model.User>)(m => m.Value)).Keys.ToArray<int>());
            }
            if (sort.Count == 0)
            {
                this.InstantiateNotFoundParts();
            }
        }
    }
}
