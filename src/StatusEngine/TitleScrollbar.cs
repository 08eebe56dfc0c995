/*
 * Drives the title list's scrollbar from the drag camera's position on each frame in which the
 * status scene is in TitleTop and TitleMaker has finished its list. The first such frame records
 * the highest and lowest entries as the scroll range. Later frames map the camera height onto the
 * bar value and shrink the bar when it is dragged past either end. Entering Standby zeroes the
 * range so the next visit measures it again.
 */
using UnityEngine;
using System.Linq;

namespace StatusEngine
{
    public class TitleScrollbar : MonoBehaviour
    {
        #region SerializeField

        /// <summary>
        /// スクロールバーを動かすカメラを指定
        /// </summary>
        [SerializeField]
        private GameObject scrollCamera;

        [SerializeField]
        private UIScrollBar scrollbar;
        [SerializeField]
        private TitleMaker maker;

        /// <summary>
        /// 余白 0.2 が20% の余白になる
        /// </summary>
        [SerializeField]
        private float adjust;

        /// <summary>
        /// スクロールバーのsize
        /// 値が大きいほど小さくなる
        /// </summary>
        [SerializeField]
        private float barSpringStrength;

        #endregion

        /// <summary>
        /// Index of the entry just above the lowest one, used to measure row spacing.
        /// </summary>
        private int count = 1;

        private Vector3 startPosition;
        private Vector3 endPosition;
        private float dist;
        private float defaultBarSize;
        private Vector3 secondPosition;
        private IOrderedEnumerable<GameObject> sortedList;

        private void Update()
        {
            if (this.scrollbar == null)
            {
                this.scrollbar = GetComponent<UIScrollBar>();
            }
            if (Nordatro.SingletonMonoBehaviour<StatusSceneManager>.Instance.CurrentStateName == "TitleTop" &&
                maker.RepositionEnd) //titletopのときのみ行う
            {
                //スクロールする値を決める
                if (this.startPosition == Vector3.zero && this.endPosition == Vector3.zero)
                {
                    this.SetupScrollbar();
                }
                else
                {
                    // rate is 0 at the top entry and 1 at the bottom. For example, a camera 30
                    // below the start with dist 120 gives 0.25.
                    var currentPoint = this.startPosition.y - scrollCamera.transform.position.y;
                    var rate = currentPoint / dist;

                    // Above the start the value is held at 0. Below it, rate is passed through
                    // even when it exceeds 1.
                    if (this.startPosition.y >= scrollCamera.transform.position.y)
                    {
                        scrollbar.value = rate;
                    }
                    else
                    {
                        scrollbar.value = 0;
                    }

                    if (rate > 1f || rate < 0)
                    {
                        // Overscroll shrinks the bar by the overshoot divided by
                        // barSpringStrength, so a larger strength shrinks it less. For example, a
                        // default of 0.5 with rate 1.2 and strength 2 gives 0.4. Shrinking stops
                        // once the bar reaches 0.01 or less.
                        if (scrollbar.barSize > 0.01f)
                            scrollbar.barSize = this.defaultBarSize - (rate > 1f
                                ? Mathf.Abs(rate - 1f) / this.barSpringStrength
                                : Mathf.Abs(rate) / this.barSpringStrength);
                    }
                    else if (!(rate > 1f) || !(rate < 0))
                    {
                        // Inside the range the bar returns to its default size.
                        scrollbar.barSize = this.defaultBarSize;
                    }
                }
            }

            if (Nordatro.SingletonMonoBehaviour<StatusSceneManager>.Instance.CurrentStateName == "Standby" &&
                startPosition != Vector3.zero && endPosition != Vector3.zero)
            {
                //タイトル周りから抜ける時点位置情報をリセットする
                startPosition = Vector3.zero;
                endPosition = Vector3.zero;
            }
        }

        private void SetupScrollbar()
        {
            var size = maker.ParentList.Count();
            // Sorting by local y ascending makes First the lowest entry and Last the highest.
            this.sortedList = maker.ParentList.Values.OrderBy(n => n.transform.localPosition.y);

            this.startPosition = sortedList.Last().transform.position;
            this.endPosition = sortedList.First().transform.position;

            // With a single entry the spacing falls back to zero, so no padding is applied.
            if (sortedList.Count() > 1)
                this.secondPosition = sortedList.ElementAt(this.count).transform.position;
            else
                this.secondPosition = this.endPosition;

            // The padding is a fraction of the row spacing and pulls both ends inward. For
            // example, rows 100 apart with adjust 0.2 move each end in by 20.
            var adjust = this.secondPosition.y - this.endPosition.y;
            adjust *= this.adjust;
            this.startPosition -= new Vector3(0, adjust, 0);
            this.endPosition += new Vector3(0, adjust, 0);

            this.dist = Vector3.Distance(startPosition, endPosition);

            // The bar length is the fraction of entries visible at once. For example, 3 of 12
            // titles gives 0.25, and fewer than 3 titles gives a value above 1.
            var displayCount = (float)maker.DefaultDisplayCount / (float)size; //見えている数

            this.defaultBarSize = displayCount;
            this.scrollbar.barSize = this.defaultBarSize;
        }
    }
}
