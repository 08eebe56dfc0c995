/*
 * Result screen for a draw: it holds the single and multi result views and shows one retry button
 * chosen by the group's kind. When the group has a time limit, Update tracks the seconds left and
 * shuts out the lot button when they reach zero. A rest count of zero shuts it out at once.
 */
using Nordatro;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaResult : GachaSwitch
	{
		[SerializeField]
		private ResultSingle single;

		[SerializeField]
		private ResultMulti multi;

		[SerializeField]
		private LotButton lotButton;

		[SerializeField]
		private Image ticketButton;

		[SerializeField]
		private RawImage eventButton;

		private GachaGroupData gachaGroup;
		/// <summary>
		/// Whole seconds left; -1 means no countdown, and Update refreshes only while the value is
		/// above 0.
		/// </summary>
		private int timer;

		public ResultSingle Single { get { return this.single; } }

		public ResultMulti Multi { get { return this.multi; } }

		public LotButton LotButton { get { return this.lotButton; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);

			if (!value) {
				this.single.SetActive(false);
				this.multi.SetActive(false);
			}
		}

		public void SetRetryButton(GachaGroupData data)
		{
			this.timer = -1;
			this.gachaGroup = data;

			this.lotButton.SetActive(false);
			this.ticketButton.gameObject.SetActive(false);
			this.eventButton.gameObject.SetActive(false);

			// With no group, all retry buttons stay hidden.
			if (data == null)
				return;

			if (data.IsTicket) {
				this.ticketButton.gameObject.SetActive(true);
			}
			else if (data.IsLimited || data.IsLuckyBag) {
				this.eventButton.gameObject.SetActive(true);
				this.eventButton.texture = GachaScene.Asset.SpecialRetryButton(data.ID);
				this.eventButton.SetNativeSize();
			}
			else {
				this.lotButton.SetActive(true);
				this.lotButton.Setup(data);
			}

			if (data.LimitTime >= 0) {
				this.UpdateTimer();
			}
			if (data.RestCount >= 0 && data.RestCount == 0) {
				this.ShutOut();
			}
		}

		private void Update()
		{
			if (this.timer > 0) {
				this.UpdateTimer();
			}
		}

		private void UpdateTimer()
		{
			// The cast truncates to whole seconds, so work happens only when the second changes;
			// 12.7 and 12.2 both give 12.
			int t = (int)this.gachaGroup.TimeLeft;
			if (t != this.timer) {
				this.timer = t;

				if (this.timer == 0) {
					this.ShutOut();
				}
			}
		}

		private void ShutOut()
		{
			this.lotButton.ShutOut();
		}

		public void ClearResult()
		{
			this.single.Clear();
			this.multi.Clear();
		}

		public void OnBack()
		{
			GachaScene.State.SendEvent(Task.GachaSendKey.BackEvent);
		}
	}
}
