/*
 * Runs a full-screen new-weapon presentation. Play checks that the weapon's large stand texture is
 * available, activates the object and starts an iterator that Update advances once per frame,
 * deactivating the object when it ends. The iterator fills the images and texts, waits for the
 * Loop state, waits while a voice plays unless skipped, then sets IsHide and waits for Hide to
 * finish. Skip and PlayVoice are called from animation events.
 */
namespace WeaponStatus.UI
{
    using Nordatro;
    using Nordatro.UI;
    using Model;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class WeaponNew : MonoBehaviour
    {
        [SerializeField] Animator animator = null;
        [SerializeField] RawImage character = null;
        [SerializeField] RawImage background = null;
        [SerializeField] Image elementIcon = null;
        [SerializeField] Image rarityIcon = null;
        [SerializeField] Image typeIcon = null;
        [SerializeField] Text weaponName = null;
        [SerializeField] Text message = null;
        bool isSkip;

        int weaponId;
        ISoundPlayer sound;
        IEnumerator enumerator;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Play(Weapon weapon)
        {
            // Returns without showing anything when the stand texture is not available.
            if (StatusManager.Asset.WeaponStandLL(weapon.id) == null) {
                return;
            }
            SetActive(true);
            // Jumps to the end of Hide so the panel stays hidden until the iterator plays Show.
            animator.Play("Hide", 0, 1.0f);
            weaponId = weapon.id;
            enumerator = Animation(weapon);
        }
        
        void Update()
        {
            // Any frame with no iterator deactivates the object, so activating it without Play
            // hides it again on the next frame.
            if (enumerator != null) {
                if (!enumerator.MoveNext()) {
                    enumerator = null;
                }
            }
            if (enumerator == null) {
                SetActive(false);
            }
        }

        IEnumerator Animation(Weapon weapon)
        {
            // 背景素材を読み込む
            IEnumerator load = StatusManager.Asset.LoadNewGirlBG();
            // Yields once for each step of the load iterator, spreading the load over frames.
            while (load.MoveNext()) {
                yield return null;
            }

            background.material = StatusManager.Asset.GetNewGirlBG();
            background.texture = background.material.GetLuminanceTex();
            background.SetNativeSize();

            character.texture = StatusManager.Asset.WeaponStandLL(weapon.id);
            character.SetNativeSize();
            elementIcon.sprite = IconAtlas.ElementIcon(weapon.element_id);
            elementIcon.SetNativeSize();
            rarityIcon.sprite = IconAtlas.RarityDetailIcon(weapon.rarity_code);
            rarityIcon.SetNativeSize();
            typeIcon.sprite = IconAtlas.WeaponTypeIcon(weapon.weapon_type_id);
            typeIcon.SetNativeSize();
            weaponName.text = weapon.name;
            message.text = weapon.intro;
            isSkip = false;
            // sound is set only by the PlayVoice animation event, so if that event has not fired
            // by the time Loop is reached, the voice wait below is skipped.
            sound = null;

            // フェードイン
            animator.Play("Show", 0, 0.0f);
            while (true) {
                yield return null;
                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Loop")) {
                    break;
                }
            }

            // 音声の終了かスキップを待つ
            while ((sound != null) && sound.IsActive) {
                if (isSkip) {
                    sound.Stop(1.0f);
                    break;
                }
                yield return null;
            }

            // フェードアウト
            animator.SetBool("IsHide", true);
            while (true) {
                yield return null;
                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Hide") && (1.0f <= info.normalizedTime)) {
                    break;
                }
            }
        }

        // UnityEngine.Events - Animation
        public void Skip()
        {
            // Read by the iterator only during its voice wait.
            isSkip = true;
        }

        // UnityEngine.Events - Animation
        public void PlayVoice()
        {
            // Uses the same voice id 3 that VoiceSelect singles out; the finish callback nulls
            // sound, which ends the iterator's voice wait.
            sound = Nordatro.WeaponVoice.Play(
                weaponId, 3, true, 0, null, (ISoundPlayer _) => { sound = null; }
            );
        }

    }

}
