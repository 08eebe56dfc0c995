/*
 * Shows a partner's HP as text and as fill bars. SetCurrent clamps the new value, refreshes the
 * warning and danger icons, and tweens from the displayed HP to the new value. SetHp writes each
 * tween step to the text and both bars. Reset sets maximum to 0, so SetCurrent does nothing until
 * SetMaximum is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;

namespace BattleEngine.UI
{
	public class PartnerHP : MonoBehaviour
	{	
		[SerializeField] private Text currentText;
		[SerializeField] private Text maximumText;
		[SerializeField] private Image normalBar;
		[SerializeField] private Image damageBar;
		[SerializeField] private Image warningIcon;
		[SerializeField] private Image dangerIcon;
		private int current;
		private int maximum;
		/// <summary>
		/// HP value last written by the tween; the next tween starts from here.
		/// </summary>
		private float tweenValue;
		private float fillAmount;
		Tween gaugeTween;

		//================================================================================
		//最大値
		public void SetMaximum(int vale)
		{
			if (maximum != vale)
			{
				maximum = vale;
				maximumText.text = maximum.ToString();
			}
		}

		//================================================================================
		//現在値
		public void SetCurrent(int value)
		{
			// Returning on a non-positive maximum also keeps the fill ratio below from dividing by
			// zero.
			if (current == value || maximum <= 0)
				return;

			current = Mathf.Clamp(value, 0, maximum);
			if (gaugeTween != null)
			{
				// Stops a running tween where it is, so the new tween continues from tweenValue.
				gaugeTween.Kill(false);
			}
			
			//本回復ではなく発動した場合は表示を変えない。
			if (0 <= value)
			{
				warningIcon.gameObject.SetActive(false);
				dangerIcon.gameObject.SetActive(false);
				switch (Nordatro.WeaponHealth.HpCheck(current, maximum))
				{
					case Nordatro.WeaponHealth.Status.Warning:
						warningIcon.gameObject.SetActive(true);
						break;
					case Nordatro.WeaponHealth.Status.Danger:
						dangerIcon.gameObject.SetActive(true);
						break;
				}
			}

			//単位演出はゲージ量とHP量の比較で補正を入れている。
			float toFill = (float)current / maximum;
			// The duration scales with how far the bar moves: going from a full bar to half HP
			// (0.5) takes 1.5 seconds.
			var duration = Mathf.Abs(fillAmount - toFill) * 3f;
			gaugeTween = DOTween.To(() => tweenValue, SetHp, (float)current, duration);
			gaugeTween.OnComplete(() => gaugeTween = null);
			gaugeTween.SetEase(Ease.OutQuad);
		}

		private void SetHp(float value)
		{
			tweenValue = value;
			currentText.text = Mathf.Floor(value).ToString();
			SetFill(value / maximum);
		}

		private void SetFill(float value)
		{
			fillAmount = value;
			normalBar.fillAmount = value;
			damageBar.fillAmount = value;

			// When HpWarning reports on the fill ratio, the damage bar replaces the normal bar;
			// both bars hold the same fill.
			var isDanger = WeaponHealth.HpWarning(value);
			normalBar.gameObject.SetActive(!isDanger);
			damageBar.gameObject.SetActive(isDanger);
		}

		//================================================================================
		//初期化
		public void Reset()
		{	
			current = 0;
			maximum = 0;
			currentText.text = current.ToString();
			maximumText.text = maximum.ToString();
			warningIcon.gameObject.SetActive(false);
			dangerIcon.gameObject.SetActive(false);
			SetFill(0f);
		}
	}
}
