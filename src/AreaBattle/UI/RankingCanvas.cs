/*
 * Builds the total ranking canvas. Setup destroys every child of the layout, then clones one
 * prefab for each entry in TotalRanks, choosing the prefab by rank. It hands each clone its data
 * and the draggable UI camera through TotalRankingParts.Setup. SetActive shows or hides the camera
 * and the layout together, and ResetScrollPosition moves the camera back to its local origin.
 */
using Nordatro;
using Model;
using UnityEngine;

namespace AreaBattle.UI
{
    /// <summary>
    /// ランキング用のキャンバスセットアップ.
    /// </summary>
    public class RankingCanvas : MonoBehaviour
    {
        [SerializeField]
        private Prefab prefabRankS;
        [SerializeField]
        private Prefab prefabRankA;
        [SerializeField]
        private Prefab prefabRankB;
        [SerializeField]
        private Prefab prefabRankC;
        [SerializeField]
        private Transform layout;
        [SerializeField]
        private UIDraggableCamera uiCamera;

        public void SetActive(bool value)
        {
            // レイアウト側の有効化もあるから、そのレイアウト適応.
            uiCamera.gameObject.SetActive(value);
            layout.gameObject.SetActive(value);
        }

        public void Setup()
        {
            Clear();
            foreach(var ranking in AreaBattleManager.Data.TotalRanks)
            {
                MakePrefab(ranking);
            }
        }

        /// <summary>
        /// プレハブ生成.
        /// </summary>
        /// <param name="data">プレハブのデータ.</param>
        private void MakePrefab(RankingUser data)
        {
            // ランクで判定.
            var prefab = prefabRankC;
            // Example: rank 1 uses S, ranks 2 to 5 use A, ranks 6 to 10 use B, and anything else,
            // including 0 or ranks above 10, keeps the C prefab.
            if(data.rank == 1)
            {
                prefab = prefabRankS;
            }
            if(2 <= data.rank && data.rank <= 5)
            {
                prefab = prefabRankA;
            }
            if(6 <= data.rank && data.rank <= 10)
            {
                prefab = prefabRankB;
            }
            
            // 生成とセットアップ.
            var clone = prefab.CloneAsChildren(layout, CloneMode.FollowParent);
            clone.transform.localScale = Vector3.one;
            // Every rank prefab must carry TotalRankingParts.
            var script = clone.GetComponent<TotalRankingParts>();
            script.Setup(data, uiCamera);
        }

        public void Clear()
        {
            foreach(Transform trans in layout)
            {
                // Unity's Destroy takes effect at the end of the frame, so during the same Setup
                // call the old children still sit in the layout next to the new clones.
                Destroy(trans.gameObject);
            }
        }

        public void ResetScrollPosition()
        {
            uiCamera.transform.localPosition = Vector3.zero;
        }
    }
}
