/*
 * Draws one event schedule entry: its status icon, span text and lock mask come from the status
 * string, and then the banner is applied.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using UnityEngine.UI;

    public class AdventParts : MonoBehaviour
    {
        /// <summary>
        /// The open and ended formats use the same dark color; only the future format is white.
        /// </summary>
        private const string NowFormat      = "<color=#220103>{0}</color>";
		private const string ClosedFormat   = "<color=#220103>{0}</color>";
        private const string FutureFormat   = "<color=#ffffff>{0}</color>";

		[SerializeField] Sprite nowIcon;
		[SerializeField] Sprite closedIcon;
		[SerializeField] Sprite futureIcon;
		[SerializeField] RawImage bannerImage;
		[SerializeField] Image statusImage;
		[SerializeField] Text scheduleText;
		[SerializeField] GameObject lockMask;


		public void Setup(Model.AdventSchedule schedule, Texture2D banner)
        {
			if(schedule.status == "open")
			{
				statusImage.sprite = nowIcon;
				statusImage.SetNativeSize();
				lockMask.SetActive(false);
				scheduleText.text = string.Format(NowFormat, schedule.span);
            }
			else if(schedule.status == "ended")
			{
				statusImage.sprite = closedIcon;
				statusImage.SetNativeSize();
				lockMask.SetActive(true);
				// Moves the mask to the end of its sibling list so it is drawn over the other
				// parts of the entry.
				lockMask.transform.SetAsLastSibling();
				scheduleText.text = string.Format(ClosedFormat, schedule.span);
            }
			else if(schedule.status == "not_open")
			{
				statusImage.sprite = futureIcon;
				statusImage.SetNativeSize();
				lockMask.SetActive(true);
				scheduleText.text = string.Format(FutureFormat, schedule.span);
				// For upcoming events the white text is moved last, so it is drawn above the lock
				// mask.
				scheduleText.transform.SetAsLastSibling();
            }
			else
            {
				// Any other status looks like ended, but with no text.
				statusImage.sprite = closedIcon;
				statusImage.SetNativeSize();
				lockMask.SetActive(true);
				scheduleText.text = string.Empty;
			}

			bannerImage.enabled = true;
			bannerImage.texture = banner;
			bannerImage.SetNativeSize();
        }
    }
}
