/*
 * Fills one advent schedule entry according to its status string. "open" shows the now icon with
 * the lock mask hidden. "ended", "not_open" and any other status show the lock mask with the
 * closed or future icon. The span text uses the dark color, except for "not_open", where it is
 * white, and for unknown statuses, where it is emptied. In every case the banner texture is then
 * applied at its native size.
 */
using UnityEngine;
using Model;

namespace EventQuestEngine.UI
{
    public class AdventParts : MonoBehaviour
    {
        const string NowFormat = "<color=#220103>{0}</color>";

        const string ClosedFormat = "<color=#220103>{0}</color>";

        const string FutureFormat = "<color=#ffffff>{0}</color>";

        [SerializeField]
        private UnityEngine.UI.RawImage bannerImage;

        [SerializeField]
        private UnityEngine.UI.Image statusImage;

        [SerializeField]
        private UnityEngine.UI.Text scheduleText;

        [SerializeField]
        private UnityEngine.GameObject lockMask;

        [SerializeField]
        private Sprite nowIcon;

        [SerializeField]
        private Sprite closedIcon;

        [SerializeField]
        private Sprite futureIcon;

        public void Setup(AdventSchedule schedule, Texture2D banner)
        {
            if (schedule.status == "open")
            {
                statusImage.sprite = nowIcon;
                statusImage.SetNativeSize();
                lockMask.SetActive(false);
                scheduleText.text = string.Format(NowFormat, schedule.span);
            }
            else if (schedule.status == "ended")
            {
                statusImage.sprite = closedIcon;
                statusImage.SetNativeSize();
                lockMask.SetActive(true);
                // Moving the mask to the last sibling draws it above the other children of its
                // parent.
                lockMask.transform.SetAsLastSibling();

                scheduleText.text = string.Format(NowFormat, schedule.span);
            }
            else if (schedule.status == "not_open")
            {
                statusImage.sprite = futureIcon;
                statusImage.SetNativeSize();
                lockMask.SetActive(true);

                scheduleText.text = string.Format(FutureFormat, schedule.span);
                // For not_open the text is moved last instead, so it draws above the mask.
                scheduleText.transform.SetAsLastSibling();
            }
            else
            {
                // 終了
                statusImage.sprite = closedIcon;
                statusImage.SetNativeSize();
                lockMask.SetActive(true);

                scheduleText.text = string.Empty;
            }

            // The banner is applied after the status branch, so every status shows it.
            bannerImage.enabled = true;
            bannerImage.texture = banner;
            bannerImage.SetNativeSize();
        }
    }
}
