/*
 * Voice list screen. Setup rebuilds a reusable scroll for a given item count and collects each
 * item's VoiceSelect, giving it the scroll view. Update then has each collected item refresh its
 * playback gauge every frame. SwitchScale flips the animator's IsWide flag, UpdateWeapon shows the
 * weapon's cv text, and OnClose sends the Status event.
 */
namespace WeaponStatus.UI
{
    using Nordatro;
    using Model;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class Voice : MonoBehaviour
    {
        [SerializeField] Animator animator = null;
        [SerializeField] ReuseScroll scroll = null;
        [SerializeField] Text voiceText = null;
        List<VoiceSelect> items = new List<VoiceSelect>();

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(int size)
        {
            scroll.InitPanel();
            scroll.Setup(size);
            // Cleared after the rebuild so Update touches only items from the current panel; items
            // lacking VoiceSelect are skipped.
            items.Clear();
            foreach (var item in scroll.ListItems) {
                VoiceSelect select = item.GetComponent<VoiceSelect>();
                if (select != null) {
                    select.SetScroll(scroll.ScrollView);
                    items.Add(select);
                }
            }
        }

        void Update()
        {
            for (int i=0; i<items.Count; ++i) {
                items[i].UpdateVoice();
            }
        }

        public void SwitchScale()
        {
            animator.SetBool("IsWide", !animator.GetBool("IsWide"));
        }

        public void SetWeapon(Weapon weapon)
        {
            UpdateWeapon(weapon);
        }

        public void UpdateWeapon(Weapon weapon)
        {
            voiceText.text = weapon.cv;
        }

        public void OnClose()
        {
            StatusManager.State.SendEvent(Task.EventKey.Status);
        }

    }

}
