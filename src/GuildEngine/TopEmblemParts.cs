/*
 * Animates an emblem's effect as a bar and a number. Setup finds the effect percentage for the
 * emblem id and level in master data, then tweens the bar width and the label from zero over 0.6
 * seconds. Initialize resets the bar to its 1-unit minimum width.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Model;

namespace GuildEngine
{
    public class TopEmblemParts : MonoBehaviour
    {
        [SerializeField]
        Image gauge;

        [SerializeField]
        Text effectValue;

        float time = 0.6f;
        public void Setup(GuildEmblem ge)
        {
            effectValue.text = "+0.0";

            // First raises an exception when no row matches the emblem id and level.
            float value = (float)Nordatro.MasterData.EmblemLevels.Where(v => v.emblem_id == ge.emblem.id && v.level == ge.level).First().effect_percentage;

            // The bar target is value over max_effect_scale, e.g. 3 of 6 gives 0.5, which SetGauge
            // turns into width 76; the bar starts 0.1 seconds after the text.
            var descr = LeanTween.value(gauge.gameObject, v => 
            {
                SetGauge(gauge.GetComponent<RectTransform>(), v);
            }, 0f, (float)(value / ge.emblem.max_effect_scale), time);
            descr.delay = 0.1f;

            LeanTween.value(effectValue.gameObject, v =>
            {
                SetText(v);
            }, 0f, value , time);
        }
        public void Initialize()
        {
            var size = gauge.GetComponent<RectTransform>().sizeDelta;
            size.x = 1;
            gauge.GetComponent<RectTransform>().sizeDelta = size;
        }

        private void SetGauge(RectTransform rect, float rate)
        {
            var size = rect.sizeDelta;

            // Width runs from 1 at rate 0 to 151 at rate 1; rates outside 0 to 1 are clamped.
            size.x = 1f + 150f * Mathf.Clamp01(rate);

            rect.sizeDelta = size;
        }

        private void SetText(float value)
        {
            // Formats one decimal, e.g. 2.5 shows "+2.5p".
            effectValue.text = "+" + value.ToString("0.0") + "p";
        }
    }
}
