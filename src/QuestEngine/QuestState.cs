using UnityEngine;

namespace QuestEngine
{
	/// <summary>
	/// クエストステート
	/// </summary>
	public class QuestState : MonoBehaviour
	{
		/// <summary>
		/// The state names below must match the names of the states in this FSM.
		/// </summary>
		[SerializeField]
		LegacyNodeCanvas.StateMachines.FSMOwner owner;

		/// <summary>待機状態</summary>
		public bool IsWait {
			get { return owner.currentStateName == "Wait"; }
		}
			
		/// <summary>エリア一覧状態</summary>
		public bool IsAreaList {
			get { return owner.currentStateName == "AreaList"; }
		}

		/// <summary>ダンジョン一覧状態</summary>
		public bool IsDungeonList {
			get { return owner.currentStateName == "DungeonList"; }
		}

		/// <summary>編成状態</summary>
		public bool IsPreparation {
			get { return owner.currentStateName == "Preparation"; }
		}

		/// <summary>イベント通知</summary>
		/// <summary>
		/// The quest picked in the story quest list (0: none).
		/// </summary>
		public int QuestId { get; set; }

		public void SendEvent (Task.StateEventKey key)
		{
			// The enum member name is sent as the event string, so FSM transitions must use the
			// same names.
			owner.SendEvent (key.ToString ());
		}
	}
}
