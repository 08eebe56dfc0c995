/*
 * One carousel page for a gacha group. Setup resets the slide, shows one buy button picked by
 * group kind, starts a banner slideshow, and shows the time limit and rest count when the group
 * has them. Update steps the slideshow by hand and refreshes the countdown. Banners come from the
 * shared GachaMaker cache.
 */
using Nordatro;
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaSlide : MonoBehaviour
	{
		[SerializeField]
		private LotButton lotButton;

		[SerializeField]
		private EventButton eventButton;

		[SerializeField]
		private GameObject ticketButton;

		[SerializeField]
		private UIDragScrollView slideDrag;

		[SerializeField]
		private RawImage slideFront;

		[SerializeField]
		private RawImage slideBack;

		[SerializeField]
		private Text timeLeft;

		[SerializeField]
		private Text restCount;

		private IEnumerator slideshow;
		/// <summary>
		/// Set by SkipInterval; makes the current banner wait end without yielding.
		/// </summary>
		private bool skipInterval;

		public GachaGroupData GachaGroup { get; private set; }
		/// <summary>
		/// Whole seconds left as last shown; -1 means no countdown.
		/// </summary>
		private int timer;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>
		/// A slide that a list holds (GachaItem): the drag goes to the scroll view that the slide lies in.
		/// </summary>
		public void Setup(GachaGroupData data)
		{
			Setup(data, NGUITools.FindInParents<UIScrollView>(transform));
		}

		public void Setup(GachaGroupData data, UIScrollView scrollView)
		{
			this.timer = -1;
			this.GachaGroup = data;
			this.slideDrag.scrollView = scrollView;

			this.lotButton.SetActive(false);
			this.ticketButton.SetActive(false);
			this.eventButton.SetActive(false);
			this.timeLeft.gameObject.SetActive(false);
			this.restCount.gameObject.SetActive(false);

			if (data.IsTicket) {
				this.ticketButton.SetActive(true);
			}
			else if (data.IsLimited) {
				this.eventButton.SetActive(true);
				this.eventButton.Setup(data);
			}
			else if (data.IsLuckyBag) {
				this.eventButton.SetActive(true);
				this.eventButton.Setup(data);
			}
			else {
				this.lotButton.SetActive(true);
				this.lotButton.Setup(data);
			}

			this.slideFront.gameObject.SetActive(true);
			this.slideBack.gameObject.SetActive(true);

			this.slideshow = this.Slideshow(data.Banners, data.Interval);

			if (data.LimitTime >= 0) {
				this.timeLeft.gameObject.SetActive(true);
				this.UpdateTimer();
			}
			if (data.RestCount >= 0) {
				this.restCount.gameObject.SetActive(true);

				RectTransform rect = this.restCount.GetComponent<RectTransform>();
				Vector2 pos = rect.anchoredPosition;
				// With PersonalLimit the counter moves to x -112, else to x 14; y is kept.
				pos.x = data.PersonalLimit ? -112f : 14f;
				rect.anchoredPosition = pos;

				this.restCount.text = data.RestCount.ToString();
				if (data.RestCount == 0) {
					this.ShutOut();
				}
			}
		}

		private void Update()
		{
			if (this.slideshow != null && !this.slideshow.MoveNext()) {
				this.slideshow = null;
			}
			if (this.timer > 0) {
				this.UpdateTimer();
			}
		}

		private void UpdateTimer()
		{
			// The text changes only when the whole second changes; for example, 3725.4 seconds
			// left gives 3725, a span of 1 h 2 min 5 s. At 0 the buttons are shut out, and Update
			// stops calling here.
			int t = (int)this.GachaGroup.TimeLeft;
			if (t != this.timer) {
				this.timer = t;
				this.timeLeft.text = new System.TimeSpan(0, 0, this.timer).ToStringView();

				if (this.timer == 0) {
					this.ShutOut();
				}
			}
		}

		private void ShutOut()
		{
			this.lotButton.ShutOut();
			this.eventButton.ShutOut();
		}

		public void SkipInterval()
		{
			this.skipInterval = true;
		}

		public void OpenTicketList()
		{
			DrawGacha.Instance.SelectGacha(this.GachaGroup, GachaDrawType.None);
		}

		private IEnumerator Slideshow(string[] banners, float interval)
		{
			// Both images stay hidden until the first banner arrives; with no banners they stay
			// hidden.
			this.slideFront.enabled = false;
			this.slideBack.enabled = false;

			if (banners.Length == 0) {
				yield break;
			}

			GachaMaker maker = GachaScene.UISelect.Maker;

			int index = 0;
			Texture2D texture = null;
			maker.LoadBanner(banners[index]);

			// Polls the cache every frame until the download has stored the texture.
			while (texture == null) {
				texture = maker.GetBanner(banners[index]);
				yield return null;
			}

			this.slideFront.enabled = true;
			this.slideFront.texture = texture;
			this.slideFront.SetNativeSize();

			// A single banner stays on screen with no cycling.
			if (banners.Length == 1) {
				yield break;
			}

			LTDescr tween = null;
			float loadTime = 0f;
			while (true) {
				this.skipInterval = false;
				loadTime = 0f;

				// After 60% of the interval the next banner is requested, so its download overlaps
				// the rest. With interval 5, the request goes out at 3 s and the swap comes at 5 s
				// or when the texture is ready, whichever is later. While skipInterval is set,
				// these loops add the same frame's deltaTime without yielding, so the wait ends in
				// that frame.
				while (loadTime < interval * 0.6f) {
					loadTime += Time.deltaTime;
					if (!this.skipInterval) {
						yield return null;
					}
				}

				// Advances and wraps; with 3 banners, index runs 0, 1, 2, 0.
				index = (int)Mathf.Repeat(++index, banners.Length);
				maker.LoadBanner(banners[index]);

				while (loadTime < interval) {
					loadTime += Time.deltaTime;
					if (!this.skipInterval) {
						yield return null;
					}
				}

				texture = maker.GetBanner(banners[index]);
				while (texture == null) {
					yield return null;
					texture = maker.GetBanner(banners[index]);
				}

				// The old texture moves to the back image and the new one fades in over it from
				// alpha 0 in half a second. When the fade ends, the back image is hidden.
				this.slideBack.enabled = true;
				this.slideBack.texture = this.slideFront.texture;
				this.slideBack.SetNativeSize();
				this.slideFront.texture = texture;
				this.slideFront.SetNativeSize();

				// A fade still running is cancelled first, so its completion cannot hide the back
				// image during the new fade.
				if (tween != null) {
					LeanTween.cancel(tween.uniqueId);
				}

				Color color = this.slideFront.color;
				color.a = 0f;
				this.slideFront.color = color;

				tween = LeanTween.alpha(this.slideFront, 1f, 0.5f);
				tween.setOnComplete(() => {
					this.slideBack.enabled = false;
					this.slideBack.texture = null;
					tween = null;
				});
			}
		}
	}
}
