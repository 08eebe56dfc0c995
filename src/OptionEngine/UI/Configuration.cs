/*
 * Runs the settings panel. When the panel is shown, it reads the stored volumes and on/off options
 * into its sliders and switch images. Each slider or switch callback writes the new value back to
 * Nordatro.SoundController, Nordatro.GameData or Nordatro.DeckSelectData, then redraws the
 * matching images. Each volume slider reports through two methods: a Change method that passes
 * false and updates the percent label and gauge, and a Set method that passes true and, except for
 * BGM, plays a sample sound. OnSwitch hands control to the Notification panel through
 * OptionScene.UI, and the two asset methods send Clean or Download events to OptionScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace OptionEngine.UI
{
    public class Configuration : UIBehaviour
    {
        [SerializeField] private RectMask2D mask2D;
        [SerializeField] private UIScrollView scroll;
        [SerializeField] private UISlider bgmSlider;
        [SerializeField] private UISlider voiceSlider;
        [SerializeField] private UISlider seSlider;
        [SerializeField] private UISlider ridySlider;
        [SerializeField] private Text bgmValue;
        [SerializeField] private Text voiceValue;
        [SerializeField] private Text seValue;
        [SerializeField] private Text ridyValue;
        [SerializeField] private Image bgmGauge;
        [SerializeField] private Image voiceGauge;
        [SerializeField] private Image seGauge;
        [SerializeField] private Image ridyGauge;
        /// <summary>
        /// Each switch array holds two images: index 0 is passed to ButtonSwitch as the ON button
        /// and index 1 as the OFF button.
        /// </summary>
        [SerializeField] private Image[] carteButton;
        [SerializeField] private Image[] homeBgButton;
        [SerializeField] private Image[] homeLogButton;
        [SerializeField] private Image[] questDeckButton;
        [SerializeField] private Image[] autoStartButton;
        [SerializeField] private Image[] breakAnimButton;
        [SerializeField] private Image[] dropAnimButton;
        [SerializeField] private Image[] bdTapButton;
        [SerializeField] private Image[] statusButton;
        [SerializeField] private Image[] roomButton;
        [SerializeField] private Image[] infoButton;
        [SerializeField] private Image[] missionButton;
        [SerializeField] private Image[] logWorld1Button;
        [SerializeField] private Image[] logWorld2Button;
        [SerializeField] private Image[] logWorld3Button;
        [SerializeField] private Image[] logAreaButton;
        [SerializeField] private Image[] logGuildButton;
        [SerializeField] private Image[] logInfoButton;
        /// <summary>
        /// ButtonSwitch expects four sprites here: slots 0 and 1 for the ON button (chosen and not
        /// chosen), and slots 3 and 2 for the OFF button when the value is true or false.
        /// </summary>
        [SerializeField, Header("ON/OFFのボタン画像")] private Sprite[] switchSprites;
        /// <summary>
        /// Uses the same four-slot layout as switchSprites, but is read only by InfoEachTimeEnable.
        /// </summary>
        [SerializeField, Header("1日1回/タイトル後のボタン画像")] private Sprite[] infoSprites;
        
        /// <summary>
        /// Set when the panel is shown, so that the scroll position is reset in the next Update
        /// rather than inside SetActive itself.
        /// </summary>
        private bool reset;
        
        /// <summary>
        /// Shows or hides the panel. Showing reloads every value from storage, re-enables the mask
        /// and fits the scroll panel. Hiding only sends the scroll view a press.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            if (value)
            {
                // Init runs before FitPanel, so the sliders and switch images already hold the
                // stored values when the panel is fitted.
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

        /// <summary>
        /// UIBehaviour calls this whenever the RectTransform's size changes, so the scroll panel is
        /// resized to match.
        /// </summary>
        protected override void OnRectTransformDimensionsChange()
        {
            scroll.ResizePanel();
        }

        private void Update()
        {
            // Update runs only while the object is active, so this reset fires once, on the first
            // frame after SetActive(true).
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
            // Each volume passes through MaxVolumeCheck before it reaches its slider. Each switch
            // below is restored by calling its own Enable method with the stored value. That
            // method finds the store already equal and only redraws the images.
            bgmSlider.value = MaxVolumeCheck(Nordatro.SoundController.GetVolumeBGM());
            voiceSlider.value = MaxVolumeCheck(Nordatro.SoundController.GetVolumeVoice());
            seSlider.value = MaxVolumeCheck(Nordatro.SoundController.GetVolumeSE());
            ridySlider.value = MaxVolumeCheck(Nordatro.SoundController.GetVolumeRidyVoice());
            // GyroEnable also writes Input.gyro.enabled, so every showing of the panel reapplies
            // the stored gyro setting to the device.
            CarteEnable(Nordatro.GameData.CarteConfirm);
            GyroEnable(Nordatro.GameData.InputGyro);
            QuestDeckEnable(Nordatro.DeckSelectData.DetailRecord);
            HomeLogEnable(Nordatro.GameData.SingleLineMessage);
            AutoBattleEnable(Nordatro.GameData.AutoBattleStart);
            BombedEffectEnable(Nordatro.GameData.BombedEffect);
            DropAnimEnable(Nordatro.GameData.BattleDrop);
            BDTapEnable(Nordatro.GameData.BlazeDriveTap);
            FootprintLogEnable(Nordatro.GameData.FootprintLog);
            InfoEachTimeEnable(Nordatro.GameData.InfoEachTime);
            MissionResultEnable(Nordatro.GameData.HomeMissionResult);
            LogWorld1Enable(Nordatro.GameData.ChatLogWorld1);
            LogWorld2Enable(Nordatro.GameData.ChatLogWorld2);
            LogWorld3Enable(Nordatro.GameData.ChatLogWorld3);
            LogAreaEnable(Nordatro.GameData.ChatLogArea);
            LogGuildEnable(Nordatro.GameData.ChatLogGuild);
            LogInfoEnable(Nordatro.GameData.ChatLogInfo);
        }

        /// <summary>
        /// セッティングと通知の切り替え処理
        /// </summary>
        public void OnSwitch()
        {
            // Hides this panel first, then shows Notification, whose SetActive(true) runs its own
            // Init and scroll reset.
            OptionScene.UI.Configuration.SetActive(false);
            OptionScene.UI.Notification.SetActive(true);
        }

        /// <summary>
        /// フリーズ状態から戻ってくると1.0f以上になることがあるので丸めます
        /// </summary>
        private float MaxVolumeCheck(float value)
        {
            // Snaps values within float tolerance of 1.0 to exactly 1.0. For example, 0.9999999
            // would otherwise show as 99 after the floor in the Change methods; with the snap it
            // shows 100. Values outside that tolerance, such as 1.2, pass through unchanged.
            return Mathf.Approximately(value, 1.0f) ? 1.0f : value;
        }

        #region "ボリューム"
        /// <summary>
        /// Passes false to the sound controller and refreshes the label and gauge. For example, a
        /// slider at 0.757 shows "75" because FloorToInt truncates 75.7, and it fills the gauge to
        /// 0.757.
        /// </summary>
        public void ChangeVolumeBGM()
        {
            Nordatro.SoundController.SetVolumeBGM(bgmSlider.value, false);
            bgmValue.text = Mathf.FloorToInt(bgmSlider.value * 100).ToString();
            bgmGauge.fillAmount = bgmSlider.value;
        }
        /// <summary>
        /// Same steps as ChangeVolumeBGM, applied to the voice slider, label and gauge.
        /// </summary>
        public void ChangeVolumeVoice()
        {
            Nordatro.SoundController.SetVolumeVoice(voiceSlider.value, false);
            voiceValue.text = Mathf.FloorToInt(voiceSlider.value * 100).ToString();
            voiceGauge.fillAmount = voiceSlider.value;
        }
        /// <summary>
        /// Same steps as ChangeVolumeBGM, applied to the ridy slider, label and gauge.
        /// </summary>
        public void ChangeVolumeRidy()
        {
            Nordatro.SoundController.SetVolumeRidyVoice(ridySlider.value, false);
            ridyValue.text = Mathf.FloorToInt(ridySlider.value * 100).ToString();
            ridyGauge.fillAmount = ridySlider.value;
        }
        /// <summary>
        /// Same steps as ChangeVolumeBGM, applied to the SE slider, label and gauge.
        /// </summary>
        public void ChangeVolumeSE()
        {
            Nordatro.SoundController.SetVolumeSE(seSlider.value, false);
            seValue.text = Mathf.FloorToInt(seSlider.value * 100).ToString();
            seGauge.fillAmount = seSlider.value;
        }
        /// <summary>
        /// The Set methods pass true instead of false and leave the label and gauge alone. BGM is
        /// the only one that plays no sample afterwards.
        /// </summary>
        public void SetVolumeBGM()
        {
            Nordatro.SoundController.SetVolumeBGM(bgmSlider.value, true);
        }
        public void SetVolumeVoice()
        {
            // The volume is set before the sample plays, so the sample is heard at the new level.
            Nordatro.SoundController.SetVolumeVoice(voiceSlider.value, true);
            PlaySampleVoice();
        }
        public void SetVolumeRidy()
        {
            Nordatro.SoundController.SetVolumeRidyVoice(ridySlider.value, true);
            PlaySampleRidy();
        }
        public void SetVolumeSE()
        {
            Nordatro.SoundController.SetVolumeSE(seSlider.value, true);
            PlaySampleSE();
        }
        #endregion //ボリューム

        //音量設定時のサンプル音
        public void PlaySampleVoice()
        {
            // The voice sample depends on the player's stored assistant weapon, so it differs from
            // player to player, unlike the fixed ridy and SE samples below.
            int weaponId = Nordatro.GameData.AssistantWeaponId;
            int type = 2;
            Nordatro.WeaponVoice.Play(weaponId, type, false, 0, null, null);
        }
        public void PlaySampleRidy()
        {
            int weaponId = 2001;
            Nordatro.SoundController.PlaySystemVoice(weaponId, 21, false, null);
        }
        public void PlaySampleSE()
        {
            Nordatro.SoundController.PlaySE(77, null, null);
        }

        /// <summary>
        /// Writes to storage only when the stored value differs, so replaying the current value
        /// from Init never calls the setter; the images are redrawn either way. Every Enable method
        /// in this class follows this compare-then-write pattern.
        /// </summary>
        public void CarteEnable(bool value)
        {
            if (Nordatro.GameData.CarteConfirm != value)
            {
                Nordatro.GameData.CarteConfirm = value;
            }
            ButtonSwitch(value, carteButton[0], carteButton[1]);
        }

        public void GyroEnable(bool value)
        {
            if (Nordatro.GameData.InputGyro != value)
            {
                Nordatro.GameData.InputGyro = value;
            }
            // Applied directly to Unity's gyroscope input, so the device state follows the switch
            // at once, not only the stored flag.
            Input.gyro.enabled = value;
            ButtonSwitch(value, homeBgButton[0], homeBgButton[1]);
        }

        public void QuestDeckEnable(bool value)
        {
            // This flag lives in DeckSelectData, not GameData like the other switches.
            if (Nordatro.DeckSelectData.DetailRecord != value)
            {
                Nordatro.DeckSelectData.DetailRecord = value;
            }
            ButtonSwitch(value, questDeckButton[0], questDeckButton[1]);
        }

        public void HomeLogEnable(bool value)
        {
            if (Nordatro.GameData.SingleLineMessage != value)
            {
                Nordatro.GameData.SingleLineMessage = value;
            }
            ButtonSwitch(value, homeLogButton[0], homeLogButton[1]);
        }

        public void AutoBattleEnable(bool value)
        {
            if (Nordatro.GameData.AutoBattleStart != value)
            {
                Nordatro.GameData.AutoBattleStart = value;
            }
            ButtonSwitch(value, autoStartButton[0], autoStartButton[1]);
        }

        public void BombedEffectEnable(bool value)
        {
            if (Nordatro.GameData.BombedEffect != value)
            {
                Nordatro.GameData.BombedEffect = value;
            }
            ButtonSwitch(value, breakAnimButton[0], breakAnimButton[1]);
        }

        public void DropAnimEnable(bool value)
        {
            if (Nordatro.GameData.BattleDrop != value)
            {
                Nordatro.GameData.BattleDrop = value;
            }
            ButtonSwitch(value, dropAnimButton[0], dropAnimButton[1]);
        }

        public void BDTapEnable(bool value)
        {
            if (Nordatro.GameData.BlazeDriveTap != value)
            {
                Nordatro.GameData.BlazeDriveTap = value;
            }
            ButtonSwitch(value, bdTapButton[0], bdTapButton[1]);
        }

        public void FootprintLogEnable(bool value)
        {
            if (Nordatro.GameData.FootprintLog != value)
            {
                Nordatro.GameData.FootprintLog = value;
            }
            ButtonSwitch(value, statusButton[0], statusButton[1]);
        }

        /// <summary>
        /// Same compare-then-write pattern, drawing into roomButton.
        /// </summary>
        public void RoomAttentionEnable(bool value)
        {
            if (Nordatro.GameData.RoomAttention != value)
            {
                Nordatro.GameData.RoomAttention = value;
            }
            ButtonSwitch(value, roomButton[0], roomButton[1]);
        }

        public void InfoEachTimeEnable(bool value)
        {
            if (Nordatro.GameData.InfoEachTime != value)
            {
                Nordatro.GameData.InfoEachTime = value;
            }
            // The four infoSprites are chosen in the same way as in ButtonSwitch. A value of true
            // shows infoSprites[0] and infoSprites[3]; false shows infoSprites[1] and
            // infoSprites[2].
            infoButton[0].sprite = !value ? infoSprites[1] : infoSprites[0];
            infoButton[1].sprite = value ? infoSprites[3] : infoSprites[2];
        }

        public void MissionResultEnable(bool value)
        {
            if (Nordatro.GameData.HomeMissionResult != value)
            {
                Nordatro.GameData.HomeMissionResult = value;
            }
            ButtonSwitch(value, missionButton[0], missionButton[1]);
        }

        public void LogWorld1Enable(bool value)
        {
            if (Nordatro.GameData.ChatLogWorld1 != value)
            {
                Nordatro.GameData.ChatLogWorld1 = value;
            }
            ButtonSwitch(value, logWorld1Button[0], logWorld1Button[1]);
        }

        public void LogWorld2Enable(bool value)
        {
            if (Nordatro.GameData.ChatLogWorld2 != value)
            {
                Nordatro.GameData.ChatLogWorld2 = value;
            }
            ButtonSwitch(value, logWorld2Button[0], logWorld2Button[1]);
        }

        public void LogWorld3Enable(bool value)
        {
            if (Nordatro.GameData.ChatLogWorld3 != value)
            {
                Nordatro.GameData.ChatLogWorld3 = value;
            }
            ButtonSwitch(value, logWorld3Button[0], logWorld3Button[1]);
        }

        public void LogAreaEnable(bool value)
        {
            if (Nordatro.GameData.ChatLogArea != value)
            {
                Nordatro.GameData.ChatLogArea = value;
            }
            ButtonSwitch(value, logAreaButton[0], logAreaButton[1]);
        }

        public void LogGuildEnable(bool value)
        {
            if (Nordatro.GameData.ChatLogGuild != value)
            {
                Nordatro.GameData.ChatLogGuild = value;
            }
            ButtonSwitch(value, logGuildButton[0], logGuildButton[1]);
        }

        public void LogInfoEnable(bool value)
        {
            if (Nordatro.GameData.ChatLogInfo != value)
            {
                Nordatro.GameData.ChatLogInfo = value;
            }
            ButtonSwitch(value, logInfoButton[0], logInfoButton[1]);
        }

        /// <summary>
        /// Draws the chosen side of a switch pair. For value true, the ON image gets
        /// switchSprites[0] and the OFF image switchSprites[3]; for false, they get
        /// switchSprites[1] and switchSprites[2].
        /// </summary>
        private void ButtonSwitch(bool value, Image onButton, Image offButton)
        {
            onButton.sprite = !value ? switchSprites[1] : switchSprites[0];
            offButton.sprite = value ? switchSprites[3] : switchSprites[2];
        }

        public void AssetClean()
        {
            Nordatro.SceneFront front = Nordatro.SceneFront.Instance;
            // Without a SceneFront instance there is no dialog to ask with, so the call does
            // nothing.
            if (front == null)
            {
                return;
            }

            string message = "この動作をすることにより\n端末上のアプリデータサイズを\n減らすことが出来ます。\n\nデータ整理と不要データ削除を\n行いますか？";
            // The Clean event is sent only when the dialog's callback reports true; any other
            // answer leaves everything as it was.
            front.AssetConfirm.Show(message, string.Empty, (flag) =>
            {
                if (flag)
                {
                    OptionScene.Instance.SendEvent(EventKey.Clean);
                }
            });
        }

        public void AssetDownLoad()
        {
            // Unlike AssetClean, this asks for no confirmation: it shows the loading overlay, then
            // sends the Download event straight away.
            Nordatro.SceneFront.TryShowLoading(true, true);
            OptionScene.Instance.SendEvent(EventKey.Download);
        }
    }
}
