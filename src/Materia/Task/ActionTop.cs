/*
 * Loads and shows the materia top menu as a task whose Type picks Load or Show. Load waits for the
 * scene assets and marks the scene loaded; on stop it turns on the background, the menu and the
 * music. Show picks a random character for the top menu, resets shared state and opens the top
 * panel. OnUpdate steps the iterator once per update but ends only once the scene is enabled, and
 * a Load entered from the formation screen jumps straight to the weapon list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Model;
using Nordatro;
using Sound = Nordatro.Sound;


namespace Materia.Task {
    public class ActionTop : MateriaActionTask {

        public Type type;

        protected override string info {
            get {
                return "Top" + type.ToString(); ;
            }
        }

        private IEnumerator enumerator;

        protected override void OnExecute() {
            base.OnExecute();

            if (type == Type.Load) {
                SceneFront.TryShowLoading();
                enumerator = LoadTop();
            }
            if (type == Type.Show) {
                SceneFront.TryShowLoading();
                enumerator = ShowTop();
            }
        }

        protected override void OnUpdate() {
            if (enumerator != null && !enumerator.MoveNext()) {
                enumerator = null;
            }

            // Both the iterator finishing and the scene being enabled are required, so the action
            // keeps waiting here even after its own work is done.
            if (enumerator == null && MateriaManager.Scene.IsEnable) {
                if (type == Type.Load) {
                    LoadEndAction();
                } else {
                    EndAction();
                }
            }
        }

        protected override void OnStop() {
            if (type == Type.Load) {
                MateriaManager.UI.EnableBackground(true);
                MateriaManager.UI.Menu.SetActive(true);
                SoundController.PlayBGM(Sound.BGM.GuildRoom);
            }

            if (type == Type.Show) {
                SceneFront.TryShowLoading(false);
            }
        }

        protected override void OnBack() {
            if (type == Type.Show) {
                // Back on the top menu leaves the scene through the stored back key rather than
                // through a state event.
                SceneManager.TrySendEvent(MateriaManager.BackKey);
            }
        }

        private IEnumerator LoadTop() {
            IEnumerator loadAsset = MateriaManager.Asset.LoadMateriaAsset();
            while (loadAsset.MoveNext()) {
                yield return null;
            }
            MateriaManager.Scene.LoadFinish();
            MateriaManager.UI.SetBackground();
        }

        private void LoadEndAction() {
            if (MateriaManager.BackKey == SceneSendKey.Formation) {
                MateriaManager.State.SendEvent(EventKey.WeaponList);
            } else {
                EndAction();
            }
        }

        private IEnumerator ShowTop() {
            // A character is loaded and voiced only when the top panel is not already active, so
            // returning to a visible top menu does not pick a new one.
            if (!MateriaManager.UI.MateriaTop.IsActive) {
                List<MaterialTopCharacter> characters = MasterData.MaterialTopCharacter;
                // Random.Range with int bounds excludes the upper bound, so any index from 0 to
                // Count-1 can be picked.
                MaterialTopCharacter character = characters[UnityEngine.Random.Range(0, characters.Count)];

                IEnumerator loadChara = MateriaManager.Asset.LoadCharacter(character);
                while (loadChara.MoveNext()) {
                    yield return null;
                }
                MateriaManager.PlayVoice(character.character_id, character.voice_id);
            }

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderText.ShowPubArea();
            });
            MateriaManager.State.Clear();
            MateriaManager.Data.TopReset();

            MateriaManager.UI.Menu.EnablePathName(false);
            MateriaManager.UI.WeaponList.SetActive(false);
            MateriaManager.UI.MateriaList.SetActive(false);
            MateriaManager.UI.RecipeList.SetActive(false);
            MateriaManager.UI.MateriaTop.SetActive(true);
            MateriaManager.UI.MateriaTop.Setup();
        }

        public enum Type {
            Load,
            Show,
        }
    }
}
