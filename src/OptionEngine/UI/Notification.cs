/*
 * Runs the push-notification panel. When shown, it reads the stored push flags and sound option
 * from Nordatro.GameData into paired ON/OFF button images and sound-option markers. Each button
 * callback writes its value back and redraws its pair. The master switch dims the whole button
 * group while it is off, and SoundSelect shows only the marker group that matches the chosen
 * ApiCall.SoundOption. OnSwitch reverses the Configuration panel's switch: it hides this panel and
 * shows Configuration.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace OptionEngine.UI
{
    public class Notification : UIBehaviour
    {
        [SerializeField] private RectMask2D mask2D;
        [SerializeField] private UIScrollView scroll;
        /// <summary>
        /// Its alpha is set by AllEnable: 1.0 while notifications are on and 0.5 while the master
        /// switch is off.
        /// </summary>
        [SerializeField] private CanvasGroup uiGroup;
        [SerializeField] private Image[] allButton;
        [SerializeField] private Image[] pvpButton;
        [SerializeField] private Image[] guildButton;
        [SerializeField] private Image[] inviteButton;
        [SerializeField] private Image[] newsButton;
        [SerializeField] private Image[] repairButton;
        [SerializeField] private Image[] missionButton;
        [SerializeField] private Image[] recoveryButton;
        /// <summary>
        /// Unlike Configuration's single four-slot array, the ON and OFF images here draw from
        /// separate two-slot arrays.
        /// </summary>
        [SerializeField] private Sprite[] buttonOnSprites;
        [SerializeField] private Sprite[] buttonOffSprites;
        /// <summary>
        /// The four marker groups match the four SoundOption values handled in SoundSelect: All,
        /// VoiceOnly, SoundOnly and Off.
        /// </summary>
        [SerializeField] private GameObject[] soundAll;
        [SerializeField] private GameObject[] soundRidy;
        [SerializeField] private GameObject[] soundSystem;
        [SerializeField] private GameObject[] soundNone;

        /// <summary>
        /// Same deferral as in Configuration: set on show, consumed by the next Update.
        /// </summary>
        private bool reset;
        
        /// <summary>
        /// Shows or hides the panel, with the same sequence as Configuration.SetActive.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            if(value)
            {
                Init();
                reset = true;
                mask2D.enabled = true;
                scroll.FitPanel();
            }
            else
            {
                scroll.Press(true);//何か理由があるんだろうけどここでスクロールのキャンセル処理をしています
            }
        }

        protected override void OnRectTransformDimensionsChange()
        {
            scroll.ResizePanel();
        }

        private void Update()
        {
            if (reset)
            {
                scroll.ResetPosition();
                reset = false;
            }
        }

        /// <summary>
        /// メモリから値を持ってActiveの時にセット
        /// </summary>
        public void Init()
        {
            // PushEtc works as a flag that the three extra switches have been set up. The first
            // time it is false, it is set to true and repair, mission and recovery are forced off
            // in storage. Later calls restore their stored values.
            if (Nordatro.GameData.PushEtc)
            {
                RepairEnable(Nordatro.GameData.PushRepair);
                MissionEnable(Nordatro.GameData.PushMission);
                RecoveryEnable(Nordatro.GameData.PushRecovery);
            }
            else
            {
                Nordatro.GameData.PushEtc = true;
                RepairEnable(false);
                MissionEnable(false);
                RecoveryEnable(false);
            }
            AllEnable(Nordatro.GameData.PushAll);
            PvPEnable(Nordatro.GameData.PushPvP);
            GuildEnable(Nordatro.GameData.PushGuildChat);
            InviteEnable(Nordatro.GameData.PushGuildInvite);
            NewsEnable(Nordatro.GameData.PushNews);
            // The stored enum is cast to int here and back to the enum inside SoundSelect, so the
            // value round-trips unchanged.
            SoundSelect((int)Nordatro.GameData.Notification);
        }
        
        /// <summary>
        /// セッティングと通知の切り替え処理
        /// </summary>
        public void OnSwitch()
        {
            OptionScene.UI.Notification.SetActive(false);
            OptionScene.UI.Configuration.SetActive(true);
        }
        
        /// <summary>
        /// 全ての通知ボタンのEnable
        /// </summary>
        public void AllEnable(bool value)
        {
            if (Nordatro.GameData.PushAll != value)
            {
                Nordatro.GameData.PushAll = value;
            }
            // Dimming does not disable the other buttons; it only lowers the group's alpha to 0.5.
            uiGroup.alpha = !value ? 0.5f : 1.0f;
            ButtonSwitch(value, allButton[0], allButton[1]);
        }
        
        /// <summary>
        /// PvP通知ボタンのEnable
        /// </summary>
        public void PvPEnable(bool value)
        {
            if (Nordatro.GameData.PushPvP != value)
            {
                Nordatro.GameData.PushPvP = value;
            }
            ButtonSwitch(value, pvpButton[0], pvpButton[1]);
        }
        
        /// <summary>
        /// ギルドチャット通知ボタンのEnable
        /// </summary>
        public void GuildEnable(bool value)
        {
            if (Nordatro.GameData.PushGuildChat != value)
            {
                Nordatro.GameData.PushGuildChat = value;
            }
            ButtonSwitch(value, guildButton[0], guildButton[1]);
        }
        
        /// <summary>
        /// ギルド加入招待通知ボタンのEnable
        /// </summary>
        public void InviteEnable(bool value)
        {
            if (Nordatro.GameData.PushGuildInvite != value)
            {
                Nordatro.GameData.PushGuildInvite = value;
            }
            ButtonSwitch(value, inviteButton[0], inviteButton[1]);
        }
        
        /// <summary>
        /// ニュースボタンのEnable
        /// </summary>
        public void NewsEnable(bool value)
        {
            if (Nordatro.GameData.PushNews != value)
            {
                Nordatro.GameData.PushNews = value;
            }
            ButtonSwitch(value, newsButton[0], newsButton[1]);
        }
        
        /// <summary>
        /// 修復完了通知ボタンのEnable
        /// </summary>
        public void RepairEnable(bool value)
        {
            if (Nordatro.GameData.PushRepair != value)
            {
                Nordatro.GameData.PushRepair = value;
            }
            ButtonSwitch(value, repairButton[0], repairButton[1]);
        }
        
        /// <summary>
        /// ミッション終了通知ボタンのEnable
        /// </summary>
        public void MissionEnable(bool value)
        {
            if (Nordatro.GameData.PushMission != value)
            {
                Nordatro.GameData.PushMission = value;
            }
            ButtonSwitch(value, missionButton[0], missionButton[1]);
        }
        
        /// <summary>
        /// 回復完了通知ボタンのEnable
        /// </summary>
        public void RecoveryEnable(bool value)
        {
            if (Nordatro.GameData.PushRecovery != value)
            {
                Nordatro.GameData.PushRecovery = value;
            }
            ButtonSwitch(value, recoveryButton[0], recoveryButton[1]);
        }

        //ボタン画像の切り替え
        private void ButtonSwitch(bool value, Image onButton, Image offButton)
        {
            // A value of true shows buttonOnSprites[0] on the ON image and buttonOffSprites[1] on
            // the OFF image; false shows buttonOnSprites[1] and buttonOffSprites[0].
            onButton.sprite = !value ? buttonOnSprites[1] : buttonOnSprites[0];
            offButton.sprite = value ? buttonOffSprites[1] : buttonOffSprites[0];
        }
        //サウンド通知設定切り替え
        public void SoundSelect(int value)
        {
            // The int comes from a UI callback or from Init and is cast without range checks. A
            // value that matches none of the four cases below leaves every marker group hidden
            // after the reset loops.
            ApiCall.SoundOption command = (ApiCall.SoundOption)value;
            if (Nordatro.GameData.Notification != command)
            {
                // Same compare-then-write pattern as the Enable methods, applied to the enum.
                Nordatro.GameData.Notification = command;
            }
            //全てオフにしてから
            foreach(GameObject obj in soundAll)
            {
                obj.SetActive(false);
            }
            foreach (GameObject obj in soundRidy)
            {
                obj.SetActive(false);
            }
            foreach (GameObject obj in soundSystem)
            {
                obj.SetActive(false);
            }
            foreach (GameObject obj in soundNone)
            {
                obj.SetActive(false);
            }
            //オンにするものだけオンにする
            if (command == ApiCall.SoundOption.All)
            {
                // At most one of these four conditions can hold, so at most one group ends up
                // visible.
                foreach (GameObject obj in soundAll)
                {
                    obj.SetActive(true);
                }
            }
            if (command == ApiCall.SoundOption.Off)
            {
                foreach (GameObject obj in soundNone)
                {
                    obj.SetActive(true);
                }
            }
            if (command == ApiCall.SoundOption.SoundOnly)
            {
                foreach (GameObject obj in soundSystem)
                {
                    obj.SetActive(true);
                }
            }
            if (command == ApiCall.SoundOption.VoiceOnly)
            {
                foreach (GameObject obj in soundRidy)
                {
                    obj.SetActive(true);
                }
            }
        }
    }
}
