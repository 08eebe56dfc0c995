/*
 * A state-machine action that asks the material asset loader to load pending icons on each update.
 */
using UnityEngine;

using Nordatro;


namespace Materia.Task
{
    /// <summary>素材アセットを読み込む処理</summary>
    public class ActionAsset : MateriaActionTask
    {
        protected override string info { get { return "AssetLoad"; } }

        protected override void OnUpdate()
        {
            // 随時読み込む素材アイコン
            MateriaManager.Asset.UpdateLoadMateriaIcon();
        }
    }
}
