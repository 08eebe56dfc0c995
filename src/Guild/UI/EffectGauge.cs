/*
 * Animates one emblem effect gauge. Setup resets the bar and the value text and picks the label
 * and bar sprites by emblem id. It then returns a DOTween sequence that grows the bar and counts
 * up the percentage over one second. The bar fill shows where the emblem's effect scale sits
 * between the scales of the minimum and maximum levels.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	public class EffectGauge : MonoBehaviour
	{
		[SerializeField]
		RectTransform selfRect;
		[SerializeField]
		RectTransform gaugeRect;
		[SerializeField]
		Image labelImage;
		[SerializeField]
		Image gaugeImage;
		[SerializeField]
		Text valueText;
		[SerializeField]
		float maxGauge;
		[Space(10.0f)]
		[SerializeField]
		Sprite gaugePink;
		[SerializeField]
		Sprite gaugeBlue;
		[SerializeField]
		Sprite gaugeYellow;
		[SerializeField]
		Sprite gaugeOrange;

		public void SetParent(Transform trans)
		{
			selfRect.SetParent (trans);
			selfRect.localScale = Vector3.one;
			selfRect.localPosition = Vector3.zero;
		}

		public Tween Setup (Model.GuildEmblem gEmblem)
		{
			SetValue (0.0f);
			SetGauge (0.0f);
			labelImage.sprite = GuildManager.Asset.EmblemLabel (gEmblem.emblem_id);
			labelImage.SetNativeSize ();
			// Ids 1 to 4 each pick a colour; any other id uses blue.
			switch (gEmblem.emblem_id) {
				case 1:
					gaugeImage.sprite = gaugeBlue;
					break;
				case 2:
					gaugeImage.sprite = gaugeYellow;
					break;
				case 3:
					gaugeImage.sprite = gaugeOrange;
					break;
				case 4:
					gaugeImage.sprite = gaugePink;
					break;
				default:
					gaugeImage.sprite = gaugeBlue;
					break;
			}

			var sequence = DOTween.Sequence ();
			var min = GuildManager.Data.MinEmblemLevel (gEmblem.emblem_id);
			var max = GuildManager.Data.MaxEmblemLevel (gEmblem.emblem_id);
			var effect = GuildManager.Data.GetEmblemLevel (gEmblem);
			// If any level lookup returns null, the returned sequence is empty and the gauge stays
			// at zero.
			if (min != null && max != null && effect != null) {
				float value1 = (float)(effect.effect_scale - min.effect_scale);
				float value2 = (float)(max.effect_scale - min.effect_scale);
				// Example: min scale 10, max 30 and current 20 give (20-10)/(30-10) = 0.5 of the
				// bar; Clamp01 keeps the ratio within 0 to 1.
				sequence.Join (DOTween.To (() => 0.0f, SetGauge, 
					Mathf.Clamp01 (value1 / value2), 1.0f).SetEase (Ease.OutCubic));
				sequence.Join (DOTween.To (() => 0.0f, SetValue, 
					(float)effect.effect_percentage, 1.0f).SetEase(Ease.OutCubic));
			}
			return sequence;
		}

		void SetValue (float value)
		{
			valueText.text = "+" + value.ToString ("0.0") + "p";
		}

		void SetGauge (float value)
		{
			var size1 = gaugeRect.sizeDelta;
			// The width is maxGauge times the 0 to 1 value, clamped so the bar never goes beyond
			// maxGauge.
			size1.x = Mathf.Clamp (maxGauge * value, 0.0f, maxGauge);
			gaugeRect.sizeDelta = size1;
		}
	}
}
