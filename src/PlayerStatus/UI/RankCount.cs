/*
 * One slot of the battle-record rank counts; it shows a number and can hide itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlayerStatus.UI
{
    public class RankCount : MonoBehaviour
    {
        [SerializeField]
        private Text uiCount;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetCount(int count)
        {
            uiCount.text = count.ToString();
        }
    }
}
