/*
 * Gives scene code one shared handle on the reinforce screen's state machine. Callers pass a
 * SceneSendKey, whose enum name is sent as an event to the serialized FSM owner, and other
 * components poll CurrentStatus each frame to decide what to do. It also clears the generated
 * equipment icons by destroying every child of the scroll area.
 */
using Nordatro;
using System.Collections.Generic;
using UnityEngine;

namespace ReinforceEngine
{
    /// <summary>
    /// 強化Scene一括管理
    /// SceneOption SendEvent
    /// </summary>
    public class ReinforceSceneManager : SingletonMonoBehaviour<ReinforceSceneManager>
    {
        public GameObject cameraScrollArea;
        UITable table;
        /// <summary>
        /// 生成された装備アイコンの格納リスト
        /// </summary>
        public Dictionary<int, GameObject> parentList;

        /// <summary>
        /// 生成された装備アイコンのVector格納リスト。
        /// </summary>
        public Dictionary<int, Vector3> weaponsVectorList = new Dictionary<int, Vector3>();

        UIDraggableCamera draggableCamera;
        UIViewport viewport;
        GameObject topLeft;
        GameObject bottomRight;

        /// <summary>
        /// Each member name is sent verbatim as the event string, so renaming a member changes
        /// which event the state machine receives.
        /// </summary>
        public enum SceneSendKey
        {
            Standby,
            DataLoad,
            Make,
            Top,
            Sort,
            Execute,
            Effect,
            Ready,
            ItemLoad,
            RemodelExecute,
            RemodelTop,
            RemodelSort,
            RemodelReady,
            RemodelEffect,
            MiddleTop,
            RemodelEffectWait,
            RemodelEffectFinish,
        }
        /// <summary>
        /// リインフォースフラグ
        /// </summary>
        public bool reinforceStartFlag = false;

        public ReinforceSort Sort { get { return sort; } }

        [SerializeField]
        ReinforceSort sort;

        [SerializeField]
        LegacyNodeCanvas.StateMachines.FSMOwner owner;

        /// <summary>
        /// 全消し
        /// </summary>
        public void DestroyWeapons()
        {
            foreach (Transform item in cameraScrollArea.transform)
            {
                // Unity's Destroy takes effect at the end of the frame, so the children stay
                // enumerable during this loop and remain present until then.
                Destroy(item.gameObject);
            }
        }

        /// <summary>
        /// 現在ステータスを取得
        /// </summary>
        public string CurrentStatus
        {
            // ReinforceScrollbar compares this against "Top" and "RemodelTop", so those state
            // names must stay in step with the machine.
            get { return owner.currentStateName; }
        }

        /// <summary>
        /// ラストステータスを取得
        /// </summary>
        public string LastStatus
        {
            get { return owner.lastStateName; }
        }

        /// <summary>
        /// SceneOption: SendEvent
        /// </summary>
        public void SendEvent(SceneSendKey key)
        {
            // For example SceneSendKey.RemodelTop sends the event "RemodelTop".
            owner.SendEvent(key.ToString());
        }
    }
}
