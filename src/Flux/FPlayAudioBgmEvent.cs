/*
 * Flux event that, when triggered, plays the background music ID set in the inspector, and does
 * nothing outside play mode.
 */
using Flux;
using UnityEngine;

namespace Flux {
    [FEvent("AudioController/Play Audio BGM")]
    public class FPlayAudioBgmEvent : FEvent {
        [SerializeField]
        private int soundId;

        protected override void OnTrigger(float timeSinceTrigger) {
            if( Application.isPlaying ) {
                Nordatro.AudioManager.PlayBGM( soundId );
            }
        }
    }
}
