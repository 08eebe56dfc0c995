/*
 * Holds the state the cheer state machine shares: cheer tasks get it with GetComponent on their
 * agent, read the cheer list through BattleManager.Data.Cheer, and use IsEnable and IsActuate as
 * pause and readiness flags across frames.
 */
using UnityEngine;
using NodeCanvas.StateMachines;

namespace BattleEngine
{
    /// <summary>
    /// 応援状態
    /// </summary>
    public class CheerState : MonoBehaviour
    {
        private const string StateNameActuate = "Actuate";

        // FSM
        [SerializeField]
        private FSMOwner owner;

        public CheerList CheerList
        {
            get
            {
                return BattleManager.Data.Cheer;
            }
        }

        // 一時停止、再開イベント
        public bool IsEnable
        {
            get;
            set;
        }

        /// 実施可能
        public bool IsActuate
        {
            get;
            set;
        }

        /// Attackの実施状態
        public bool IsActuateState
        {
            get
            {
                // True only while the FSM is in the state named Actuate.
                return owner.currentStateName == StateNameActuate;
            }
        }
    }
}
