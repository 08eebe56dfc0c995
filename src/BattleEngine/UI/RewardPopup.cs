/*
 * Fills a popup grid with one cloned reward entry per drop and keeps the popup's height matched to
 * the grid's height. Setup clears the old children, clones the prefab into the grid, hands each
 * reward to its PopupItem and then resizes. Update repeats the resize every frame, also in edit
 * mode, so later changes to the grid's height still reach the popup.
 */
namespace BattleEngine.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using Nordatro;

    [ExecuteInEditMode]
    public class RewardPopup : MonoBehaviour
    {
        [SerializeField]
        private global::Prefab rewardPrefab = null;

        /// <summary>
        /// 自分.
        /// </summary>
        [SerializeField]
        private RectTransform rectTransform = null;

        /// <summary>
        /// グリッド.
        /// </summary>
        [SerializeField]
        private RectTransform grid = null;

        /// <summary>
        /// アクティブ判定.
        /// </summary>
        public bool IsActive
        {
            get { return this.gameObject.activeSelf; }
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="drops"> ドロップ報酬一覧. </param>
        public void Setup(ResultDrops drops)
        {
            // Old entries are destroyed before new ones are cloned, so repeated Setup calls do not
            // pile up entries.
            foreach (Transform trans in this.grid)
            {
                UnityEngine.Object.Destroy(trans.gameObject);
            }

            foreach (var reward in drops.Rewards)
            {
                GameObject rewardObject = this.rewardPrefab.CloneAsChildren(this.grid, CloneMode.FollowParent);

                // Each clone's local scale is reset to one, whatever the prefab's scale is.
                rewardObject.transform.localScale = Vector3.one;

                PopupItem item = rewardObject.GetComponent<PopupItem>();

                item.Setup(reward);
            }

            this.SizeFit();
        }

        /// <summary>
        /// 更新.
        /// </summary>
        private void Update()
        {
            this.SizeFit();
        }

        /// <summary>
        /// サイズ調整.
        /// </summary>
        private void SizeFit()
        {
            Vector2 size = this.rectTransform.sizeDelta;
            // The popup is the grid height plus a fixed 180 units (100 plus 80). For example, a
            // 300-unit grid gives a 480-unit popup.
            float gridY = this.grid.sizeDelta.y + 100 + 80;

            // sizeDelta is written only when the height differs, so the per-frame Update call
            // leaves it alone while nothing changes. Width is never touched.
            if (size.y != gridY)
            {
                size.y = gridY;

                this.rectTransform.sizeDelta = size;
            }
        }
    }
}
