/*
 * Lists the souls that can pair with the weapon being edited, as a reusable scroll of rows of
 * three. Setup builds the sorted id list, sizes the scroll and caches each row's JobSet. Update
 * then asks every cached row, each frame, to retry its missing portraits.
 */
using System.Collections.Generic;
using Nordatro;
using Nordatro.Sort;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Note.UI
{
	public class JobList : MonoBehaviour
	{
		[SerializeField] private ReuseScroll reuseScroll = null;
		[SerializeField] private Image displayLabel = null;
		[SerializeField] private GameObject emptyItem = null;
		[SerializeField] private Sprite[] displaySprites = null;

		private List<JobSet> items = new List<JobSet>();

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup()
		{
			// ユーザーの武器にないと使えない職業が存在しているので，絞り込みをしておく必要がある
			int pageId = NoteManager.State.DetailPageId;
			UserDeckPattern userDeckPattern = NoteManager.Data.GetUserDeckPattern(pageId);
			int weaponIndex = NoteManager.State.PageJobIndex;
			// PageJobIndex is 1-based here; 0 is the value BackButton writes to leave this page.
			UserWeapon userWeapon = userDeckPattern.user_weapons[weaponIndex - 1];
			Weapon weapon = userWeapon.TryGetWeapon();
			// jobソート
			int[] sortJobIds = NoteManager.Data.CreateSortUserJobs(weapon);
			// Rows hold three jobs, so 7 ids give CeilToInt(2.33) = 3 rows, while 0 ids give no
			// rows and show emptyItem.
			int count = Mathf.CeilToInt(sortJobIds.Length / 3.0f);

			reuseScroll.InitPanel();
			reuseScroll.Setup(count, 0);
			emptyItem.SetActive(count == 0);

			// itemのキャッシュ
			items.Clear();
			foreach (var item in reuseScroll.ListItems)
			{
				var jobSet = item.GetComponent<JobSet>();
				jobSet.SetScrollView(reuseScroll.ScrollView);
				items.Add(jobSet);
			}

			SetView(NoteManager.Data.JobSort.view);
		}

		private void Update()
		{
			// 各集合を更新
			for(int i = items.Count, end = 0; end < i; end++)
			{
				items[end].UpdateImage();
			}
		}

		public void FilterButton()
		{
			NoteManager.Front.JobSort.SetActive(true);
		}

		public void DisplayButton()
		{
			var sort = NoteManager.Data.JobSort;
			// The next view mode is stored on the shared JobSort data, so later Setup calls
			// reapply it.
			sort.view = sort.view.Next();
			SetView(sort.view);
		}

		private void SetView(JobView view)
		{
			foreach(var item in items)
			{
				item.SetType(view);
			}

			// The label sprite is found by matching its name to view.Label(); with no match,
			// Array.Find yields null.
			displayLabel.sprite = System.Array.Find(displaySprites, (sprite) => sprite.name == view.Label());
			displayLabel.SetNativeSize();
		}

		public void BackButton()
		{
			// ページを戻る
			NoteManager.State.PageJobIndex = 0;
		}
	}
}
