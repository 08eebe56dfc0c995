/*
 * Shows a partner's LP and remaining burn-up time as text. The time is rewritten only while the
 * panel is active and the value has changed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class PartnerBurnup : MonoBehaviour
	{	
		[SerializeField] private Text lpText;
		[SerializeField] private Text timeText;
		private int lpValue = -1;
		/// <summary>
		/// Last time written; it starts at -1 so the first SetTime while active always writes.
		/// </summary>
		private float timeVlue = -1;

		public bool IsActive { get { return gameObject.activeSelf; } }

		//================================================================================
		//設定
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//================================================================================
		//LP値
		public void SetLp(int value)
		{
			if (lpValue != value)
			{
				lpText.text = value.ToString();
			}
		}

		//================================================================================
		//残り時間
		public void SetTime(float time)
		{
			if (IsActive && timeVlue != time)
			{
				// Formats two decimals and shows the point as a double quote, so 3.5 becomes 3"50.
				timeText.text = time.ToString("0.00").Replace(".", "\"");
				timeVlue = time;
			}
		}
	}
}
