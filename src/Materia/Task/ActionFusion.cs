/*
 * A state-machine action for the fusion flow; its type field picks one of six steps. Load, Growth
 * and Execute show a loading overlay and build an IEnumerator that OnUpdate advances one step per
 * frame, and OnStop hides the overlay. Master, Slave and Confirm run at once in OnExecute and end
 * on the first update. The steps share the base material through the FSM's UserMaterialId and the
 * consumed ones through MateriaData's selection list, and advance the flow by sending EventKeys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Nordatro;


namespace Materia.Task
{
    /// <summary>素材融合で素材取得などを行う処理</summary>
    public class ActionFusion : MateriaActionTask
    {
        public enum Type
        {
            /// <summary>素材データを読み込み</summary>
            Load,
            /// <summary>素材融合を開く</summary>
            Master,
            /// <summary>素材成長を開く</summary>
            Growth,
            /// <summary>融合する素材の選択を開く</summary>
            Slave,
            /// <summary>融合確認</summary>
            Confirm,
            /// <summary>融合実行</summary>
            Execute,
        }
        public Type type;

        private IEnumerator enumerator;

        protected override string info { get { return "Fusion" + type; } }

        /// <summary>
        /// These are independent ifs, but type has a single value, so exactly one branch runs.
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();
            if (type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(true, true);
                enumerator = LoadFusion();
            }
            if(type == Type.Master)
            {
                MasterFusion();
            }
            if (type == Type.Growth)
            {
                Nordatro.SceneFront.TryShowLoading(true, true);
                enumerator = GrowthFusion();
            }
            if (type == Type.Slave)
            {
                SlaveFusion();
            }
            if (type == Type.Confirm)
            {
                ConfirmFusion();
            }
            if (type == Type.Execute)
            {
                Nordatro.SceneFront.TryShowLoading(true, true);
                enumerator = ExecuteFusion();
            }
        }

        protected override void OnUpdate()
        {
            // Advances the step by one MoveNext per frame. A null enumerator (synchronous steps)
            // or a finished one ends the action in the same update.
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }
            if (enumerator == null)
            {
                // 処理が終われば終了
                EndAction();
            }
        }

        protected override void OnStop()
        {
            // Only the types that showed the loading overlay in OnExecute hide it again.
            if(type == Type.Load || type == Type.Growth || type == Type.Execute)
            {
                Nordatro.SceneFront.TryShowLoading(false, true);
            }
        }

        protected override void OnBack()
        {
            // Back on Master returns to the top. Back on Slave clears the chosen base material.
            if(type == Type.Master)
            {
                MateriaManager.State.SendEvent(EventKey.MateriaTop);
            }
            if(type == Type.Slave)
            {
                // ユーザー素材IDをリセット
                MateriaManager.State.UserMaterialId = 0;
            }
        }

        private IEnumerator LoadFusion()
        {
            // Hides the top screen first so it closes while the data loads. The later loop waits
            // for it before opening the list.
            MateriaManager.UI.MateriaTop.Hide();
            // 素材データが無ければユーザー素材を取得
            if (!MateriaManager.Data.UserMaterialLoaded)
            {
                Model.UserMaterialList list = null;
                // Polls every frame until the callback assigns a response; the same pattern is
                // used for each request below.
                ApiCall.GetUserMaterials(res => list = res);
                while (list == null) yield return null;
                MateriaManager.Data.SetMateriaList(list);
            }
            // 武器データが無ければユーザー武器を取得
            if (!MateriaManager.Data.UserWeaponLoaded)
            {
                Model.UserWeaponList list = null;
                // デポジットはカウントしない
                ApiCall.GetUserWeaponsWithDepotStored(res => list = res);
                while (list == null) yield return null;
                MateriaManager.Data.SetUserWeapon(list);
            }
            // トップが閉じるまで待つ
            while (MateriaManager.UI.MateriaTop.IsActive) yield return null;
            // 素材一覧を開く
            MateriaManager.UI.MateriaList.SetActive(true);
            // Opens the list in Master mode, which shows only materials below purity 100 that are
            // owned more than once.
            MateriaManager.UI.MateriaList.Setup(MateriaListType.Master);
        }

        private void MasterFusion()
        {
            // 選択中の素材はクリア
            MateriaManager.Data.SelectUserMateriaIds.Clear();
            // ヘッダーとメニューを移行
            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.ResetHideKey(Global.UI.HideKey.MateriaFusion);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MateriaFusion);
            });
            MateriaManager.UI.MateriaFusion.SetActive(false);
            MateriaManager.UI.Menu.EnablePathName(true, "記憶結晶 融合");
            // 素材一覧を更新して開く
            MateriaManager.UI.MateriaList.SetActive(true);
            MateriaManager.UI.MateriaList.Refresh();
        }

        private IEnumerator GrowthFusion()
        {
            // Purity ranks are requested for the chosen base material and stored before the fusion
            // screen is set up, so GetKaratRank has a table.
            var id = MateriaManager.State.UserMaterialId;
            Model.MaterialPurityRankList list = null;
            ApiCall.GetMaterialPurityRanks(id, res => list = res);
            while (list == null) yield return null;
            MateriaManager.Data.SetKaratRank(list);
            MateriaManager.UI.MateriaFusion.SetActive(true);
            MateriaManager.UI.MateriaFusion.Setup(MateriaListType.Slave);
        }

        private void SlaveFusion()
        {
            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                // ヘッダー系のボタンを隠す
                manager.SetHideGlobal(Global.UI.HideKey.MateriaFusion, Global.UI.HideType.Header);
            });
            // Hides the path name and swaps the list for the fusion screen.
            MateriaManager.UI.Menu.EnablePathName(false, null);
            MateriaManager.UI.MateriaList.SetActive(false);
            MateriaManager.UI.MateriaFusion.SetActive(true);
            MateriaManager.UI.MateriaFusion.Refresh();
        }

        private void ConfirmFusion()
        {
            // The confirm dialog reports its choice to CloseConfirm, which turns it into an FSM
            // event.
            MateriaManager.Front.FusionConfirm.Show(CloseConfirm);
        }

        private void CloseConfirm(bool value)
        {
            if (value)
            {
                MateriaManager.State.SendEvent(EventKey.FusionExecute);
            }
            else
            {
                MateriaManager.State.SendEvent(EventKey.FusionClose);
            }
        }

        private IEnumerator ExecuteFusion()
        {
            var baseId = MateriaManager.State.UserMaterialId;
            // This is the live selection list; ToArray copies it for the request.
            var ids = MateriaManager.Data.SelectUserMateriaIds;
            Model.MaterialFusionResult result = null;
            ApiCall.FuseMaterials(baseId, ids.ToArray(), res => result = res);
            // The base material is looked up before the result is applied, and it is passed to the
            // result screen along with result.user_material.
            var uMateria = MateriaManager.Data.GetUserMaterial(baseId);
            // 作成した素材画像ロード
            var loadImage = MateriaManager.Asset.LoadCreationMateria(uMateria.material_id);
            while (loadImage.MoveNext()) yield return null;
            while (result == null) yield return null;
            // FuseMaterials removes the selected ids but keeps the list, so the selection is
            // cleared here.
            MateriaManager.Data.FuseMaterials(result);
            MateriaManager.Data.SelectUserMateriaIds.Clear();
            // 融合結果を表示
            MateriaManager.Front.FusionResult.Show(uMateria, result.user_material, CloseExecute);
        }

        private void CloseExecute()
        {
            // Closing the result screen sends the same event as cancelling the confirm dialog.
            MateriaManager.State.SendEvent(EventKey.FusionClose);
        }
    }
}
