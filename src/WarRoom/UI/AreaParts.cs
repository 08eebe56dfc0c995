/*
 * Shows one area card: its banner, medal price, remaining-count text, a lock frame and an optional
 * countdown. Setup reads the area data, and UpdateCounter is then called repeatedly with the time
 * elapsed since the data was loaded. Once the countdown reaches zero, the card locks itself.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using UnityEngine.UI;

	public class AreaParts : MonoBehaviour 
	{
		[SerializeField] UIDragScrollView dragView;
		[SerializeField] BoxCollider boxCollider;
		[SerializeField] GameObject lockFlame;
		[SerializeField] GameObject itemFlame;
		[SerializeField] GameObject timerFlame;
		[SerializeField] GameObject timerIcon;
		[SerializeField] Text restCount;
		[SerializeField] Text itemCount;
		[SerializeField] Text counter;
		[SerializeField] RawImage banner;

		/// <summary>
		/// Area duration in minutes; zero or less means the area has no timer.
		/// </summary>
		int duration;
		/// <summary>
		/// Remaining time in seconds, as given by the server at load time.
		/// </summary>
		int timeLeft;
		/// <summary>
		/// Last second count drawn; -1 forces the first update to write the text.
		/// </summary>
		int showTime;

		public System.Action onClick { get; set; }
		public bool isLock { get; private set; }
		public bool isMedal { get; private set; }
		public bool isLimit { get; private set; }

		/// <summary>
		///他方向への移動
		/// </summary>
		public void ActiveScroll(bool value)
		{
			dragView.enabled	= value;
			boxCollider.enabled	= value;
		}

		public void Setup(Model.UserArea userArea)
		{
			isMedal			= 0 < userArea.area.medal_price;
			itemFlame.SetActive(isMedal);
			if(isMedal) itemCount.text = userArea.area.medal_price.ToString();

			duration		= userArea.area.duration_min;
			timeLeft		= userArea.time_left;
			showTime		= -1;

			// The limit is reached only when the area has a count limit and no uses are left.
			isLimit = userArea.area.has_count_limit && (userArea.rest_count == 0);
			restCount.enabled = userArea.area.has_count_limit;
			restCount.text = userArea.rest_count.ToString();
			// Must come after `duration` is set, because ActiveLock reads it.
			ActiveLock(userArea.locked);
		}

		public void SetImage(Texture2D texture)
		{
			banner.enabled = true;
			banner.texture = texture;
			banner.SetNativeSize();
		}

		public void SetScrollView(UIScrollView scrollView)
		{
			if(scrollView != null)
			{
				dragView.enabled = true;
				dragView.scrollView = scrollView;
			}
			else
			{
				dragView.enabled = false;
			}
		}

		/// <summary>
		///アクセスごとに更新してください
		/// </summary>
		public void UpdateCounter(int delta)
		{
			if(isLock) return;

			if(0 < duration)
			{
				// For example, timeLeft 90 with delta 30 shows 60 seconds. The text is rewritten
				// only when that value changes.
				int left = Mathf.Max(0, timeLeft - delta);
				if(showTime != left)
				{
					showTime = left;
					counter.text = System.TimeSpan.FromSeconds(showTime).ToStringView();
				}

				// At zero the card locks, and since locked cards return early above, the countdown
				// stops for good.
				if(showTime == 0) ActiveLock(true);
			}
		}


		void ActiveLock(bool value)
		{
			isLock = value;
			lockFlame.SetActive(value);
			// With a timer, the counter shows the full duration; for example, 30 shows 30 minutes.
			if(0 < duration)
			{
				ActiveTimer(true);
				counter.text = System.TimeSpan.FromMinutes(duration).ToStringView();
			}
			else ActiveTimer(false);
		}

		void ActiveTimer(bool value)
		{
			timerFlame.SetActive(value);
			timerIcon.SetActive(value);
		}

		public void OnClick()
		{
			if(onClick != null) onClick();
		}
	}
}
