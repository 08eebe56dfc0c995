/*
 * Entry point for the player status screen. It is a scene singleton that exposes the shared data,
 * the loaded assets, the state machine wrapper and both canvases through static properties. Show
 * loads the additive "Status" scene on first use, behind a loading overlay, and then adds the
 * requested user id to the viewed-user stack. If the screen is already running, Show sends a
 * Reload event to the state machine; otherwise it only raises the active flag. Close only clears
 * that flag, so the scene stays loaded and a later Show skips the scene load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Nordatro;
using PlayerStatus;
using PlayerStatus.UI;

namespace PlayerStatus
{
    public class Manager : SingletonMonoBehaviour<Manager>
    {
        [SerializeField]
        private bool isDebug;

        /// <summary>
        /// 動作中フラグ
        /// </summary>
        [SerializeField]
        private bool isActive;

        #region State
        [SerializeField]
        [Space(10f)]
        private State state;
        #endregion

        #region UI

        [SerializeField]
        private StatusCanvas statusCanvas;

        [SerializeField]
        private FrontCanvas frontCanvas;

        #endregion

        #region Debug
        [SerializeField]
        private int userId;
        #endregion

        /// <summary>
        /// Both containers are created with the component and live as long as the scene instance,
        /// so the static Data and Asset accessors always return these same two objects.
        /// </summary>
        private StatusData data = new StatusData();
        private StatusAsset asset = new StatusAsset();

        /// <summary>
        /// (ReadOnly)Debug
        /// </summary>
        /// <value><c>true</c> if this instance is debug; otherwise, <c>false</c>.</value>
        public static bool IsDebug
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// (ReadOnly)動作開始しているかどうか
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public static bool IsActive
        {
            get
            {
                return Instance.isActive;
            }
        }

        public static StatusData Data
        {
            get { return Instance.data; }
        }

        public static StatusAsset Asset
        {
            get { return Instance.asset; }
        }

        public static State State
        {
            get { return Instance.state; }
        }

        public static StatusCanvas Status
        {
            get
            {
                return Instance.statusCanvas;
            }
        }

        public static FrontCanvas Front
        {
            get
            {
                return Instance.frontCanvas;
            }
        }

        /// <summary>
        /// ログイン中のユーザ情報を表示する
        /// </summary>
        public static void Show()
        {
            // Uses the logged-in user's id, so the screen opens on the player's own status.
            Show(Menu.UserManager.UserId);
        }

        /// <summary>
        /// 指定ユーザ情報を表示する
        /// </summary>
        /// <param name="userId">User identifier.</param>
        public static void Show(int userId)
        {
            Nordatro.Coroutine.Start(LoadScene(userId));
        }

        /// <summary>
        /// Scenesの読み込み処理
        /// まだ初期化されていない場合は、初回初期化処理もってくる
        /// </summary>
        static IEnumerator LoadScene(int userId)
        {
            // On the first call only, the scene holding this component is loaded additively and
            // the loop yields one frame at a time until the async load is done, so Instance below
            // refers to the newly loaded component.
            if (!HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Status", LoadSceneMode.Additive);
                while (!load.isDone)
                {
                    yield return null;
                }
                SceneFront.TryShowLoading(false, true);
            }

            // The id is pushed before the state check so that the reload or start flow finds it on
            // top of the stack; an id already in the stack is not pushed again.
            Data.AddUserId(userId);
            // A running screen is told to reload for the new user; otherwise raising the flag is
            // the only start signal given here.
            if (Instance.isActive)
            {
                Instance.state.SendEvent(Task.EventKey.Reload);
            }
            else
            {
                Instance.isActive = true;
            }
        }

        /// <summary>
        /// 動作を停止する
        /// </summary>
        public static void Close()
        {
            // Calling Close before any Show does nothing.
            if (HasInstance)
            {
                Instance.isActive = false;
            }
        }
    }
}
