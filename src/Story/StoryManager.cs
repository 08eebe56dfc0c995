/*
 * Scene singleton that opens a story and exposes its data, asset cache, UI and state machine
 * through static accessors. It also relays the close and finish callbacks. Show starts a coroutine
 * that loads the Story scene additively when no instance exists, then stores the story id and
 * callbacks and sets the active flag that ActionStandby waits for. Close and Skip clear that flag,
 * which ConditionActive reports, and SendEvent pushes keys into the state machine for
 * ConditionEvent to match.
 */
using System;
using System.Collections;
using Nordatro;
using NodeCanvas.StateMachines;
using Story.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Story
{
    public class StoryManager : SingletonMonoBehaviour<StoryManager>
    {
        public static bool IsActive { get { return Instance.isActive; } }
        public static FSMOwner FSM { get { return Instance.owner; } }
        public static StoryAsset Asset { get { return Instance.asset; } }
        public static StoryData Data { get { return Instance.data; } }
        public static StoryUI UI { get { return Instance.storyUI; } }
        public bool IsDebug { get { return false; } }

        [SerializeField]
        private bool isActive = false;
        [SerializeField, Space(10)]
        private FSMOwner owner;
        [SerializeField]
        private StoryUI storyUI;

        // デバッグ用
        [SerializeField]
        public bool isDebug = false;
        [SerializeField]
        public TestData testData;

        private Action onClose;
        private Action onFinish;
        private StoryAsset asset = new StoryAsset();
        private StoryData data = new StoryData();

        public StoryManager() : base()
        {
        }

        /// <summary>
        /// ストーリー.
        /// </summary>
        /// <param name="storyId">ストーリーID.</param>
        public static void Show(int storyId, Action onClose = null, Action onFinish = null)
        {
            Nordatro.Coroutine.Start(LoadScene(storyId, onClose, onFinish));
        }

        private static IEnumerator LoadScene(int storyId, Action onClose, Action onFinish)
        {
            // The scene is loaded only when no instance exists; a second Show while one is open
            // just replaces the id and the callbacks.
            if (!HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                AsyncOperation load = SceneManager.LoadSceneAsync("Story", LoadSceneMode.Additive);
                while (!load.isDone)
                {
                    yield return null;
                }
            }
            Data.StoryId = storyId;
            Instance.isActive = true;
            Instance.onClose = onClose;
            Instance.onFinish = onFinish;
        }

        /// <summary>
        /// ストーリーを継続して閉じる.
        /// </summary>
        public void Close()
        {
            isActive = false;
        }

        /// <summary>
        /// ストーリー閉じてスキップする.
        /// </summary>
        public void Skip()
        {
            // IsSkip makes ActionClose skip the read report and makes Save keep the current page
            // as the resume point.
            Data.IsSkip = true;
            isActive = false;
        }

        public void CallOnClose()
        {
            // Each callback fires at most once per Show, because it is cleared after it runs.
            if (onClose != null)
            {
                onClose();
                onClose = null;
            }
        }
        public void CallOnFinish()
        {
            if (onFinish != null)
            {
                onFinish();
                onFinish = null;
            }
        }

        /// <summary>
        /// StoryのEventを発火させる.
        /// </summary>
        public void SendEvent(Task.EventKey key)
        {
            // The event name is empty; ConditionEvent matches on the key value alone.
            owner.SendEvent(string.Empty, key);
        }
    }
}
