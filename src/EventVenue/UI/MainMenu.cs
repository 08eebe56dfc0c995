/*
 * Builds one main button per event banner, reusing existing buttons and cloning the first when
 * there are more banners than buttons. Unused buttons stay hidden.
 */
namespace EventVenue.UI
{
    using Model;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// イベント会場シーンにて表示するメインメニューのデータとパーツを格納.
    /// </summary>
    public class MainMenu : MonoBehaviour
    {
        [SerializeField]
        private List<MainButton> buttons;

        /// <summary>
        /// セットアップ。
        /// </summary>
        /// <param name="data"></param>
        public void Setup(EventTop data)
        {
            // 表示をリフレッシュ.
            foreach (var btn in buttons)
            {
                // Every button is hidden first so buttons from a longer previous banner list do
                // not stay visible.
                btn.SetActive(false);
            }

            int count = data.event_banners.Length;
            for (int i = 0; i < count; i++)
            {
                MainButton btn = null;
                if (buttons.Count <= i)
                {
                    // Needs at least one button in the list as the clone template; for example,
                    // with 4 buttons and 5 banners, the fifth is cloned from button 0.
                    btn = Instantiate(buttons[0]);
                    buttons.Add(btn);

                    // 親に配置.
                    var trans = btn.transform;
                    trans.SetParent(transform);
                    trans.localScale = Vector3.one;
                    trans.localPosition = Vector3.zero;
                }
                else
                {
                    btn = buttons[i];
                }
                btn.SetActive(true);
                btn.Setup(data.event_banners[i]);
            }
        }
    }
}
