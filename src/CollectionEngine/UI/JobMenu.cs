/*
 * The sort and filter menu for the job list. Opening it through SetActive(true) reads the list's
 * current filter and assigns sprites from the two menu atlases, so LoadMenuAtlas must have
 * finished. The rank, number and close buttons each record a choice only while none is set yet.
 * SortMenu.Update then calls OnClose, which hands that choice and the picked filter to the job
 * list. The filter picker maps the centered label's position in selectorLabels to a JobFilterType,
 * so that array's order must match the enum's.
 */
using UnityEngine;

namespace CollectionEngine.UI
{
	public class JobMenu : SortMenu
	{
		[SerializeField] GameObject selectSubmit;
		[SerializeField] RectTransform selector;
		[SerializeField] UICenterOnChild onChild;
		[SerializeField] UnityEngine.UI.Image rankButton;
		[SerializeField] UnityEngine.UI.Image numberButton;
		[SerializeField] UnityEngine.UI.Image selectBox;
		[SerializeField] UnityEngine.UI.Image selectLabel;
		[SerializeField] UnityEngine.UI.Image selectorBase;
		[SerializeField] UnityEngine.UI.Image selectorShadow;
		[SerializeField] UnityEngine.UI.Image[] selectorLabels;

		JobFilterType selectFilter;

		//--- Public ---
		public override void SetActive(bool value)
		{
			base.SetActive(value);
			if (value) Setup();
		}

		//--- Private ---
		void Setup()
		{
			selectFilter = CollectionScene.Scroll.Job.jobFilter;

			Nordatro.AtlasData atlas = CollectionScene.Manager.MenuButtonAtlas;
			Nordatro.AtlasData filter = CollectionScene.Manager.MenuFilterAtlas;

			rankButton.sprite = atlas.FindSprite("btn_sort_jobclass_up");
			numberButton.sprite = atlas.FindSprite("btn_sort_dictionary_id");

			foreach (var label in selectorLabels)
			{
				// Each label's sprite is found under the label's own GameObject name.
				label.sprite = filter.FindSprite(label.name);
				label.SetNativeSize();
			}
			selectorBase.sprite = filter.FindSprite("selector_bg");
			selectorShadow.sprite = filter.FindSprite("selector_shadow");
			selectBox.sprite = filter.FindSprite("bg_job_filter");

			selectLabel.sprite = selectorLabels[(int)selectFilter].sprite;
			selectLabel.SetNativeSize();
		}

		public void CloseButton()
		{
			// Close still leaves a sort type set, so OnClose reapplies number order.
			if (sortType == SortType.None) sortType = SortType.Close;
		}

		public void RankButton()
		{
			if (sortType == SortType.None) sortType = SortType.Rank;
		}

		public void NumberButton()
		{
			if (sortType == SortType.None) sortType = SortType.Number;
		}

		public void SelectBox()
		{
			selectSubmit.SetActive(true);
			var parent = selectorLabels[(int)selectFilter];
			onChild.CenterOn(parent.transform);
			// SelectSubmit moves the selector back to x 1000.
			selector.localPosition = new Vector2(0, selector.localPosition.y);
		}

		public void SelectSubmit()
		{
			selectSubmit.SetActive(false);
			selector.localPosition = new Vector2(1000, selector.localPosition.y);
			int index = 0;
			var center = onChild.centeredObject;
			foreach (var label in selectorLabels)
			{
				if (label.gameObject == center)
				{
					selectFilter = (JobFilterType)index;
					break;
				}
				++index;
			}
			selectLabel.sprite = selectorLabels[index].sprite;
			selectLabel.SetNativeSize();
		}

		protected override void OnClose()
		{
			Debug.Log("OnClose");
			CollectionScene.Scroll.Job.SetSortFilter(sortType, selectFilter);
		}
	}
}
