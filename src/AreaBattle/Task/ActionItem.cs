/*
 * Runs the item-selection panel of an area battle as a task. OnExecute picks a step enumerator by
 * type, and OnUpdate advances it once per call. Setup fills the cached user item list from the API
 * when it is empty, loads external resources, opens ItemSelect and waits for its show animation.
 * Close waits for the close animation and then hides the panel. Both steps finish with EndAction.
 */
using UnityEngine;
using System.Collections;

namespace AreaBattle.Task
{
    public class ActionItem : AreaBattleActionTask
    {
        public enum Type
        {
            Setup,
            Show,
            Close,
        }

        public ActionItem.Type type;
        /// <summary>
        /// Holds the current step sequence; it is cleared once MoveNext reports it finished, so
        /// later updates do nothing.
        /// </summary>
        IEnumerator enumerator;

        protected override string info
        {
            get { return "Item" + type; }
        }

        protected override void OnExecute()
        {
            switch (type)
            {
                case Type.Setup:
                    enumerator = ItemSetup();
                    break;

                case Type.Close:
                    enumerator = ItemClose();
                    break;
            }

            // Takes the first step at once, so the loading overlay appears and the cache check
            // runs in the same call.
            OnUpdate();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null
                && !enumerator.MoveNext())
            {
                enumerator = null;
            }
        }

        private IEnumerator ItemSetup()
        {
            Nordatro.SceneFront.TryShowLoading(true, true);

            // 使用アイテム
            var userItems = AreaBattleManager.Data.UserItems;
            if (userItems.IsNullOrEmpty())
            {
                Model.UserItemList itemList = null;
                ApiCall.GetPvpUserItems((data) => { itemList = data; });
                // Polls once per frame; the loop only ends after the callback stores a non-null
                // list.
                while (itemList == null)
                {
                    yield return null;
                }
                userItems = itemList.user_items;
                AreaBattleManager.Data.SetUserItems(userItems);

                AreaBattleManager.Front.ItemSelect.Clear();
            }

            var loadAsset = AreaBattleManager.Asset.LoadExternalResources();
            while (loadAsset.MoveNext()) { yield return null; }

            var itemSelect = AreaBattleManager.Front.ItemSelect;
            itemSelect.SetActive(true);
            itemSelect.Setup();
            while (!itemSelect.IsOpend)
            {
                yield return null;
            }

            Nordatro.SceneFront.TryShowLoading(false, true);
            EndAction();
        }


        private IEnumerator ItemClose()
        {
            var itemSelect = AreaBattleManager.Front.ItemSelect;
            itemSelect.SetClose(true);
            while (!itemSelect.IsClosed)
            {
                yield return null;
            }
            itemSelect.SetActive(false);

            EndAction();
        }
    }
}
