/*
 * Serializable wrapper around a NodeCanvas FSM owner assigned in the inspector; it reports which
 * state the status screen is in. Each Is property compares the owner's current state name with a
 * distinct SceneMode constant, so at most one of them is true at a time.
 */
using UnityEngine;

namespace PlayerStatus
{
    [System.Serializable]
    public partial class State
    {
        /// <summary>
        /// Shared with State.Define.cs, where the blackboard accessors and SendEvent also go
        /// through this owner.
        /// </summary>
        [SerializeField]
        NodeCanvas.StateMachines.FSMOwner owner;

        /// <summary>
        /// ステータス画面状態
        /// </summary>
        public bool IsStatus
        {
            get { return owner.currentStateName == SceneMode.Status; }
        }
        /// <summary>
        /// 通常状態
        /// </summary>
        public bool IsStandby
        {
            get { return owner.currentStateName == SceneMode.Standby; }
        }
        /// <summary>
        /// 閉じる状態
        /// </summary>
        public bool IsClose
        {
            get { return owner.currentStateName == SceneMode.Close; }
        }
        /// <summary>
        /// 称号選択状態
        /// </summary>
        public bool IsTitleSelect
        {
            get { return owner.currentStateName == SceneMode.TitleSelect; }
        }
        /// <summary>
        /// 戦績状態
        /// </summary>
        public bool IsRecord
        {
            // Compares with "RecordView", the value of SceneMode.Record.
            get { return owner.currentStateName == SceneMode.Record; }
        }
        /// <summary>
        /// 登録状態
        /// </summary>
        public bool IsRegister
        {
            get { return owner.currentStateName == SceneMode.Register; }
        }
        /// <summary>
        /// パスワード入力状態
        /// </summary>
        public bool IsPassword
        {
            get { return owner.currentStateName == SceneMode.Password; }
        }
        /// <summary>
        /// ユーザ名入力状態
        /// </summary>
        public bool IsUserName
        {
            get { return owner.currentStateName == SceneMode.UserName; }
        }
        /// <summary>
        /// 一言入力状態
        /// </summary>
        public bool IsComment
        {
            get { return owner.currentStateName == SceneMode.Comment; }
        }

    }
}
