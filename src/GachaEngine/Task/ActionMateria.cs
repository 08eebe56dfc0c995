/*
 * Runs one step of the materia gacha flow, chosen by type. Drop plays the drop animation and waits
 * for a tap, Finish loads the gacha groups and shows the results, and Result sets the topic path.
 * OnExecute picks a coroutine, OnUpdate advances it once per frame and ends the action when it
 * completes. OnStop sets 30 fps after Drop and resets the topic path after Result.
 */
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.Task
{
    using Nordatro;
    using Nordatro.NC;
    using UI;

    public class ActionMateria : GachaActionTask
    {
        public enum Type
        {
            Drop,
            Finish,
            Result
        }

        public Type type;

        private IEnumerator enumerator = null;

        protected override string info{ get{ return "Materia" + type; } }

        protected override void OnExecute()
        {
            if(type == Type.Drop) { enumerator = DropMateria(); }
            if(type == Type.Finish) { enumerator = FinishMateria(); }
            if(type == Type.Result) { enumerator = ResultMateria(); }
        }
        protected override void OnUpdate()
        {
            // Checking for null first keeps a finished coroutine from being advanced again; the
            // action ends in the same frame the coroutine completes.
            if(enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }

            if(enumerator == null)
            {
                EndAction();
            }
        }
        protected override void OnStop()
        {
            if(type == Type.Drop)
            {
                // Runs on stop whether Drop finished or was interrupted.
                Setting.SetFPS(30);
            }
            if(type == Type.Result)
            {
                GachaScene.UIFront.Menu.SetTopicPath("製造メニュー");
            }
        }

        IEnumerator DropMateria()
        {
            var draw        = DrawGacha.Instance;
            var materia     = GachaScene.UIDrop.Materia;
            var toucher     = GachaScene.UIDrop.Toucher;

            materia.SetActive(true);
            materia.Setup(draw);
            materia.Play();

            // The skip flag is cleared before each wait, so a tap from earlier does not count. The
            // first loop skips the animation on a tap; the second waits for a fresh tap.
            toucher.IsSkip = false;
            while(materia.IsPlaying)
            {
                if(toucher.IsSkip){ materia.Skip(); }
                yield return null;
            }


            toucher.IsSkip = false;
            while(!toucher.IsSkip)
            {
                yield return null;
            }

            {
                // The unload is advanced one frame at a time before the drop view is hidden.
                var unload = DrawGacha.Instance.AssetUnload();
                while(unload.MoveNext()){ yield return null; }
            }
            materia.SetActive(false);
        }
        IEnumerator FinishMateria()
        {
            var isApi = true;
            Model.GachaGroup[] gachaGroups = null;
            // The callback clears isApi, and the loop below waits frame by frame for that.
            ApiCall.GetGachaGroups((Model.GachaGroupList call) =>
            {
                gachaGroups = call.gacha_groups;
                isApi = false;
            });
            while(isApi){ yield return null; }


            state.GachaGroups = CreateGachaGroupList(gachaGroups);

            var select = GachaScene.UISelect;
            select.Paginate.SetActive(false);
            select.MateriaResult.SetActive(true);

            select.MateriaResult.SwitchMotion(SwitchType.Show);

            var groupId = DrawGacha.Instance.GachaGroup.ID;
            // Finds the group matching the one just drawn, which sets up the retry button.
            var drawGroup = state.GachaGroups.Find((GachaGroupData g)=>{ return g.ID == groupId; });

            select.MateriaResult.SetRetryButton(drawGroup);

            IEnumerator setup = null;
            var maLen = DrawGacha.Instance.Result.user_materials.Length;
            // More than one material uses the Multi view. Otherwise the Single view shows the
            // first material with the background fog on.
            if(1 < maLen)
            {
                var materials = DrawGacha.Instance.Result.user_materials;

                GachaScene.UISelect.MateriaResult.Multi.SetActive(true);
                setup = GachaScene.UISelect.MateriaResult.Multi.Setup(materials);
            }
            else
            {
                Nordatro.NC.BackgroundAction.FogEnable(true);

                var material = DrawGacha.Instance.Result.user_materials[0];

                GachaScene.UISelect.MateriaResult.Single.SetActive(true);
                setup = GachaScene.UISelect.MateriaResult.Single.Setup(material);
            }
            // The chosen view's setup coroutine runs to the end before the popup and bonuses.
            while(setup.MoveNext()) { yield return null; }

            // The popup is kept as a callback. With bonuses it is handed to the bonus view;
            // otherwise it is shown at once. With no message and no bonuses, nothing pops up.
            Action popMessage = null;
            string message = DrawGacha.Instance.Result.materia.popup_message;
            if(!string.IsNullOrEmpty(message))
            {
                popMessage = ()=>
                {
                    GachaScene.UIFront.PopupConfirm.Show(message);
                };
            }

            var bonuses = DrawGacha.Instance.Result.gacha_bonuses;
            if(bonuses != null && 0 < bonuses.Length)
            {
                var bonus = GachaScene.UIFront.Bonus;
                bonus.Setup(bonuses, popMessage);
                bonus.Show();
            }
            else if(popMessage != null)
            {
                popMessage.Invoke();
            }

            // The draw is cleared only after everything needed from its result has been read.
            DrawGacha.Clear();

            GachaScene.UISelect.Maker.SetActive(true);
            GachaScene.UISelect.Maker.Make();
            GachaScene.UIFront.SetBlackFilter(false);
            GachaScene.UIFront.Menu.SetActive(true);
            GachaScene.UIDrop.SetActive(false);
            GachaScene.UIDrop.Toucher.SetActive(false);
        }




        /// <summary>
        /// This coroutine never finishes, so the action runs until stopped, and OnStop then resets
        /// the topic path.
        /// </summary>
        IEnumerator ResultMateria()
        {
            GachaScene.UIFront.Menu.SetTopicPath("記憶結晶ブキダス");

            while(true)
            {
                yield return null;
            }
        }
    }
}
