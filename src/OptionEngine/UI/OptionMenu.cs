/*
 * Option menu panel with volume sliders for BGM, voice and sound effects, on/off switches for
 * several settings and push categories, and a four-way notification sound choice. Init sizes the
 * panel's clip area, loads the slider values from SoundController, and calls each switch method
 * with its stored GameData value so the sprites match. The Change methods update volume, readout
 * and gauge while dragging. The Set methods pass true to SoundController instead, and the voice
 * and sound-effect ones also play a sample.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Model;

namespace OptionEngine.UI
{
    public class OptionMenu : MonoBehaviour
    {
        [SerializeField]
        UIPanel panel;

        [SerializeField, Space(10)]
        UISlider bgmSlider;
        [SerializeField]
        UISlider voiceSlider;
        [SerializeField]
        UISlider seSlider;

        [SerializeField]
        Text bgmValue;
        [SerializeField]
        Text voiceValue;
        [SerializeField]
        Text seValue;

        [SerializeField]
        Image bgmGauge;
        [SerializeField]
        Image voiceGauge;
        [SerializeField]
        Image seGauge;

        [SerializeField] Image[] carteButton;
        [SerializeField] Image[] gyroButton;
        [SerializeField] Image[] autoBattleButton;
        [SerializeField] Image[] homeLogButton;

        [SerializeField]
        Image[] pushPvPButton;
        [SerializeField]
        Image[] pushGuildChatButton;
        [SerializeField]
        Image[] pushNewsButton;
        [SerializeField]
        Image[] pushEtcButton;
        [SerializeField]
        Image[] pushEnableButton;

        [SerializeField]
        Sprite[] buttonOnSprites;
        [SerializeField]
        Sprite[] buttonOffSprites;

        [SerializeField]
        Sprite[] pushOnSprites;
        [SerializeField]
        Sprite[] pushOffSprites;

        [SerializeField]
        Sprite[] pushSeSprites;
        [SerializeField]
        Sprite[] pushVoiceSprites;

        public void Init()
        {
            // The clip region takes the panel rect's size with a zero center, and the clip offset
            // is zeroed, so the list starts unscrolled.
            RectTransform rectTransform = this.panel.transform as RectTransform;
            var vec = Vector4.zero;
            vec.z = rectTransform.rect.width;
            vec.w = rectTransform.rect.height;
            this.panel.baseClipRegion = vec;
            rectTransform.anchoredPosition = Vector2.zero;
            this.panel.clipOffset = Vector2.zero;

            bgmSlider.value = SoundController.GetVolumeBGM();
            voiceSlider.value = SoundController.GetVolumeVoice();
            seSlider.value = SoundController.GetVolumeSE();

            CarteEnable(GameData.CarteConfirm);
            GyroEnable(GameData.InputGyro);
            AutoBattleEnable(GameData.AutoBattleStart);
            LogEnable(GameData.SingleLineMessage);

            PushPvPEnable(GameData.PushPvP);
            PushGuildChatEnable(GameData.PushGuildChat);
            PushNewsEnable(GameData.PushNews);
            PushEtcEnable(GameData.PushEtc);
            // The stored enum is cast to int here and back to the enum inside Notification.
            Notification((int)GameData.Notification);
        }

        public void ChangeVolumeBGM()
        {
            SoundController.SetVolumeBGM(bgmSlider.value, false);
            // The readout is floored to a whole percent: a slider value of 0.456 shows 45, while
            // the gauge fills to 0.456.
            bgmValue.text = Mathf.FloorToInt(bgmSlider.value * 100).ToString();
            bgmGauge.fillAmount = bgmSlider.value;
        }

        public void ChangeVolumeVoice()
        {
            SoundController.SetVolumeVoice(voiceSlider.value, false);
            voiceValue.text = Mathf.FloorToInt(voiceSlider.value * 100).ToString();
            voiceGauge.fillAmount = voiceSlider.value;
        }

        public void ChangeVolumeSE()
        {
            SoundController.SetVolumeSE(seSlider.value, false);
            seValue.text = Mathf.FloorToInt(seSlider.value * 100).ToString();
            seGauge.fillAmount = seSlider.value;
        }

        public void SetVolumeBGM()
        {
            // Unlike ChangeVolumeBGM, this passes true and plays no sample.
            SoundController.SetVolumeBGM(bgmSlider.value, true);
        }

        public void SetVolumeVoice()
        {
            SoundController.SetVolumeVoice(voiceSlider.value, true);
            PlaySampleVoice();
        }

        public void SetVolumeSE()
        {
            SoundController.SetVolumeSE(seSlider.value, true);
            PlaySampleSE();
        }

        public void PlaySampleVoice()
        {
            var weaponId = GameData.AssistantWeaponId;
            var id = 2;
            Nordatro.WeaponVoice.Play(weaponId, id, false, 0, null, null);
        }

        public void PlaySampleSE()
        {
            SoundController.PlaySE(77);
        }

        public void CarteEnable(bool value)
        {
            // Writes only on change, so Init's call with the already-stored value leaves GameData
            // untouched.
            if (GameData.CarteConfirm != value) {
                GameData.CarteConfirm = value;
            }
            ButtonSwitch(value, carteButton[0], carteButton[1]);
        }

        public void GyroEnable(bool value)
        {
            if (GameData.InputGyro != value) {
                GameData.InputGyro = value;
            }
            // The device gyro is switched on or off as well as saved.
            Input.gyro.enabled = value;
            ButtonSwitch(value, gyroButton[0], gyroButton[1]);
        }

        public void AutoBattleEnable(bool value)
        {
            if (GameData.AutoBattleStart != value) {
                GameData.AutoBattleStart = value;
            }
            // スイッチの見た目も変更する
            ButtonSwitch(value, autoBattleButton[0], autoBattleButton[1]);
        }

        public void LogEnable(bool value)
        {
            if (GameData.SingleLineMessage != value) {
                GameData.SingleLineMessage = value;
            }
            ButtonSwitch(value, homeLogButton[0], homeLogButton[1]);
        }

        public void PushPvPEnable(bool value)
        {
            if (GameData.PushPvP != value)
            {
                GameData.PushPvP = value;
            }
            ButtonSwitch(value, pushPvPButton[0], pushPvPButton[1]);
        }

        public void PushGuildChatEnable(bool value)
        {
            if (GameData.PushGuildChat != value)
            {
                GameData.PushGuildChat = value;
            }
            ButtonSwitch(value, pushGuildChatButton[0], pushGuildChatButton[1]);
        }

        public void PushNewsEnable(bool value)
        {
            if (GameData.PushNews != value)
            {
                GameData.PushNews = value;
            }
            ButtonSwitch(value, pushNewsButton[0], pushNewsButton[1]);
        }

        public void PushEtcEnable(bool value)
        {
            if (GameData.PushEtc != value)
            {
                GameData.PushEtc = value;
            }
            ButtonSwitch(value, pushEtcButton[0], pushEtcButton[1]);
        }

        // 画像切り替え
        void ButtonSwitch(bool value, Image onButtton, Image offButton)
        {
            // ボタン
            onButtton.sprite = value ? buttonOnSprites[0] : buttonOnSprites[1];
            // Index 0 of each sprite pair is the highlighted look. The on button gets
            // buttonOnSprites[0] when value is true, and the off button gets buttonOffSprites[0]
            // when value is false, so exactly one of the pair is highlighted. Each switch's image
            // array holds its on button at 0 and its off button at 1.
            offButton.sprite = !value ? buttonOffSprites[0] : buttonOffSprites[1];
        }

        // 通知のみの切り替え
        public void Notification(int value)
        {
            // Any int is cast and stored; one that matches none of the four options leaves all
            // buttons unhighlighted below.
            var noti = (ApiCall.SoundOption)value;
            if (GameData.Notification != noti)
            {
                GameData.Notification = noti;
            }

            // All four buttons are reset to sprite index 1, then only the one matching the choice
            // gets index 0. The buttons are ordered All, Off, SoundOnly, VoiceOnly.
            pushEnableButton[0].sprite = pushOnSprites[1];
            pushEnableButton[1].sprite = pushOffSprites[1];
            pushEnableButton[2].sprite = pushSeSprites[1];
            pushEnableButton[3].sprite = pushVoiceSprites[1];

            if (noti == ApiCall.SoundOption.All) {
                pushEnableButton[0].sprite = pushOnSprites[0];
            }
            if (noti == ApiCall.SoundOption.Off) {
                pushEnableButton[1].sprite = pushOffSprites[0];
            }
            if (noti == ApiCall.SoundOption.SoundOnly) {
                pushEnableButton[2].sprite = pushSeSprites[0];
            }
            if (noti == ApiCall.SoundOption.VoiceOnly) {
                pushEnableButton[3].sprite = pushVoiceSprites[0];
            }
        }
    }
}
