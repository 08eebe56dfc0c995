/*
 * Owns the single spawned effect for one get stamp. SetEffect instantiates the effect prefab next
 * to this object and leaves it inactive, and ShowEffect turns it on. Update destroys it once its
 * animation has passed one loop, and ClearEffect destroys it early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Menu;
using Model;

namespace HomeEngine.UI {
    public class BonusGet : MonoBehaviour {

		[SerializeField]
		Animator effect;
		[SerializeField]
		float scale = 2f;

		public void ShowEffect() {
			if (effect != null) {
				effect.gameObject.SetActive(true);
			}
		}

		void Update() {
			if (effect != null && effect.isActiveAndEnabled) {
				var state = effect.GetCurrentAnimatorStateInfo(0);
				// A normalized time above 1 means the first loop has ended; for example, 1.02
				// removes the effect.
				if (1f < state.normalizedTime) {
					effect.gameObject.SetActive(false);
					ClearEffect();
				}
			}
		}

		public void SetEffect()
		{
			var prefab = HomeScene.State.Asset.BonusEffect();
			if (prefab == null) {
				return;
			}
			var obj = Instantiate(prefab);
			var trans = obj.transform;
			// Parented to this object's parent at its origin and scaled by scale (2 by default),
			// so it overlays the stamp.
			trans.SetParent(transform.parent);
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one * scale;
			var sprite = obj.GetComponent<SpriteRenderer>();
			sprite.sortingLayerName = "Default";
			// Drawn on the Default sorting layer with order 5.
			sprite.sortingOrder = 5;
			effect = obj.GetComponent<Animator>();
			obj.SetActive(false);	// 正しくアタッチされてから有効化する
		}

		public void ClearEffect()
		{
			if (effect != null)
			{
				Destroy(effect.gameObject);
				effect = null;
			}
		}
	}
}
