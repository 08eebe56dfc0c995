/*
 * Plays the title intro in order: preloads the title-call voice and BGM, runs title setup, plays
 * the company logo and voice, then starts the BGM, magic circle and game logo, ending once the
 * game logo reports it is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Nordatro;

namespace TitleEngine {
    public class ActionTitleCall : TitleActionTask {
        private IEnumerator enumerator;

        protected override string info {
            get { return "TitleCall"; }
        }

        protected override void OnExecute() {
            this.enumerator = TitleCall();
        }

        protected override void OnUpdate() {
            if (this.enumerator != null && !this.enumerator.MoveNext()) {
                this.enumerator = null;
            }
            if (this.enumerator == null) {
                this.EndAction();
            }
        }

        private IEnumerator TitleCall() {
            var titleSet = TitleScene.Title.Setup();

            var assetId = GameData.TitleCallVoiceId;
            // A stored voice id of 0 falls back to 2001.
            if (assetId == 0) assetId = 2001;

            var loadVoice = true;
            SoundController.LoadVoice(() => loadVoice = false, assetId, 2, 1);

            var loadBGM = true;
            // Both loads start together; the voice is awaited before title setup, the BGM only
            // after the logo animation, so BGM loading overlaps the logo.
            SoundController.LoadBGM(() => loadBGM = false, 1001);

            while (loadVoice) {
                yield return null;
            }

            while (titleSet.MoveNext()) {
                yield return null;
            }

            var animation = TitleScene.Title.CompanyLogo.Play();

            // ロゴ表示後、再生開始
            var waitTime = Time.timeSinceLevelLoad + 0.8f;
            while (Time.timeSinceLevelLoad < waitTime) {
                yield return null;
            }

            // タイトルコール再生 (アニメーションを待たないため、ここ)
            SoundController.PlayVoice(assetId, 2);

            while (animation.MoveNext()) {
                yield return null;
            }

            while (loadBGM) {
                yield return null;
            }

            TitleScene.Title.CompanyLogo.SetActive(false);

            // タイトルBGM再生
            SoundController.PlayBGM(Nordatro.Sound.BGM.Title);

            TitleScene.Title.MagicCircle.SetActive(true);
            // Each step waits on its flag, so the game logo appears only after the magic circle
            // has reached its loop.
            while (!TitleScene.Title.MagicCircle.IsLoop) {
                yield return null;
            }

            TitleScene.Title.GameLogo.SetVoice(assetId);
            TitleScene.Title.GameLogo.SetActive(true);
            while (!TitleScene.Title.GameLogo.IsShowed) {
                yield return null;
            }
        }
    }
}
