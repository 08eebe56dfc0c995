/*
 * Plays the title intro: the company logo with one voice clip, then background music, the magic
 * circle, the game logo, and a second voice clip that must finish before the action ends. OnUpdate
 * steps the sequence once per frame and calls EndAction once it is exhausted.
 */
namespace TitleEngine
{
    using System.Collections;
    using UnityEngine;

    public class TitleCallAction : TitleActionTask
    {
        protected override string info
        {
            get
            {
                return "TitleCall";
            }
        }

        protected override void OnExecute()
        {
            this.enumerator = this.TitleCall();
        }

        protected override void OnUpdate()
        {
            if (this.enumerator != null && !this.enumerator.MoveNext())
            {
                this.enumerator = null;
            }
            if (this.enumerator == null)
            {
                base.EndAction();
            }
        }

        private IEnumerator TitleCall()
        {
            IEnumerator animation = TitleScene.Title.CompanyLogo.Play();
            // The deadline is relative to level load time; starting at 3.2 seconds, the loop waits
            // until 4.0.
            float waitTime = Time.timeSinceLevelLoad + 0.8f;
            while (Time.timeSinceLevelLoad < waitTime)
            {
                yield return null;
            }
            int voiceId = 2;
            Nordatro.AudioManager.PlayVoice(this.LoginState.VoiceAssetId, voiceId, null);
            // The logo enumerator is stepped only from here, after the wait and the first voice,
            // one MoveNext per frame.
            while (animation.MoveNext())
            {
                yield return null;
            }
            TitleScene.Title.CompanyLogo.SetActive(false);
            Nordatro.AudioManager.PlayBGM(1001);
            TitleScene.Title.MagicCircle.SetActive(true);
            while (!TitleScene.Title.MagicCircle.IsLoop)
            {
                yield return null;
            }
            TitleScene.Title.GameLogo.SetActive(true);
            while (!TitleScene.Title.GameLogo.IsShowed)
            {
                yield return null;
            }
            bool playVoice = true;
            voiceId = 1;
            // The callback clears playVoice, so the sequence ends only once this clip has reported
            // back.
            Nordatro.AudioManager.PlayVoice(this.LoginState.VoiceAssetId, voiceId, delegate (AudioObject _)
            {
                playVoice = false;
            });
            while (playVoice)
            {
                yield return null;
            }
            yield break;
        }

        private IEnumerator enumerator;
    }
}
