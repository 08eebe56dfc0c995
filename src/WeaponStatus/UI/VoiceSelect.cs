/*
 * One row of the voice list. UpdateItem fills title, lock state and icon from the current weapon's
 * voice at an index, and OnPlay plays that voice unless the row is locked. Playback progress lives
 * in one static VoicePlayData, set by VoiceStart and cleared by VoiceFinish, so only the row whose
 * asset and voice ids match shows a draining gauge. UpdateVoice, called every frame by the list,
 * drives the gauge and swaps the icon between idle, playing and the icon for voice id 3. For that
 * voice, OnIcon opens the new-weapon presentation instead of playing.
 */
namespace WeaponStatus.UI
{
    using Nordatro;
    using Model;
    using UnityEngine;
    using UnityEngine.UI;

    public class VoiceSelect : MonoBehaviour, Nordatro.IReuseItem
    {
        [SerializeField] Text title = null;
        [SerializeField] Image voiceIcon = null;
        [SerializeField] Image voiceGauge = null;
        [SerializeField] Global.UI.ButtonEvent button = null;
        [SerializeField] GameObject lockFilter = null;
        [SerializeField] UIDragScrollView[] dragViews = null;
        [SerializeField] Sprite[] icons = null;
        /// <summary>
        /// Static so every row reads the same single playback record, and the static callbacks have
        /// one place to write it.
        /// </summary>
        static VoicePlayData voiceData;
        int assetId;
        int voiceId;
        bool playing;

        struct VoicePlayData
        {
            public int assetId;
            public int voiceId;
            public float length;
            public float time;
            public void Reset() {
                assetId = voiceId = 0;
                length = time = 0.0f;
            }
        }

        /// <summary>
        /// True for voice id 3, which gets icons[2] and makes OnIcon open the new-weapon
        /// presentation.
        /// </summary>
        bool getVoice { get { return (voiceId == 3); } }

        public void UpdateItem(int count)
        {
            Weapon weapon = StatusManager.Data.CurrentWeapon;
            UserWeaponVoice_Voice voice = StatusManager.Data.GetVoices(weapon.id)[count];
            Model.WeaponVoice weaponVoice = MasterData.GetWeaponVoice(voice.weapon_voice_id);
            assetId = Nordatro.WeaponVoice.GetWeaponAssetId(weapon.id);
            voiceId = voice.weapon_voice_id;
            title.text = weaponVoice.name;
            lockFilter.SetActive(voice.locked);
            button.SetTaboo(voice.locked);
            // Rows are reused by the scroll, so playing is reset here and UpdateVoice sets it
            // again if this voice is still the one playing.
            playing = false;
            voiceIcon.sprite = (getVoice) ? (icons[2]) : (icons[0]);
            voiceIcon.SetNativeSize();
        }

        public void UpdateVoice()
        {
            //update play time
            if ((voiceData.assetId == assetId)
                && (voiceData.voiceId == voiceId)
                && (0.0f < voiceData.length)
                && (0.0f < voiceData.time))
            {
                // Gauge drains from 1 to 0 over the clip length; e.g. a 4 s clip 1 s after start
                // gives 0.75. At 0 the shared record is cleared, so no row matches it any more.
                float elapsed = Time.timeSinceLevelLoad - voiceData.time;
                float gauge = 1.0f - Mathf.Clamp01(elapsed / voiceData.length);
                voiceGauge.fillAmount = gauge;
                if (gauge == 0.0f) {
                    voiceData.Reset();
                }
            } else if (0.0f < voiceGauge.fillAmount) {
                voiceGauge.fillAmount = 0.0f;
            }

            //sprite
            if (!playing && (0.0f < voiceGauge.fillAmount)) {
                // playing only tracks the icon: icons[1] while the gauge is above 0, back to the
                // idle or id-3 icon once it empties.
                playing = true;
                voiceIcon.sprite = icons[1];
                voiceIcon.SetNativeSize();
            }
            if (playing && (voiceGauge.fillAmount == 0.0f)) {
                playing = false;
                voiceIcon.sprite = (getVoice) ? (icons[2]) : (icons[0]);
                voiceIcon.SetNativeSize();
            }
        }

        public void SetScroll(UIScrollView scrollView)
        {
            for (int i=0; i<dragViews.Length; ++i) {
                dragViews[i].scrollView = scrollView;
            }
        }

        public void OnPlay()
        {
            Weapon weapon = StatusManager.Data.CurrentWeapon;
            // IsTaboo blocks locked voices, matching the SetTaboo(voice.locked) made in
            // UpdateItem.
            if (weapon != null && !button.IsTaboo) {
                Nordatro.WeaponVoice.Play(
                    weapon.id, voiceId, true, 0, VoiceStart, VoiceFinish
                );
            }
        }

        public void OnIcon()
        {
            if (getVoice) {
                Weapon weapon = StatusManager.Data.FirstWeapon;
                if (weapon != null) {
                    StatusManager.UI.WeaponNew.Play(weapon);
                }
            } else {
                OnPlay();
            }
        }

        static void VoiceStart(ISoundPlayer sound)
        {
            voiceData.assetId = sound.BundleId;
            voiceData.voiceId = sound.AudioId;
            voiceData.length = sound.ClipLength;
            // Stamped with the same clock that UpdateVoice subtracts from.
            voiceData.time = Time.timeSinceLevelLoad;

            // Also reports the play to the data store under the sound's audio id.
            StatusManager.Data.VoicePlayIncrement(sound.AudioId);
        }

        static void VoiceFinish(ISoundPlayer sound)
        {
            voiceData.Reset();
        }

        void OnDestroy()
        {
            // Clears the scroll view references the drag views got from SetScroll.
            for (int i=0; i<dragViews.Length; ++i) {
                dragViews[i].scrollView = null;
            }
        }

    }

}
