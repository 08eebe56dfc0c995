/*
 * Wraps the venue's state machine owner so callers can check for the Standby state and read or
 * write the event id kept in its blackboard.
 */
namespace EventVenue
{
    using NodeCanvas.StateMachines;
    using System;
    using UnityEngine;

    /// <summary>
    /// イベント会場シーン状態.
    /// </summary>
    [Serializable]
    public class EventVenueFSM
    {
        /// <summary>
        /// 待機中.
        /// </summary>
        public bool IsStandby
        {
            get { return owner.currentStateName == "Standby"; }
        }

        /// <summary>
        /// IDを取得/設定.
        /// </summary>
        public int EventId
        {
            // Stored under the blackboard key event_id, so state-machine nodes reading that key
            // see the same value.
            get { return owner.blackboard.GetValue<int>("event_id"); }
            set { owner.blackboard.SetValue("event_id", value); }
        }

        [SerializeField]
        private FSMOwner owner;
    }
}
