/*
 * Builds a scrollable list of advent schedule banners. Init sets the view's RectTransform to unit
 * scale, zero position and zero size delta, then copies the resulting rect size into the panel's
 * clip region. Setup clones one parts prefab per schedule under the grid, then enables the grid.
 */
using EventQuestEngine.UI;
using Nordatro;
using UnityEngine;

namespace MultiQuestEngine
{
	public class AdventScrollView : MonoBehaviour
	{
		[SerializeField]
		private Prefab eventPartsPrefab;

		[SerializeField]
		private UIScrollView scrollView;
		public UIScrollView ScrollView
		{
			get { return this.scrollView; }
		}
		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private UIPanel panel;


		public void Init()
		{
			var rectTransform = this.transform as RectTransform;
			rectTransform.localScale = Vector3.one;

			rectTransform.anchoredPosition = Vector2.zero;
			rectTransform.sizeDelta = Vector3.zero;

			// x and y stay zero and z and w take the rect size, so a 640 by 480 rect gives the
			// clip region (0, 0, 640, 480).
			var regions = Vector4.zero;
			regions.z = rectTransform.rect.width;
			regions.w = rectTransform.rect.height;
			this.panel.baseClipRegion = regions;
		}

		public void Setup(Model.AdventSchedule[] schedules)
		{
			var parent = this.grid.transform;
			var asset = MultiQuestSceneManager.Asset;

			foreach (var a in schedules)
			{
				var go = this.eventPartsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
				var rt = go.transform as RectTransform;
				rt.localScale = Vector3.one;

				var parts = go.GetComponent<AdventParts>();
				parts.Setup(a, asset.AdventBanner(a.banner_texture_id));
			}

			// The grid is enabled only after every schedule has been cloned under it.
			grid.enabled = true;
		}
	}
}
