/*
 * Lists join requests as WaitingUserParts in the shared GeneralUI grid and filters them by plan
 * type. CreateUsers keeps the request array and builds one part per request, or adds a NotFound
 * entry and hides the filter button when there are none. Filter maps each part's user id to its
 * GameObject, picks the matching ids ordered by newest accessed_time and hands them to GuildSort.
 * When nothing matches, it adds a NotFound entry.
 */
using Nordatro;
using Model;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace GuildEngine
{
    public class GuildWaitingMemberListUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject waitingUserPrefab;

        [SerializeField]
        private GameObject filterButton;

        [SerializeField]
        private GuildFilterUI filterUI;

        [SerializeField]
        private GameObject notFoundPrefab;

        private GuildJoinRequest[] _requests;

        /// <summary>
        /// Cleared at the start of CreateUsers and filled by InstantiateUser. Filter builds its id
        /// lookup from this list.
        /// </summary>
        private List<WaitingUserParts> _partsList = new List<WaitingUserParts>();

        void InstantiateUser(GuildJoinRequest request)
        {
            var userParts = Object.Instantiate(waitingUserPrefab);
            userParts.transform.parent = SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform;
            userParts.transform.localPosition = Vector3.zero;
            userParts.transform.localScale = Vector3.one;

            var c = userParts.GetComponent<WaitingUserParts>();
            c.SetupParts(request);
            c.SetupCamera(SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
            _partsList.Add(c);
        }

        public void FilterButtonEnable(bool value)
        {
            filterButton.SetActive(value);
        }

        public void CreateUsers(GuildJoinRequest[] requests)
        {
            _partsList.Clear();
            if (requests != null && requests.Length > 0)
            {
                // _requests is replaced only when the new array is non-empty. On the empty path it
                // keeps whatever it held before, and Filter reads it.
                _requests = requests;
                foreach (var user in requests)
                {
                    InstantiateUser(user);
                }
                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CreateFinishAction(145);
            }
            else
            {
                InstantiateNotFoundParts();
                filterButton.SetActive(false);
            }
        }

        public void OnFilterButton()
        {
            filterUI.RootActive(true);
            filterUI.TweenOn();
        }

        public void Filter(int planType)
        {
            // ToDictionary requires unique user ids among the parts, and again among the requests
            // below, or it throws.
            var sender = _partsList.ToDictionary(v => v.User.id, v => v.gameObject);
            var sort = new GuildSort(sender);
            switch (planType)
            {
                // Plan type 0 keeps every request; any other value keeps only requests whose guild
                // plan_type equals it. Either way the ids are ordered by accessed_time, newest
                // first: times 100, 300 and 200 give the ids in the order 300, 200, 100.
                case 0:
                    sort.Filter(_requests.ToDictionary(m => m.user.id, m => m.user).OrderByDescending(n => n.Value.accessed_time).ToDictionary(m => m.Key, m => m.Value).Keys.ToArray());
                    break;

                default:
                    sort.Filter(_requests.Where((v, i) => v.guild.plan_type.Equals(planType)).ToDictionary(m => m.user.id, m => m.user).OrderByDescending(n => n.Value.accessed_time).ToDictionary(m => m.Key, m => m.Value).Keys.ToArray());
                    break;
            }

            if (sort.Count == 0)
            {
                InstantiateNotFoundParts();
            }
        }

        private void InstantiateNotFoundParts()
        {
            var notFoundParts = Object.Instantiate(notFoundPrefab);
            notFoundParts.transform.SetParent(SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            notFoundParts.name = "NotFound";
            notFoundParts.transform.localPosition = Vector3.zero;
            notFoundParts.transform.localScale = Vector3.one;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CreateFinishAction(145);
        }
    }
}
