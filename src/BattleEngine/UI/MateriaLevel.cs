/*
 * Shows one materia slot's level and progress bar, and animates its experience gain through an
 * ExpManager. Setup either fills the slot from a ResultMateria or shows an empty frame. Play
 * returns a tween that feeds rising experience amounts into AddExp, which updates the level text,
 * plays a sound on each level change and sets the bar fill.
 */
namespace BattleEngine.UI
{
    using DG.Tweening;
    using Nordatro;
    using Sound = Nordatro.Sound;
    using UnityEngine;
    using UnityEngine.UI;

    public class MateriaLevel : MonoBehaviour
    {
        [SerializeField] private Image materiaIcon;
        [SerializeField] private Image materiaFlame;
        [SerializeField] private Image levelBar;
        [SerializeField] private Text current;
        [SerializeField] private Text maximum;
        [SerializeField] private Sprite[] flames;
        private ExpManager expManager;
        /// <summary>
        /// level is the level currently displayed; -1 means nothing has been shown yet, so the
        /// first AddExp writes the text without a level-up sound.
        /// </summary>
        private int level;
        private int exp;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(ResultMateria data, int addition)
        {
            if (0 < data.MateriaId) {
                expManager = new ExpManager(data.Level, data.MaxLevel, data.Exp, data.NextExp);
                level = -1;
                // exp is the total to add while Play runs, starting from the stored Exp.
                exp = addition;
                current.gameObject.SetActive(true);
                maximum.gameObject.SetActive(true);
                maximum.text = "/" + data.MaxLevel;
                materiaIcon.gameObject.SetActive(true);
                materiaIcon.sprite = BattleManager.Asset.MateriaIcon(data.MateriaId);
                materiaIcon.SetNativeSize();
                materiaFlame.sprite = flames[1];
                // Draws the starting level and bar with no gain; no sound plays because level is
                // still -1.
                AddExp(0);
            } else {
                current.gameObject.SetActive(false);
                maximum.gameObject.SetActive(false);
                materiaIcon.gameObject.SetActive(false);
                materiaFlame.sprite = flames[0];
                // A null expManager marks an empty slot, and Play then returns null.
                expManager = null;
                levelBar.fillAmount = 0f;
            }
        }

        public Tween Play(float time)
        {
            if(expManager == null) {
                return null;
            }

            // Counts from 0 up to exp over time with an in-out ease. OnComplete calls AddExp(exp)
            // again so the display ends on the exact total rather than an eased intermediate
            // value.
            return DOTween.To(() => {
                return 0;
            }, AddExp, exp, time).OnComplete(() => {
                AddExp(exp);
            }).SetEase(Ease.InOutQuart);
        }

        private void AddExp(int value)
        {
            // Level and AddRate are read back from expManager after Addition is set, so the
            // display follows whatever the manager computes for that gain.
            expManager.Addition = value;
            if (level != expManager.Level) {
                if (level != -1) {
                    SoundController.PlaySE(Sound.SE.LankUp, null, null);
                }
                level = expManager.Level;
                current.text = expManager.Level.ToString();
            }

            if (level < expManager.MaxLevel) {
                // Repeat keeps only the fractional part, e.g. a rate of 1.25 gives a
                // quarter-filled bar; at the maximum level the bar stays full.
                levelBar.fillAmount = Mathf.Repeat(expManager.AddRate, 1f);
            } else {
                levelBar.fillAmount = 1f;
            }
        }
    }
}
