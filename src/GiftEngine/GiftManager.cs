/*
 * Singleton for the gift scene that exposes its parts through static accessors: scene flags, list
 * UI, a state-machine wrapper, data and the asset cache. State wraps a NodeCanvas FSM owner, and
 * its blackboard value gift_gid carries what to receive, either one gift id or BulkReceive for
 * receiving everything at once.
 */
using Nordatro;
using GiftEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using NodeCanvas.StateMachines;
using Nordatro.Debuger;

namespace GiftEngine
{
    [Serializable]
    public class State
    {
        /// <summary>
        /// Sentinel stored in gift_gid for bulk receive; ActionReceive compares against the same
        /// text.
        /// </summary>
        public const string BulkReceive = "Bulk";

        [SerializeField]
        private FSMOwner owner;

        /// <summary>
        /// True only while the FSM is in the state named Standby.
        /// </summary>
        public bool IsStandby { get { return this.owner.currentStateName == "Standby"; } }

        public string ReceiveGift
        {
            get
            {
                return this.owner.blackboard.GetValue<string>("gift_gid");
            }

            set
            {
                this.owner.blackboard.SetValue("gift_gid", value);
            }
        }
    }

    public class GiftManager : Nordatro.SingletonMonoBehaviour<GiftManager>
    {
        [SerializeField]
        private GiftScene giftScene;
        [SerializeField]
        private GiftList giftList;

        [SerializeField]
        private State state;

        /// <summary>
        /// Created with the manager and kept across visits; ActionsStandby clears their contents
        /// rather than replacing them.
        /// </summary>
        private GiftData giftData = new GiftData();
        private GiftAsset giftAsset = new GiftAsset();

        public static GiftData Data { get { return Instance.giftData; } }
        public static GiftAsset Asset { get { return Instance.giftAsset; } }
        public static State State { get { return Instance.state; } }
        public static GiftScene Scene { get { return Instance.giftScene; } }
        public static GiftList List { get { return Instance.giftList; } }
    }
}
