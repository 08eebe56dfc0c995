/*
 * Redeems ChatManager.Instance.SerialCode and shows its rewards. OnExecute shows loading and
 * creates the UseSpell enumerator. OnUpdate advances it one step per call and ends the task once
 * it finishes, or at once when no code was set. UseSpell sends the code, loads spell parts while
 * waiting for the response, and loads content for the result. It then shows each reward or the
 * error in a popup before unloading both asset sets.
 */
using System.Collections;

using UnityEngine;

using Model;
using Note.UI;

namespace LogChatEngine.Task {
    /// <summary>
    /// 力を使う.
    /// </summary>
    public class ActionSpell : LogChatActionTask {

        private IEnumerator enumerator;

        protected override string info {
            get {
                return "Spell";
            }
        }

        protected override void OnExecute() {
            
            if (!string.IsNullOrEmpty(ChatManager.Instance.SerialCode)) {
                
                Nordatro.SceneFront.TryShowLoading(true, true);
                
                enumerator = UseSpell();
            }
        }

        protected override void OnUpdate() {
            
            if (null != enumerator && !enumerator.MoveNext()) {
                enumerator = null;
            }

            if (null == enumerator) {
                EndAction(true);
            }
        }

        private IEnumerator UseSpell() {

            UseSerialCodeResult result = null;

            ApiCall.UseSerialCode(
                ChatManager.Instance.SerialCode,
                (UseSerialCodeResult res) => { result = res; }
            );

            // Cleared right after sending, so a later run finds no code and ends.
            ChatManager.Instance.SerialCode = null;

            var loadAsset = ChatManager.Asset.LoadSpellParts();
            
            while (loadAsset.MoveNext()) {
                yield return null;
            }

            // The callback fills result, and this loop waits for it once the parts have loaded.
            while (null == result) {
                
                yield return null;
            }

            var loadContent = ChatManager.Asset.LoadSpellContent(result);

            while (loadContent.MoveNext()) {
                yield return null;
            }
            
            Nordatro.SceneFront.TryShowLoading(false, true);
            
            if (string.IsNullOrEmpty(result.error_reason)) {

                var max = result.received_serial_rewards.Length;

                for (int i = 0; i < max; i++) {

                    bool popup = true;
                    
                    // Reward i is paired with SpellContents[i]. The loop waits until the popup's
                    // close callback clears popup before showing the next reward.
                    ChatManager.Front.SpellSuccess.Show(
                        result.received_serial_rewards[i], 
                        ChatManager.Asset.SpellContents[i],
                        () => popup = false
                    );

                    while (popup) {
                        yield return null;
                    }
                }

            } else {
                
                bool popup = true;
                
                ChatManager.Front.SpellFailure.Show(
                    result.ErrorMessage(), () => popup = false
                );

                while (popup) {
                    yield return null;
                }
            }
            
            // Reached on both the success path and the failure path.
            ChatManager.Asset.UnloadSpellParts();
            ChatManager.Asset.UnloadSpellContent();
        }
    }
}
