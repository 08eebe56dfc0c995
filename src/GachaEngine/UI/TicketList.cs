/*
 * Scrolling ticket list. Setup resets the reuse scroll to size rows and gives each pooled row the
 * scroll view, so dragging a row scrolls the list. The back button clears DrawGacha.
 */
using Nordatro;
using UnityEngine;

namespace GachaEngine.UI
{
    public class TicketList : MonoBehaviour
    {
        [SerializeField] private ReuseScroll reuseScroll;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Setup(int size)
        {
            this.reuseScroll.InitPanel();
            this.reuseScroll.Setup(size, 0);

            var scrollView = this.reuseScroll.GetComponent<UIScrollView>();
            foreach(var t in this.reuseScroll.ListItems)
                t.GetComponent<TicketItem>().SetScrollView(scrollView);
        }

        // 戻るボタン
        public void BackButton()
        {
            DrawGacha.Clear();
        }
    }
}
