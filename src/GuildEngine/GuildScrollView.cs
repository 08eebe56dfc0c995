/*
 * Init resets this RectTransform to unit scale with no size offset or position offset from its
 * anchors. It then sets the NGUI panel's clip region to a rectangle at the origin with the rect's
 * width and height.
 */
using Nordatro;
using UnityEngine;

namespace GuildEngine {
	public class GuildScrollView : MonoBehaviour {
		[SerializeField] private UIPanel panel;
		public void Init () {
			var rect = this.transform as RectTransform;
			rect.localScale = Vector3.one;
			rect.sizeDelta = Vector2.zero;
			rect.anchoredPosition = Vector2.zero;

			Vector4 region = Vector4.zero;
			region.z = rect.rect.width;
			region.w = rect.rect.height;
			panel.baseClipRegion = region;
		}
	}
}
