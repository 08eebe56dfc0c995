/*
 * State machine tasks for the party screen. PartyLoadAction fetches the user's deck data, fills
 * the weapon and soul lists, saves a deck cache and warms the face and soul texture caches.
 * PartySoulListAction shows the soul list and undoes that on stop. PartyStandbyAction hides every
 * party UI part and frees its data, then waits for startFlag to request Load. The load task steps
 * its own enumerator from OnUpdate rather than running it as a coroutine.
 */
using Nordatro;
using Model;
using Network;
using ParadoxNotion.Design;
using PartyEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ActionTask = NodeCanvas.Framework.ActionTask;

namespace PartyEngine
{
    [Category("Party")]
    public class PartyLoadAction : ActionTask
    {
        /// <summary>
        /// Null before OnExecute and again once the load has finished.
        /// </summary>
        IEnumerator load;

        IEnumerator Load()
        {
            SceneFront.TryShowLoading(true, true);

            // Cleared by the API callback. The loop below yields one frame at a time until then,
            // and only then hides the loading overlay.
            var isApi = true;
            ApiCall.GetUserDeckData(deckData => {
                // The soul list cache is cleared before SetClientJob hands over the new jobs.
                SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.SoulListCacheClear();

                SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.SetClientWeapon(deckData.user_weapons);
                SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.SetClientJob(deckData.user_jobs);

                var cache = new DeckCache(deckData);
                cache.Save();

                // デッキ画面で読み込む武器画像UP
                foreach (UserDeck deck in deckData.user_decks) {
                    foreach (UserWeapon item in deck.user_weapons) {
                        var id = item.weapon_id;
                        var isBreak = item.IsBreak();

                        Nordatro.Cache.GirlsFace.Load(id, isBreak);
                    }
                }

                // Runs as a separate coroutine, so the loading overlay can hide before every soul
                // texture is loaded.
                StartCoroutine(LoadSoulTexture());

                // 女の子一覧画面で読み込む武器画像UP
                foreach (ClientWeapon weapon in SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.WeaponList) {
                    var id = weapon.userWeapon.weapon_id;
                    var isBreak = weapon.userWeapon.IsBreak();
                    Nordatro.Cache.GirlsFace.Load(id, isBreak);
                }

                isApi = false;
            });

            while (isApi) {
                yield return null;
            }
            SceneFront.TryShowLoading(false, true);
        }

        IEnumerator LoadSoulTexture()
        {
            // 全種類分出力
            foreach (ClientJob job in SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.SoulList) {
                if (job == null) {
                    continue;
                }

                var assetId = job.userJob.job.texture_id;

                using (var asset = new global::AssetLoad.PartnerParts(assetId)) {
                    // LoadBundle is stepped by hand with one frame yielded per step; the texture
                    // is read before the using block disposes the asset.
                    var load = asset.LoadBundle();
                    while (load.MoveNext()) {
                        yield return null;
                    }
                    SingletonMonoBehaviour<PartyScene>.Instance.SoulTextures[assetId] =
                        asset.LoadTexture("stand_m");
                }
            }
        }

        protected override void OnExecute()
        {
            load = Load();
        }

        protected override void OnUpdate()
        {
            // After the load finishes, every later update sends the Top event until the FSM leaves
            // this task.
            if (load == null) {
                SingletonMonoBehaviour<PartyScene>.Instance.SendEvent(PartyScene.SceneSendKey.Top);
            } else if (load.MoveNext() == false) {
                load = null;
                SingletonMonoBehaviour<PartyScene>.Instance.LoadFinish();
            }
        }
    }

    [Category("Party")]
    public class PartySoulListAction : ActionTask
    {
        IEnumerator reset;

        protected override void OnExecute()
        {
            SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.Setup();
            SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.DefaultSort();
            SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.RootActive(true);
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.ReceiverEnable(true);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SortButtonActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SetHeaderText("ソウル一覧");
            SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.MakeSouls();
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.SetReceiverColor(Color.gray);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SoulHeaderActive(true);
            // Advanced once per update below until it ends.
            reset = SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.ResetBarPosition();
        }

        protected override void OnUpdate()
        {
            if (reset != null && reset.MoveNext() == false)
            {
                reset = null;
            }
        }

        protected override void OnStop()
        {
            // Undoes the UI changes made in OnExecute, including restoring the receiver color to
            // white.
            SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.RootActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.SetReceiverColor(Color.white);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SoulHeaderActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SortButtonActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.ReceiverEnable(false);
        }
    }

    [Category("Party")]
    public class PartyStandbyAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.HeaderActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.FooterActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.ReceiverEnable(false);
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.gameObject.SetActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.Clean();
            SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.gameObject.SetActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.NotFoundActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.RootActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SoulHeaderActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.WeaponSortParts.gameObject.SetActive(false);
            SingletonMonoBehaviour<PartyScene>.Instance.GeneralUI.SoulSortParts.gameObject.SetActive(false);
            // Textures and both lists are freed here, so the next load starts from empty lists.
            SingletonMonoBehaviour<PartyScene>.Instance.UnloadPartyTexture();
            SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.WeaponList.Clear();
            SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.SoulList.Clear();
        }

        protected override void OnUpdate()
        {
            // Load is sent on every update for as long as startFlag stays set.
            if (SingletonMonoBehaviour<PartyScene>.Instance.startFlag)
            {
                SingletonMonoBehaviour<PartyScene>.Instance.SendEvent(PartyScene.SceneSendKey.Load);
            }
        }
    }
}
