/*
 * Fills the guild scene's shared selection grid with one row per guild plan type or one row per
 * join rule. The caller picks the list through Type, then calls Show. Both paths create typePrefab
 * rows under GeneralUI.Grid and give each row its label and the draggable camera. They then
 * reposition the grid with a spacing of 130 and turn on the scroll camera. The scene manager's
 * search, launch and guild-change flags decide whether the key-0 entry is offered. Other screens
 * also read typeList and joinSystemList to turn a shown label back into its numeric key.
 */
namespace GuildEngine
{
    using Global.UI;
    using Nordatro;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildLaunchTypeSelectUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject typePrefab;
        /// <summary>
        /// Maps plan-type keys to labels and is filled elsewhere; key 0 is added here in search
        /// mode. GuildLaunchUI looks entries up by label, and GuildMasterCommandUI looks them up by
        /// key.
        /// </summary>
        public Dictionary<int, string> typeList = new Dictionary<int, string>();
        /// <summary>
        /// Join rules keyed by the number sent to the server. The key 1 and key 2 labels are the
        /// same strings GuildMasterCommandUI shows for join_type 1 and for any other value.
        /// </summary>
        public Dictionary<int, string> joinSystemList = new Dictionary<int, string>
        {
        {
            0,
            "指定なし"
        },
        {
            1,
            "自動承認"
        },
        {
            2,
            "手動承認"
        }
    };
        private SelectType type;

        private void JoinSystemCreate()
        {
            // Removal edits the shared dictionary itself. Once a launch or guild-change screen has
            // run, key 0 stays gone for every later call on this component, search mode included.
            if (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.IsLaunchTypeSelect || Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.IsGuildTypeSelect)
            {
                this.joinSystemList.Remove(0);
            }
            foreach (string str in this.joinSystemList.Values)
            {
                GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.typePrefab);
                obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
                obj2.transform.localPosition = Vector3.zero;
                obj2.transform.localScale = Vector3.one;
                GuildSelector component = obj2.GetComponent<GuildSelector>();
                component.Setup(str);
                component.SetupCamera(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
            }
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.GridReposition(130f);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(true);
        }

        public void Show()
        {
            // Any value other than these two builds nothing. The type field starts as PlanType
            // because it is the first enum member.
            switch (this.type)
            {
                case SelectType.PlanType:
                    this.TypeCraete();
                    break;

                case SelectType.JoinType:
                    this.JoinSystemCreate();
                    break;
            }
        }

        private void TypeCraete()
        {
            // A no-preference entry is added only for search. Founding or changing a guild skips it
            // here, so those screens do not list it; typeList keeps it for the rows that show plan 0.
            bool skipNone = false;
            if (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.IsSearchTypeSelect)
            {
                // The indexer adds or overwrites key 0, so repeated searches never throw on a
                // duplicate key.
                this.typeList[0] = "指定なし";
            }
            else if (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.IsLaunchTypeSelect || Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.IsGuildTypeSelect)
            {
                skipNone = true;
            }
            // Entries are sorted by key before rows are built. For example, keys 2, 0, 1 are read
            // as 0, 1, 2, and as 1, 2 when skipNone drops key 0.
            foreach (KeyValuePair<int, string> pair in (from m in this.typeList.OrderBy<KeyValuePair<int, string>, int>(n => n.Key)
                                                        select m).ToDictionary<KeyValuePair<int, string>, int, string>(m => m.Key, m => m.Value))
            {
                if (skipNone && pair.Key == 0)
                {
                    continue;
                }
                GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.typePrefab);
                obj2.transform.SetParent(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
                obj2.transform.localPosition = Vector3.zero;
                obj2.transform.localScale = Vector3.one;
                GuildSelector component = obj2.GetComponent<GuildSelector>();
                component.Setup(pair.Value);
                component.SetupCamera(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
            }
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.GridReposition(130f);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(true);
        }

        /// <summary>
        /// GuildLaunchUI.OnGuildTypeSelectButton sets this by parsing its button string, which
        /// chooses the list Show builds.
        /// </summary>
        public SelectType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Member names must match the strings GuildLaunchUI passes to EnumCommon.Parse, namely
        /// "PlanType" and "JoinType".
        /// </summary>
        public enum SelectType
        {
            PlanType,
            JoinType
        }
    }
}
