/*
 * Prepares the reinforce mascot: Setup shows the weapon girl for the given id, removes earlier
 * effects, then instantiates one bright effect under each of four anchors. Each effect is drawn
 * just above the parent canvas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Blacksmith.UI {
	//! マスコットの強化アニメーション用CS
	public class MascotReinforce : MonoBehaviour {
		[SerializeField] RawImage  girl       = null;
		[SerializeField] RectTransform brilliant1 = null;
		[SerializeField] RectTransform brilliant2 = null;
		[SerializeField] RectTransform brilliant3 = null;
		[SerializeField] RectTransform brilliant4 = null;

		//! キャンバス
		Canvas canvas;

		//! 初期化する
		public void Setup(int weaponId) {
			var asset = BlacksmithManager.Asset;

			//! 強化後の武器に差し替える
			girl.texture = asset.GetWeaponGirl(weaponId);
			girl.SetNativeSize();

			// Clearing first keeps repeated Setup calls from stacking effects; the canvas must be
			// found before SetEffect, which reads its sorting.
			Clear();
			canvas = GetComponentInParent<Canvas>();

			SetEffect(asset.EffectBright2(), brilliant1);
			SetEffect(asset.EffectBright1(), brilliant2);
			SetEffect(asset.EffectBright1(), brilliant3);
			SetEffect(asset.EffectBright1(), brilliant4);
		}

		//! エフェクトを生成して設置する
		void SetEffect(GameObject obj, RectTransform parent) {
			// Each effect is placed at its anchor's origin at three times its scale; the prefab
			// must carry a SpriteRenderer.
			var effect	   = GameObject.Instantiate(obj);
			var effectTr	= effect.transform;
			effectTr.SetParent(parent);
			effectTr.localPosition = Vector3.zero;
			effectTr.localScale	= Vector3.one * 3;
			var sprite = effect.GetComponent<SpriteRenderer>();
			sprite.sortingLayerID = canvas.sortingLayerID;
			// One above the canvas order, so the sprite draws over the canvas's UI.
			sprite.sortingOrder   = canvas.sortingOrder + 1;
		}

		//! 表示中のエフェクトを消す
		public void Clear() {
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
