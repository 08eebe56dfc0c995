/*
 * Keeps three flags that drive the venue's tasks: loading requested, loading finished and scene
 * enabled. The venue action raises IsLoad through LoadStart, and the load task sets IsReady
 * through LoadFinish once its loads complete. SetEnable(false) clears all three.
 */
namespace EventVenue
{
    using Nordatro;
    using UnityEngine;

    /// <summary>
    /// イベント会場シーンの総合制御.
    /// </summary>
    public class EventVenueScene : MonoBehaviour, ISceneRootEnable
    {
        /// <summary>
        /// 読み込み中.
        /// </summary>
        public bool IsLoad { get { return isLoad; } }

        /// <summary>
        /// 移動直前.
        /// </summary>
        public bool IsReady { get { return isReady; } }

        /// <summary>
        /// シーン開始.
        /// </summary>
        public bool IsEnable { get { return isEnable; } }

        [SerializeField]
        private bool isLoad = false;

        [SerializeField]
        private bool isReady = false;

        [SerializeField]
        private bool isEnable = false;

        /// <summary>
        /// 読み込み開始.
        /// </summary>
        public void LoadStart()
        {
            // Clearing isReady here keeps an earlier ready state from triggering a scene switch
            // before this load finishes.
            isLoad = true;
            isReady = false;
        }

        /// <summary>
        /// 読み込み完了.
        /// </summary>
        public void LoadFinish()
        {
            isReady = true;
        }

        /// <summary>
        /// シーンのOn/Offを切り替え、falseの場合は各種状態を初期化.
        /// </summary>
        /// <param name="value">真で有効.</param>
        public void SetEnable(bool value)
        {
            isEnable = value;
            // Only disabling resets the load flags; enabling leaves them as they were.
            if (!value)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
