/*
 * Resets the scroll view position and rebuilds the reused list with a fixed count of ten items,
 * starting from index 0.
 */
using Nordatro;
using Menu;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    public class DefenseScroll : MonoBehaviour
    {
        [SerializeField]
        private UIPanel panel;
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private ReuseScroll reuseScroll;
        
        public void Setup()
        {
            scrollView.ResetPosition();
            // 生成したらスタートで良い気がするけど一応.
            reuseScroll.InitPanel();
            // リストのセットアップ.
            reuseScroll.Setup(10, 0);
        }
    }
}
