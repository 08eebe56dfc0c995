/*
 * Builds the gacha selection carousel and caches its banner textures. Make gathers the groups,
 * picks the one to center on, clones a scroller under the drag view and fills it, then sets the
 * page indicator. Slides ask for banners through LoadBanner, Update steps one loader coroutine by
 * hand that downloads pending URLs one at a time, and CleanScroller destroys the carousel and all
 * cached textures.
 */
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaMaker : GachaSwitch
	{
		[SerializeField]
		private Prefab scrollerPrefab;

		[SerializeField]
		private GachaScroller scroller;

		[SerializeField]
		private Menu.SwipeSound swipeSound;

		[SerializeField]
		private UIDragScrollView dragView;

		/// <summary>
		/// URL to texture; a null value marks a download still pending.
		/// </summary>
		private Dictionary<string, Texture2D> banners = new Dictionary<string, Texture2D>();
		private IEnumerator bannerLoader;

		public GachaScroller Scroller { get { return this.scroller; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Make()
		{
			int center = GachaScene.State.OnCenterGroupId;

			// Add Spell data to GachaGroups
			List<GachaGroupData> groups = new List<GachaGroupData>();
			groups.AddRange(GachaScene.State.GachaGroups);
			// Adds a spell entry with ID -1 when serial codes are shown; ForceSpellSelect below
			// centers on that ID.
			if (Nordatro.GameData.ShowSerialCode) {
				groups.Add(new GachaGroupData(-1, "Spell"));
			}

			// Center On SpellTab
			if (GachaScene.ForceSpellSelect) {
				center = -1;
			}

			// Find CenterGroup Index
			int index = groups.FindIndex(n => n.ID == center);
			GachaGroupData[] sort = Nordatro.ArrayManager.CenterSort<GachaGroupData>(index, groups);

			GameObject obj = this.scrollerPrefab.CloneAsChildren(this.dragView.transform, CloneMode.FollowParent);
			this.dragView.scrollView = obj.GetComponent<UIScrollView>();
			this.scroller = obj.GetComponent<GachaScroller>();
			this.scroller.Init();
			this.scroller.Make(sort);

			GachaScene.UISelect.Paginate.ScrollPosition.Clear();
			// Page entries are named obj plus the group ID, matching the slide names GachaScroller
			// gives, and follow the unsorted group order. With one group or none, the indicator
			// and swipe sound are off.
			if (1 < groups.Count) {
				foreach (GachaGroupData data in groups) {
					GachaScene.UISelect.Paginate.ScrollPosition.Add("obj" + data.ID);
				}
				this.swipeSound.enabled = true;
				GachaScene.UISelect.Paginate.SetActive(true);
			} else {
				this.swipeSound.enabled = false;
				GachaScene.UISelect.Paginate.SetActive(false);
			}
		}

		public Texture2D GetBanner(string url)
		{
			Texture2D banner = null;
			this.banners.TryGetValue(url, out banner);
			return banner;
		}

		public void LoadBanner(string url)
		{
			// Each URL is queued once. A loader already running picks up new entries because it
			// searches again after every download.
			if (!this.banners.ContainsKey(url)) {
				this.banners.Add(url, null);

				if (this.bannerLoader == null) {
					this.bannerLoader = BannerLoader();
				}
			}
		}

		private void Update()
		{
			if (this.bannerLoader != null && !this.bannerLoader.MoveNext()) {
				this.bannerLoader = null;
			}
		}

		private IEnumerator BannerLoader()
		{
			KeyValuePair<string, Texture2D> banner = this.banners.FirstOrDefault(b => b.Value == null);

			// FirstOrDefault returns an empty pair with a null key when nothing is pending, which
			// ends the loop. A callback that gives a null texture leaves its entry pending, so
			// that URL is requested again.
			while (banner.Key != null && banner.Value == null) {
				bool isLoad = true;
				AssetLoad.Downloader.TextureLoad(banner.Key, (tex) => {
					this.banners[banner.Key] = tex;
					isLoad = false;
				});

				while (isLoad) {
					yield return null;
				}

				banner = this.banners.FirstOrDefault(b => b.Value == null);
			}
		}

		public void CleanScroller()
		{
			foreach (Transform child in this.dragView.transform) {
				UnityEngine.Object.Destroy(child.gameObject);
			}

			this.dragView.scrollView = null;
			this.scroller = null;
			this.bannerLoader = null;

			foreach (KeyValuePair<string, Texture2D> banner in this.banners) {
				UnityEngine.Object.Destroy(banner.Value);
			}
			this.banners.Clear();
		}
	}
}
