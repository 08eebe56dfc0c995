/*
 * Scene singleton that ties the job status screen together: it owns the shared StatusAsset and
 * StatusData and exposes them, the state machine, the UI camera and the canvas through static
 * properties that go through Instance. Show stores the job and raises isActive, which the Standby
 * action polls to start the screen. Close lowers it, and ConditionActive reads that as a request
 * to leave. The state-machine actions then call SetActive and the canvas parts to do the actual
 * showing and hiding.
 */
namespace JobStatus
{
    using NodeCanvas.StateMachines;
    using UnityEngine;

    using Nordatro;
    using UI;

    /// <summary>
    /// ステータス画面管理クラス.
    /// </summary>
    public class StatusManager : SingletonMonoBehaviour<StatusManager>
    {
        /// <summary>
        /// デバッグ表示.
        /// </summary>
        [SerializeField]
        private bool isDebug;
        /// <summary>
        /// ステータス画面が有効か.
        /// </summary>
        [SerializeField]
        private bool isActive;

        [SerializeField, Space(10)]
        private FSMOwner owner;

        [SerializeField]
        private Camera uiCamera;

        [SerializeField]
        private UICanvas uiCanvas;

        /// <summary>
        /// ステータス画面用素材.
        /// </summary>
        private StatusAsset asset = new StatusAsset();

        /// <summary>
        /// ステータス画面用データ.
        /// </summary>
        private StatusData data = new StatusData();

        /// <summary>
        /// ステートマシン取得.
        /// </summary>
        public static FSMOwner FSM { get { return Instance.owner; } }
        public static Camera Camera { get { return Instance.uiCamera; } }
        public static UICanvas UI { get { return Instance.uiCanvas; } }
        /// <summary>
        /// アセット取得.
        /// </summary>
        public static StatusAsset Asset { get { return Instance.asset; } }
        /// <summary>
        /// データ取得.
        /// </summary>
        public static StatusData Data { get { return Instance.data; } }
        public static bool IsDebug { get { return false; } }
        /// <summary>
        /// アクティブ取得.
        /// </summary>
        public static bool IsActive { get { return Instance.isActive; } }

        /// <summary>
        /// ステータス画面開始.
        /// </summary>
        /// <param name="userWeapon">所持ジョブ情報</param>
        public static void Show(Model.UserJob userWeapon)
        {
            // The job is stored before the flag is raised so that, once Standby sees IsActive,
            // setup can already read Job.texture_id and the other job fields.
            Data.SetUserjob(userWeapon);
            Instance.isActive = true;
        }

        /// <summary>
        /// ステータス画面終了.
        /// </summary>
        public static void Close()
        {
            Instance.isActive = false;
        }

        /// <summary>
        /// ステータス画面のアクティブ状態をセットする.
        /// </summary>
        public void SetActive(bool value)
        {
            // Toggles only the camera and the canvas's Receiver object; the individual panels are
            // switched by the Setup and Standby actions.
            this.uiCamera.gameObject.SetActive(value);
            this.uiCanvas.Receiver.SetActive(value);
        }
    }
}
