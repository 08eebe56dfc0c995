/*
 * Unity panel for a battle match, with its child objects set in the inspector. It exposes the
 * player and opponent status views and toggles the battle button, the empty-MP icon and the reload
 * button. It also animates the fame counter. The button handlers only forward Entry and
 * MatchReload events to AreaBattleManager.FSM.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using DG.Tweening;
using AreaBattle.Task;

namespace AreaBattle.UI
{
    public class BattleMatch : MonoBehaviour
    {
        [SerializeField]
        private Text fameValue;
        [SerializeField]
        private BattleStatus userStatus;
        [SerializeField]
        private BattleStatus otherStatus;
        [SerializeField]
        private ButtonEvent battleButton;
        [SerializeField]
        private GameObject reloadButton;
        [SerializeField]
        private GameObject emptyMpIcon;
        [SerializeField]
        private Material grayscale;

        #region Property 

        public BattleStatus UserStatus
        {
            get { return userStatus; }
        }

        public BattleStatus OtherStatus
        {
            get { return otherStatus; }
        }

        #endregion


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void BattleEnable(bool value)
        {
            // A disabled button gets the taboo flag and the grayscale material. Enabling it clears
            // both, setting the material to null.
            battleButton.SetTaboo(!value);
            battleButton.SetMaterial(value ? null : grayscale);
        }

        public void EmptyMP(bool value)
        {
            emptyMpIcon.SetActive(value);
        }

        public void SetFame(int value, float time)
        {
            // Each step reads the shown text back as an int, so the text must hold an integer,
            // which ResetFame ensures. For example, from "0", SetFame(100, 1f) counts up to 100
            // over one second, easing in slowly.
            DOTween.To(
                () => int.Parse(this.fameValue.text),
                (int v) => this.fameValue.text = v.ToString(),
                value,
                time
            ).SetEase(Ease.InQuad);
        }

        public void ResetFame()
        {
            this.fameValue.text = "0";
        }

        public void ActiveReloadButton(bool value)
        {
            reloadButton.SetActive(value);
        }

        public void OnReload()
        {
            AreaBattleManager.FSM.SendEvent(EventKey.MatchReload);
        }

        public void OnEntry()
        {
            AreaBattleManager.FSM.SendEvent(EventKey.Entry);
        }
    }
}
