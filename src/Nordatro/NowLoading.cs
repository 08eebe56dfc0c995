/*
 * Loading overlay with a blocking shadow, a colored mask that can fade in through LeanTween, and a
 * mascot image that toggles between two sprites. Hiding the overlay resets the mascot to its third
 * sprite, and showing it hides the mask.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
public class NowLoading : MonoBehaviour {
		// ロード時の見た目(ブロック)
		[SerializeField] GameObject shadow;
		// ロード時の見た目(色モヤ)
		[SerializeField] Image colorMask;
		// ロード時の見た目(環くん)
		[SerializeField] Image mascot;
		[SerializeField]Sprite[] sprites;
		public void ShowMask(float time, Color color, Action onFinish) {
				colorMask.gameObject.SetActive(true);
				// A positive time fades alpha from 0 to 1 before onFinish runs; otherwise the full
				// color is set and onFinish runs at once.
				if(0f < time){
						var c = color;
						c.a = 0f;
						colorMask.color = c;
						LeanTween.alpha(colorMask,1f,time)
										.setOnComplete(()=>{
										if(onFinish != null) onFinish();
										});
				}else{
						colorMask.color = color;
						if(onFinish != null) onFinish();
				}
		}

		public void SetActive(bool value) {
				if(gameObject.activeSelf == value) return;
				gameObject.SetActive(value);
				if (!value) {
						mascot.sprite = sprites[2];
						mascot.SetNativeSize();
				} else {
						colorMask.gameObject.SetActive(false);
				}
		}

		public void SwitchMascot() {
				// Any sprite other than sprites[0], including the reset one, switches to
				// sprites[0].
				if(sprites[0] == mascot.sprite){
						mascot.sprite = sprites[1];
				}else{
						mascot.sprite = sprites[0];
				}
				mascot.SetNativeSize();
		}

		public void SetShadow(bool value) {
				shadow.SetActive(value);
		}

		void OnClick () {
				Debug.Log("NowLoading Touch");
		}
}
}
