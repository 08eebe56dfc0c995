/*
 * Shows on a label the time left until an end time given in seconds, recalculated from the device
 * clock.
 */
using UnityEngine;

namespace ViralCampaignEngine{
	public class LoginBonusCountDown : MonoBehaviour {
		
		[SerializeField]private UILabel timeLabel;
		//データリセットチェック用秒数
		private int difftime;
		//終了時間
		private int endTime;
		static float interval=0.15f;
		/// <summary>
		/// Starts at the interval, so the first refresh waits about 0.15 s.
		/// </summary>
		private float timer = interval;
		private System.TimeSpan elapsedTime = new System.TimeSpan();
		//-----------------------------------------------------
		private void Update()
		{
			Countdown();
		}
		// 終了時間を設定
		public void SetEndTime(int endTime)
		{
			this.endTime = endTime;
		}
		private void Countdown()
		{
			// カウントダウンタイマーを減らします
			timer -= Time.deltaTime;
			
			// カウントダウンが終了したら
			if(timer <= 0.0f)
			{
				// These are seconds since the Unix epoch in UTC, so endTime is read the same way.
				// For example, endTime 1000 and now 940 give a difftime of 60, and the label shows
				// one minute through ToStringView.
				elapsedTime = System.DateTime.Now.ToUniversalTime() - new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
				int totaltime = (int)elapsedTime.TotalSeconds;
				difftime = endTime - totaltime;

				// Once the end is reached or passed, the label keeps the last text it showed.
				if (difftime > 0) {
					System.TimeSpan tempTimeSpan = new System.TimeSpan (0, 0, difftime);
					timeLabel.text = TimeSpanExtensions.ToStringView (tempTimeSpan);
				} else {
					//time over
				}
			}
		}
	}
}
