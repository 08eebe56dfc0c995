/*
 * Setup(count) lights the first count gauge segments. The max icon shows only when count equals
 * the segment count exactly, so a larger count lights every segment but shows no icon.
 */
using UnityEngine;

namespace AreaBattle.UI
{
    public class BraveBlaze : MonoBehaviour
    {
        [SerializeField]
        private GameObject maxIcon;
        [SerializeField]
        private GameObject[] gauges;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(int count)
        {
            for (int i = 0; i < gauges.Length; i++)
            {
                gauges[i].SetActive(i < count);
            }

            maxIcon.SetActive(gauges.Length == count);
        }
    }
}
