/*
 * Shows the ruby reward as two numbers, the amount gained and the resulting total, and counts both
 * up together. Setup stores the gained and owned amounts and shows the starting state. Play then
 * tweens a value from 0 to the gain, updating both labels at each step. It calls the completion
 * callback at the end, or at once when nothing was gained.
 */
namespace BattleEngine.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using Nordatro;
    using Sound = Nordatro.Sound;

    /// <summary>
    /// 報酬のルビー.
    /// </summary>
    public class RewardRuby : MonoBehaviour
    {
        /// <summary>
        /// ルビー獲得テキスト.
        /// </summary>
        [SerializeField]
        private Text additionLabel = null;

        /// <summary>
        /// 現在所有ルビーテキスト.
        /// </summary>
        [SerializeField]
        private Text currentLabel = null;

        /// <summary>
        /// ルビー獲得数.
        /// </summary>
        private int addition = 0;

        /// <summary>
        /// ルビー所有数.
        /// </summary>
        private int current = 0;

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="result"> ルビー報酬. </param>
        public void Setup(ResultRuby result)
        {
            this.addition = result.Addition;
            this.current  = result.Current;

            // Shows a gain of 0 next to the owned amount before any count-up.
            this.AddRuby(0);
        }

        /// <summary>
        /// 再生.
        /// </summary>
        /// <param name="onComplete"> 完了時コールバック. </param>
        public void Play(Action onComplete)
        {
            // With no gain there is nothing to animate, so the callback runs immediately and no
            // sound plays.
            if (this.addition == 0)
            {
                if (onComplete != null)
                {
                    onComplete();
                }

                return;
            }

            SoundController.PlaySE(Sound.SE.CountUp);

            // The getter always returns 0, so the tween runs from 0 to the gain over 0.5 s and
            // passes intermediate integers to AddRuby. With a gain of 30 and 100 owned, the labels
            // move from 0 / 100 to 30 / 130.
            DOTween.To(() => 0, this.AddRuby, this.addition, 0.5f)
                .OnComplete(() =>
                {
                    // The full gain is applied explicitly, so both labels end exactly on their
                    // final values before the callback runs.
                    this.AddRuby(this.addition);

                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
        }

        /// <summary>
        /// 所持数を加算.
        /// </summary>
        /// <param name="value"> 加算値. </param>
        private void AddRuby(int value)
        {
            // The total is always the stored owned amount plus the shown gain, so repeated calls
            // never add up.
            int nowRuby = this.current + value;

            this.additionLabel.text = value.ToString();
            this.currentLabel.text  = nowRuby.ToString();
        }
    }
}
