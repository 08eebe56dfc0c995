/*
 * Hosts the scroll view for a multi-draw result. Setup first discards any previous scroll, then
 * clones a fresh one under the drag view, copies the prefab's scale, position and size onto it,
 * and links it to the drag view. It then runs ResultScroll.Setup to the end. Clear releases the
 * items and destroys the clone.
 */
using System.Collections;
using Nordatro;
using Model;
using UnityEngine;

namespace GachaEngine.UI
{
    public class ResultMulti : MonoBehaviour
    {
        [SerializeField]
        UIDragScrollView dragView;
        [SerializeField]
        ResultScroll resultScroll;

        [Space(10)]
        [SerializeField]
        Prefab scrollPrefab;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public IEnumerator Setup(UserWeapon[] userWeapons)
        {
            Clear();

            var scrollObject = scrollPrefab.CloneAsChildren(dragView.transform);

            var beforeRect = scrollPrefab.Transform as RectTransform;
            var afterRect = scrollObject.transform as RectTransform;
            // The clone's RectTransform is overwritten with the prefab's own values, so it takes
            // the prefab's layout under its new parent.
            afterRect.localScale = beforeRect.localScale;
            afterRect.anchoredPosition = beforeRect.anchoredPosition;
            afterRect.sizeDelta = beforeRect.sizeDelta;

            var scrollView = scrollObject.GetComponent<UIScrollView>();
            dragView.scrollView = scrollView;
            resultScroll = scrollObject.GetComponent<ResultScroll>();
            // The inner enumerator is stepped by hand, so its yielded values are ignored and each
            // step waits one frame.
            var setup = resultScroll.Setup(userWeapons);
            while (setup.MoveNext()) yield return null;
        }

        public void Clear() {
            if (resultScroll != null)
            {
                resultScroll.Clear();
                UnityEngine.Object.Destroy(resultScroll.gameObject);
                resultScroll = null;
                dragView.scrollView = null;
            }
        }
    }
}
