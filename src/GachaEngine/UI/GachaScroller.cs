/*
 * Fills the carousel and tracks which slide is centered. Init sizes the scroller to its parent and
 * clips the panel to that size. Make then clones one slide per group, choosing the spell, slot or
 * general prefab by group type and naming each obj plus the ID. Only after that does it enable the
 * grid, wrap and center components and hook the center callback.
 */
using Nordatro;
using Nordatro.UI;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaScroller : MonoBehaviour
	{
		[SerializeField]
		private Prefab slidePrefab;

		[SerializeField]
		private Prefab spellSlidePrefab;

		[SerializeField]
		private Prefab slotSlidePrefab;

		[Space(5)]
		[SerializeField]
		private UIPanel panel;

		[SerializeField]
		private UIScrollView scroll;

		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private UIWrapContent wrapContent;

		[SerializeField]
		private UICenterOnChild centerOnChild;

		private void OnCenterCallback(GameObject centeredObject)
		{
			ScrollPosition scrollPosition = GachaScene.UISelect.Paginate.ScrollPosition;

			// Highlights the page entry whose name matches the slide, since page entries and
			// slides share the obj plus ID naming.
			scrollPosition.ActiveName(centeredObject.name);

			// Gacha Center
			GachaSlide slide = centeredObject.GetComponent<GachaSlide>();
			if (slide != null) {
				// Records the centered group in the scene state; a ticket group gets a different
				// topic path text from other groups.
				GachaScene.State.OnCenterGroupId = slide.GachaGroup.ID;

				if (slide.GachaGroup.Type == "Ticket") {
					GachaScene.UIFront.Menu.SetTopicPath("チケット");
				}
				else {
					GachaScene.UIFront.Menu.SetTopicPath("製造メニュー");
				}

				return;
			}

			// Spell Center
			SpellSlide spell = centeredObject.GetComponent<SpellSlide>();
			if (spell != null) {
				// A centered spell slide records group ID 0 and sets its own topic path.
				GachaScene.State.OnCenterGroupId = 0;
				GachaScene.UIFront.Menu.SetTopicPath("呪文ブキダス");
				return;
			}
		}

		public void Init()
		{
			RectTransform rect = this.transform as RectTransform;
			rect.localScale = Vector3.one;
			rect.sizeDelta = Vector2.zero;
			rect.anchoredPosition = Vector2.zero;

			Vector4 clipRegion = Vector4.zero;
			// The clip center stays at 0,0 and its size is the rect's current width and height.
			clipRegion.z = rect.rect.width;
			clipRegion.w = rect.rect.height;
			this.panel.baseClipRegion = clipRegion;
		}

		public void Make(GachaGroupData[] groups)
		{
			foreach (GachaGroupData data in groups) {
				if (data.Type == "Spell") {
					GameObject spellObj = this.spellSlidePrefab.CloneAsChildren(this.grid.transform, CloneMode.FollowParent);
					spellObj.transform.localScale = Vector3.one;
					spellObj.name = "obj" + data.ID;

					SpellSlide spell = spellObj.GetComponent<SpellSlide>();
					spell.Setup();
				}
				else if (data.Type == "Slot") {
					GameObject slotObj = this.slotSlidePrefab.CloneAsChildren(this.grid.transform, CloneMode.FollowParent);
					slotObj.transform.localScale = Vector3.one;
					slotObj.name = "obj" + data.ID;

					SlotSlide slot = slotObj.GetComponent<SlotSlide>();
					slot.Setup();
				}
				else {
					GameObject obj = this.slidePrefab.CloneAsChildren(this.grid.transform, CloneMode.FollowParent);
					obj.transform.localScale = Vector3.one;
					obj.name = "obj" + data.ID;

					GachaSlide slide = obj.GetComponent<GachaSlide>();
					slide.Setup(data, this.scroll);
				}
			}

			// These run after every slide is cloned, so they act on the full set.
			this.grid.enabled = true;
			this.wrapContent.enabled = true;
			this.centerOnChild.enabled = true;
			this.centerOnChild.onCenter = this.OnCenterCallback;
		}
	}
}
