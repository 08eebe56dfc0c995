using UnityEngine;
using LegacyNodeCanvas.StateMachines;
using EventQuestEngine.Task;

namespace EventQuestEngine
{
	/// <summary>
	/// EventQuest状態
	/// </summary>
	public class EventQuestState : MonoBehaviour
	{

		[SerializeField]
		private FSMOwner owner = null;

		/// <summary>
		/// ステート確認用プロパティ
		/// </summary>
		public bool IsWait { get { return owner.currentStateName == "Wait"; } }
		/// <summary>
		/// States are compared by name, so these strings must match the FSM graph.
		/// </summary>
		public bool IsAreaList { get { return owner.currentStateName == "AreaList"; } }
		public bool IsAdventList { get { return owner.currentStateName == "AdventList"; } }
		public bool IsQuestList { get { return owner.currentStateName == "QuestList"; } }
		public bool IsPreparation { get { return owner.currentStateName == "Preparation"; } }
		/// <summary>
		/// エリアジャンプ先のエリアとクエスト (0: none), and the area whose unlock is being confirmed.
		/// </summary>
		public int AreaId { get; set; }
		public int QuestId { get; set; }
		public int UnlockAreaId { get; set; }

		/// <summary>
		/// ステートイベント受信用
		/// </summary>
		public void SendEvent(StateEventKey key){
			// The event name is the enum member name, so renaming a member breaks the matching
			// transition.
			owner.SendEvent(key.ToString());
		}
	}
}
