/*
 * Flux event that plays the voice chosen by its serialized asset ID and sound ID, but only while
 * Flux.Sequence.IsPlaying is true.
 */
using Flux;
using UnityEngine;

namespace Flux {
    [FEvent("AudioController/Play Audio Voice")]
    public class FPlayAudioVoiceEvent : FEvent {
		[SerializeField]
		private int assetId;

        [SerializeField]
        private int soundId;

        protected override void OnTrigger(float timeSinceTrigger) {
            if( Flux.Sequence.IsPlaying ) {
                Nordatro.AudioManager.PlayVoice( assetId, soundId, null );
            }
        }
    }
}
