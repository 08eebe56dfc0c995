/*
 * Job list panel over an infinite scroll whose rows show three jobs each. Setup counts the sorted
 * job ids, adds one slot for the remove tile when removal is allowed, sets the row count, toggles
 * the empty placeholder and sets the view label. OnUpdateItem fills a recycled row by mapping its
 * index to positions in SortJobIds, shifted back by one in remove mode. The view button cycles the
 * display mode and saves it to SortMenuData.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace Formation.UI
{
    public class JobList : MonoBehaviour
    {
        #region member

        [SerializeField]
        private InfiniteScroll scroll;
        [SerializeField]
        private Image viewLabel;

        [SerializeField]
        private GameObject emptyItem;

        [SerializeField]
        private Sprite[] labelSprites;
        #endregion member

        private bool isRemove = false;
        /// <summary>
        /// Its length sets how many jobs fit in a row. The array is shared by every row, so
        /// JobItem.Setup reads it at once.
        /// </summary>
        private Model.UserJob[] uJobs = new Model.UserJob[3];

        #region public method

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            // Rebuilds with the remove flag from the last call, for use after a re-sort.
            Setup(isRemove); // whileでは呼ばない（カウンターの数チェックしているため）
        }

        public void Setup(bool remove)
        {
            isRemove = remove;

            var count = FormationManager.Data.SortJobIds.Length;
            // For example, 7 jobs with removal allowed give count 8, and CeilToInt(8 / 3) = 3
            // rows.
            if (remove) { count++; } // Remove用だけの特殊処理

            // アイテム数からスクロールに渡す用の数を算出
            var itemCount = Mathf.CeilToInt((float)count / uJobs.Length);
            scroll.Setup(itemCount);

            // With removal allowed, itemCount is at least 1, so the placeholder shows only when
            // there are no jobs and no remove tile.
            emptyItem.SetActive(itemCount == 0);

            SetView(FormationManager.Data.JobSort.view);
        }

        /// <summary>
        /// InfinityScrollのコールバックメソッド
        /// </summary>
        /// <param name="index"></param>
        /// <param name="obj"></param>
        public void OnUpdateItem(int index, GameObject obj)
        {
            var jobs = obj.GetComponent<JobItem>();
            if (jobs == null) { return; }

            var formationData = FormationManager.Data;

            var sortJobsCount = formationData.SortJobIds.Length;
            var partsCount = uJobs.Length;
            // For example, row 1 covers positions 3 to 5. In remove mode it covers 2 to 4, and row
            // 0 covers -1 to 1.
            var itemStartNumber = index * partsCount; // アイテムオブジェクト前方から数えて何人目が先頭か
            var itemLastNumber = itemStartNumber + partsCount; // アイテムオブジェクト前方から数えて何人目が最後か

            if (isRemove)
            {
                itemStartNumber--;
                itemLastNumber--;
            }

            var i = 0;
            for (var j = itemStartNumber; j < itemLastNumber; j++)
            {
                // Position -1 is out of range, so GetSortUserJob returns null, and JobItem turns
                // that slot into the remove tile.
                uJobs[i] = j < sortJobsCount ? formationData.GetSortUserJob(j) : null;
                i++;
            }

            jobs.Setup(uJobs, FormationManager.Data.JobSort.view);
        }

        #endregion public method

        #region private method

        public void SortButton()
        {
            FormationManager.Front.JobSort.SetActive(true);// ソート表示
        }

        public void ViewButton()
        {
            var sort = FormationManager.Data.JobSort;
            // Saved to SortMenuData, so FormationData.Clear restores this view on the next visit.
            sort.view = sort.view.Next();
            SortMenuData.FormationJobSort = sort;

            SetView(sort.view);

            // テキストなのでスクロールに合わせているとカクつきが見えるため、一旦リセットしてから表示
            scroll.Refresh();            
        }

        void SetView(Nordatro.Sort.JobView view)
        {
            // The label sprite is picked by matching its name to view.Label().
            viewLabel.sprite = labelSprites.FindData(sprite => sprite.name == view.Label());
            viewLabel.SetNativeSize();
        }
        #endregion private method
    }
}
