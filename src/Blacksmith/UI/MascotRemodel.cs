/*
 * Drives the remodel mascot in two steps: Setup stores the before and after weapon ids, shows the
 * before girl in both the base and overlay images, picks the cutin label and line sprites, and
 * respawns the four bright effects. ChangeGirl later swaps both images to the after weapon. Setup
 * must run first, since ChangeGirl relies on the stored afterId.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Blacksmith.UI {
	//! マスコットの着せ替えアニメーション用CS
	public class MascotRemodel : MonoBehaviour {
		[SerializeField] RawImage  girlBase    = null;
		[SerializeField] RawImage  girlOver    = null;
		[SerializeField] Image     cutinLabelJA = null;
		[SerializeField] Image     cutinLabelEN = null;
		[SerializeField] Image     cutinLine    = null;
		[SerializeField] RectTransform brilliant1  = null;
		[SerializeField] RectTransform brilliant2  = null;
		[SerializeField] RectTransform brilliant3  = null;
		[SerializeField] RectTransform brilliant4  = null;
		[SerializeField] Sprite    [] jaLabels     = null;
		[SerializeField] Sprite    [] enLabels     = null;
		[SerializeField] Sprite    [] lines        = null;

		//! キャンバス
		Canvas canvas;

		//! 武器ID
		int beforeId, afterId;

		//! 初期化する
		public void Setup(Model.EvolutionRecipe recipe) {
			beforeId = recipe.before_weapon_id;
			afterId  = recipe.after_weapon_id;

			var asset = BlacksmithManager.Asset;

			//! 強化前の武器に差し替える
			girlBase.texture = asset.GetWeaponGirl(beforeId);
			girlBase.SetNativeSize();
			girlOver.texture = asset.GetWeaponGirl(beforeId);
			girlOver.SetNativeSize();

			//! カットインラベルを差し替える
			if ( recipe.IsEvolve() ) {
				cutinLabelJA.sprite = jaLabels[1];
				cutinLabelEN.sprite = enLabels[1];
				cutinLine   .sprite = lines   [1];
			} else {
				cutinLabelJA.sprite = jaLabels[0];
				cutinLabelEN.sprite = enLabels[0];
				cutinLine   .sprite = lines   [0];
			}
			cutinLabelJA.SetNativeSize();
			cutinLabelEN.SetNativeSize();
			cutinLine   .SetNativeSize();

			Clear();
			// Looked up before SetEffect, which copies the canvas sorting layer and adds one to
			// its order.
			canvas = GetComponentInParent<Canvas>();

			SetEffect(asset.EffectBright2(), brilliant1);
			SetEffect(asset.EffectBright1(), brilliant2);
			SetEffect(asset.EffectBright1(), brilliant3);
			SetEffect(asset.EffectBright1(), brilliant4);
		}

		//! 強化後の武器に差し替える
		public void ChangeGirl() {
			var asset = BlacksmithManager.Asset;
			// Both layers switch to the after weapon together, so base and overlay show the same
			// girl again.
			girlBase.texture = asset.GetWeaponGirl(afterId);
			girlBase.SetNativeSize();
			girlOver.texture = asset.GetWeaponGirl(afterId);
			girlOver.SetNativeSize();
		}

		//! エフェクトを生成して設置する
		void SetEffect(GameObject obj, RectTransform parent) {
			var effect	   = GameObject.Instantiate(obj);
			var effectTr	= effect.transform;
			effectTr.SetParent(parent);
			effectTr.localPosition = Vector3.zero;
			// The effect sits at the anchor's origin at three times its scale; the prefab must
			// have a SpriteRenderer.
			effectTr.localScale	= Vector3.one * 3;
			var sprite = effect.GetComponent<SpriteRenderer>();
			sprite.sortingLayerID = canvas.sortingLayerID;
			sprite.sortingOrder   = canvas.sortingOrder + 1;
		}

		//! 表示中のエフェクトを消す
		public void Clear() {
			// Destroy takes effect at the end of the frame, so removed effects still exist until
			// then.
			foreach ( Transform child in brilliant1 ) {
				Destroy(child.gameObject);
			}
			foreach ( Transform child in brilliant2 ) {
				Destroy(child.gameObject);
			}
			foreach ( Transform child in brilliant3 ) {
				Destroy(child.gameObject);
			}
			foreach ( Transform child in brilliant4 ) {
				Destroy(child.gameObject);
			}
		}
	}
}
