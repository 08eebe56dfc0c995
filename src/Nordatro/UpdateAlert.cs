/*
 * Update alert panel. Show turns on the panel and its touch receiver, and OpenStore opens the
 * app's store page through a market URL. Close has an empty body, so nothing shown here hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class UpdateAlert : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private TouchReceiver receiver;

        public void OpenStore()
        {
            Application.OpenURL("market://details?id=com.example.game");
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show()
        {
            receiver.SetActive(true);
            SetActive(true);
        }

        public void Close()
        {
        }
    }
}
