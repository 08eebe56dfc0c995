/*
 * Shows one area tile in an area list. Setup copies the banner, medal price, use limit and timer
 * data from a UserArea, and Update then keeps a countdown running. A tile with a positive duration
 * counts timeLeft down and locks itself at zero. Locked tiles route clicks to an unlock
 * confirmation when the area costs medals and has uses left; unlocked tiles select the area and
 * load its quests.
 */
using Nordatro;
using Model;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	public class MultiQuestParts : MonoBehaviour
	{
		[SerializeField]
		private UIDragScrollView dragView;
		[SerializeField]
		[FormerlySerializedAs("collider")]
		private BoxCollider boxCollider;
		[SerializeField]
		private GameObject lockFlame;
		[SerializeField]
		private GameObject itemFlame;
		[SerializeField]
		private GameObject timerFlame;
		[SerializeField]
		private GameObject timerIcon;
		[SerializeField]
		private Text itemCount;
		[SerializeField]
		private Text counter;
		[SerializeField]
		private RawImage banner;
		[SerializeField]
		private Text restCount;
		private bool isLock = false;
		private bool isMedal = false;
		private bool isLimit = false;
		/// <summary>
		/// Duration in minutes; 0 means the tile has no timer.
		/// </summary>
		private int duration = 0;
		private int timeLeft = 0;
		/// <summary>
		/// Seconds last written to the counter; Setup sets it to -1 so the first update always
		/// redraws the counter.
		/// </summary>
		private int showTime = 0;
		public UIDragScrollView DragView
		{
			get
			{
				return this.dragView;
			}
		}
		public int AreaId { get; private set; }
		public void ActiveScroll(bool value)
		{
			this.dragView.enabled = value;
			this.boxCollider.enabled = value;
		}
		public void Setup(UserArea userArea)
		{
			// Writes the area into shared scene data, so each call overwrites the previous tile's
			// selection.
			MultiQuestSceneManager.Data.SelectUserArea = userArea;
			this.AreaId = userArea.area_id;
			int textureId = userArea.area.texture_id;
			this.banner.enabled = true;
			this.banner.texture = MultiQuestSceneManager.Asset.AreaBanner(textureId);
			this.banner.SetNativeSize();
			this.isMedal = (0 < userArea.area.medal_price);
			this.itemFlame.SetActive(this.isMedal);
			if (this.isMedal)
			{
				this.itemCount.text = userArea.area.medal_price.ToString();
			}
			this.duration = userArea.area.duration_min;
			this.timeLeft = userArea.time_left;
			this.showTime = -1;
			// True only for an area with a use limit and no uses left; such a locked tile cannot
			// be unlocked.
			this.isLimit = (userArea.area.has_count_limit && userArea.rest_count == 0);
			this.restCount.enabled = userArea.area.has_count_limit;
			this.restCount.text = userArea.rest_count.ToString();
			this.ActiveLock(userArea.locked);
			this.UpdateCounter();
		}
		private void Update()
		{
			this.UpdateCounter();
		}
		/// <summary>
		/// Remaining seconds equal timeLeft minus DeltaLoadTime(), clamped at 0. For example, 90
		/// minus 30 gives 60, shown as a time string. Text is redrawn only when the value changes.
		/// Reaching 0 locks the tile, and the lock check at the top then stops further updates.
		/// </summary>
		private void UpdateCounter()
		{
			if (this.isLock)
			{
				return;
			}
			if (0 < this.duration)
			{
				int num = Mathf.Max(0, this.timeLeft - MultiQuestSceneManager.Data.DeltaLoadTime());
				if (this.showTime != num)
				{
					this.showTime = num;
					this.counter.text = TimeSpan.FromSeconds((double)this.showTime).ToStringView();
				}
				if (this.showTime == 0)
				{
					this.ActiveLock(true);
				}
			}
		}
		/// <summary>
		/// With a timer, the timer frame is shown and the counter is reset to the full duration
		/// whether locking or unlocking; an unlocked tile's next update overwrites that text with
		/// the time left.
		/// </summary>
		private void ActiveLock(bool value)
		{
			this.isLock = value;
			this.lockFlame.SetActive(value);
			if (0 < this.duration)
			{
				this.ActiveTimer(true);
				this.counter.text = TimeSpan.FromMinutes((double)this.duration).ToStringView();
				return;
			}
			this.ActiveTimer(false);
		}
		private void ActiveTimer(bool value)
		{
			this.timerFlame.SetActive(value);
			this.timerIcon.SetActive(value);
		}
		/// <summary>
		/// TapNext plays at the end of every click, so some branches play two sound effects. A
		/// locked tile goes to the unlock confirmation only when it costs medals and is not at its
		/// use limit.
		/// </summary>
		public void OnClick()
		{
			if (this.isLock)
			{
				if (!this.isLimit && this.isMedal)
				{
					MultiQuestSceneManager.Data.SelectAreaId = this.AreaId;
					MultiQuestSceneManager.State.SendEvent(MultiQuestSceneManager.SceneSendKey.UnlockConfirm);
					SoundController.PlaySE(Nordatro.Sound.SE.TapNext, null, null);
				}
				else
				{
					SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen, null, null);
				}
			}
			else
			{
				MultiQuestSceneManager.Data.SelectAreaId = this.AreaId;
				RectTransform rectTransform = base.transform as RectTransform;
				MultiQuestSceneManager.Instance.AreaListUI.SetSelectEvent(rectTransform);
				MultiQuestSceneManager.State.SendEvent(MultiQuestSceneManager.SceneSendKey.QuestLoad);
			}
			SoundController.PlaySE(Nordatro.Sound.SE.TapNext, null, null);
		}
	}
}
