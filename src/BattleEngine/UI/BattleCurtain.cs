/*
 * Full-screen image fade. Close shows the curtain and fades it in; Open fades it out and then
 * hides it. Each calls onComplete unguarded when its fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleEngine.UI
{
	public class BattleCurtain : MonoBehaviour
	{
		[SerializeField] Image curtain;
		
		public void SetActive(bool value) { gameObject.SetActive(value); }
		public void SetColor(Color color) { curtain.color = color; }

		public void Open(float time, System.Action onComplete)
		{
			curtain
				.DOFade(0f, time)
				.OnComplete(
					delegate()
					{
						SetActive(false);
						onComplete();
					}
				);
		}

		public void Close(float time, System.Action onComplete)
		{
			SetActive(true);
			// Alpha is reset so Close always fades in from transparent, while the RGB set by
			// SetColor is kept.
			Color color = curtain.color;
			color.a = 0f;
			curtain.color = color;
			
			curtain
				.DOFade(1f, time)
				.OnComplete(
					delegate()
					{
						onComplete();
					}
				);
		}
	}
}
