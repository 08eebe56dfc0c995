/*
 * Bonus item panel: Setup rebuilds one BonusItem row per bonus under contents, and Update grows
 * the panel to fit them, hides it once the Hide animation finishes and then fires an optional
 * one-shot callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace GachaEngine.UI
{
	public class GachaBonus : MonoBehaviour
	{
		[SerializeField]
		Prefab bonusPrefab;
		[SerializeField]
		GameObject tiledFilter;
		[SerializeField]
		Animator animator;
		[SerializeField]
		RectTransform rectTransform;
		[SerializeField]
		RectTransform contents;
		[SerializeField]
		float flameHeight;

		public void SetActive(bool value)
		{
			tiledFilter.SetActive(value);
			gameObject.SetActive(value);
		}

		public void Setup(Model.GachaBonus[] bonuses)
		{
			// The one-argument Setup drops any pending callback from an earlier call.
			onHidden = null;
			foreach (Transform child in contents.transform) {
				Destroy(child.gameObject);
			}
			foreach (Model.GachaBonus bonus in bonuses) {
				var par = bonusPrefab.CloneAsChildren(contents.transform, CloneMode.FollowParent);
				par.transform.localScale = Vector3.one;
				var cha = par.GetComponent<BonusItem>();
				cha.SetItem(bonus);
			}
		}

		/// <summary>
		/// Same as Setup(bonuses); onHidden runs once the panel has hidden itself after closing.
		/// </summary>
		public void Setup(Model.GachaBonus[] bonuses, System.Action onHidden)
		{
			Setup(bonuses);
			this.onHidden = onHidden;
		}

		private System.Action onHidden;

		void Update()
		{
			var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("Hide") && 1 <= stateInfo.normalizedTime) {
				SetActive(false);
				if (onHidden != null) {
					// The callback is cleared before it runs, so it fires once and may register a
					// new one through Setup.
					System.Action action = onHidden;
					onHidden = null;
					action();
				}
			}
			var sizeDelta = rectTransform.sizeDelta;
			// Height is the frame height plus the content height, recomputed each frame; 120 and
			// 300 give 420.
			sizeDelta.y = flameHeight + contents.sizeDelta.y;
			rectTransform.sizeDelta = sizeDelta;
		}

		public void Show()
		{
			SetActive(true);
		}

		public void OnClose()
		{
			animator.SetBool("IsHide", true);
		}
	}
}
