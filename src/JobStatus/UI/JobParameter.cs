/*
 * Job parameter panel: shows the current and maximum level, the weapon type badges and a
 * five-point radar chart of element abilities. UpdateData sets the chart sprites, resets the
 * badges, sends each job ability by data_type to the chart or a badge, and clears the drawn chart.
 * StartTween then grows the chart from the centre to its full size over 0.8 seconds.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using Model;

    public class JobParameter : MonoBehaviour
    {
        private LTDescr tween;

        [SerializeField]
        private Text levelCurrent;
        [SerializeField]
        private Text levelMaximum;

        [SerializeField]
        private PrimitiveUI.PrimitiveCanvas primitive;
        [SerializeField]
        private Image chartBase;
        [SerializeField]
        private Image chartLine;
        [SerializeField]
        private Color chartColor;
        private Vector2 chartCenter = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Chart radius per axis, written by SetElementAbility; chartRatePiints holds the same
        /// values scaled by the current tween rate.
        /// </summary>
        private float[] chartPoints = new float[5];
        private float[] chartRatePiints = new float[5];
        [SerializeField]
        private GoodWeak[] goodWeaks;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
            if (!value && this.tween != null)
            {
                // Cancelling on deactivation keeps the tween's update and completion callbacks
                // from drawing on a hidden panel.
                LeanTween.cancel(this.tween.uniqueId);
                this.tween = null;
            }
        }

        public void UpdateData()
        {
            StatusAsset asset = StatusManager.Asset;
            StatusData data = StatusManager.Data;

            this.chartBase.sprite = asset.ChartBaseSprite();
            this.chartBase.SetNativeSize();
            this.chartLine.sprite = asset.ChartLineSprite();
            this.chartLine.SetNativeSize();

            // 一旦クリア.
            foreach (var go in this.goodWeaks)
                go.SetDefault();

            foreach (JobAbility ability in data.Job.job_abilities)
            {
                if (ability.data_type.Equals("Element"))
                    this.SetElementAbility(ability);

                if (ability.data_type.Equals("WeaponType"))
                    this.SetWeaponTypeAbility(ability);
            }

            // The chart is cleared so nothing is drawn until StartTween runs.
            this.primitive.Clear();
            this.levelCurrent.text = data.UserJob.level.ToString();
            this.levelMaximum.text = data.Job.max_level.ToString();
        }

        public void StartTween()
        {
            if (this.tween != null)
                LeanTween.cancel(this.tween.uniqueId);

            // Tweens from 0 to 1 in 0.8 s with ease-out sine, and every update redraws the chart
            // scaled by that rate. On completion the full chartPoints are drawn once more so the
            // final shape is exact.
            tween = LeanTween.value(gameObject, SetPrimitiveRate, 0, 1, 0.8f);
            tween.setEase(LeanTweenType.easeOutSine);

            tween.setOnComplete(() =>
            {
                this.tween = null;
                this.primitive.Clear();
                this.primitive.DrawIrregularSolid(this.chartCenter, this.chartPoints, this.chartColor);
            });
        }

        void SetPrimitiveRate(float rate)
        {
            rate = Mathf.Clamp01(rate);
            for (var i = 0; i < this.chartPoints.Length; i++)
                this.chartRatePiints[i] = this.chartPoints[i] * rate;

            this.primitive.Clear();
            this.primitive.DrawIrregularSolid(this.chartCenter, this.chartRatePiints, this.chartColor);
        }

        private void SetElementAbility(JobAbility ability)
        {
            var rank = ability.ability_rank.rank;
            // -4 -> 5からとれるように
            rank = Mathf.Clamp(rank, -4, 5);
            // Maps the clamped rank linearly onto 0.01 to 0.5. Rank -4 gives (0 + 0.02) * 0.5 =
            // 0.01, rank 0 gives (0.4355556 + 0.02) * 0.5 ≈ 0.228, and rank 5 gives (0.98 + 0.02)
            // * 0.5 = 0.5.
            var value = 0.108888894f;
            value *= rank + 4;
            value += 0.02f;
            value *= 0.5f;

            // Element ids 1 to 5 go to chart axes 0, 4, 3, 2, 1, so the ids after the first run
            // around the chart in reverse order; other ids are ignored.
            switch (ability.data_id)
            {
                case 1:
                    this.chartPoints[0] = value;
                    break;

                case 2:
                    this.chartPoints[4] = value;
                    break;

                case 3:
                    this.chartPoints[3] = value;
                    break;

                case 4:
                    this.chartPoints[2] = value;
                    break;

                case 5:
                    this.chartPoints[1] = value;
                    break;
            }
        }

        private void SetWeaponTypeAbility(JobAbility ability)
        {
            // Weapon type ids index goodWeaks from 1; ids out of range are skipped instead of
            // throwing.
            if (0 < ability.data_id && ability.data_id <= this.goodWeaks.Length)
                this.goodWeaks[ability.data_id - 1].SetAbilityRank(ability.ability_rank.rank);
        }
    }
}
